/*
 * Part attribute value that adds a date limit and a date validation type to the PartAttributeValue
 * members.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class DateTimePartAttributeValue : PartAttributeValue
    {       
       
       #region [DateLimit]       
        [DataMember]
        public PartAttributeDateLimit DateLimit { get; set; }

        #endregion

        #region [DateType]
        [DataMember]
        public PartAttributeValidateDateType DateType { get; set; }      
       #endregion       
    }
}
