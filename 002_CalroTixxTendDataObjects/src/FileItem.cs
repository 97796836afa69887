namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Structure for file info.
    /// </summary>
    [DataContract()]
    public class FileItem
    {
        /// <summary>
        /// The unique file id in database.
        /// </summary>
        [DataMember()]
        public Guid Id { get; internal set; }

        /// <summary>
        /// The file name.
        /// </summary>
        [DataMember()]
        public string Name { get; set; }

        /// <summary>
        /// The file description.
        /// </summary>
        [DataMember()]
        public string Description { get; set; }

        /// <summary>
        /// The state that determine if the file is linked or imported.
        /// </summary>
        [DataMember()]
        public bool IsLinked { get; set; }

        /// <summary>
        /// The path of linked file. Null if file doesn't link to any existing text, image or PDF file.
        /// </summary>
        [DataMember()]
        public string FileName { get; set; }

        /// <summary>
        /// The file extension.
        /// </summary>
        [DataMember()]
        public string Extension { get; set; }
    }
}
