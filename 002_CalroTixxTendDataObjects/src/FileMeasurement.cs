/*
 * Measurement subtype that carries a whole file: its name, its extension as a separate string, and
 * its raw bytes.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class FileMeasurement : Measurement
    {
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FileExtension { get; set; }
        [DataMember]
        public byte[] FileContents { get; set; }
    }
}
