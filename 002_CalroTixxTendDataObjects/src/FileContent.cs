/*
 * Carries an uploaded file as its saved FileItem metadata plus its content as a Base64 string, and
 * only these two members are serialized. FileData decodes that string into bytes on demand.
 */
namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    /// <summary>
    /// Uploaded file.
    /// </summary>
    [DataContract()]
    public class FileContent
    {
        private FileItem fileItem = new FileItem();

        /// <summary>
        /// Saved file info.
        /// </summary>
        [DataMember()]
        public FileItem FileItem
        {
            get { return this.fileItem; }
            internal set { this.fileItem = value; }
        }

        /// <summary>
        /// File data.
        /// </summary>
        [DataMember()]
        public string Base64FileData { get; set; }

        /// <summary>
        /// File source data.
        /// </summary>
        public byte[] FileData
        {
            get
            {
                if (Base64FileData == null)
                {
                    return null;
                }

                // Decodes on every read and returns a new array each time; a string that is not
                // valid Base64 makes Convert throw a FormatException.
                return Convert.FromBase64String(Base64FileData);
            }
        }
    }
}
