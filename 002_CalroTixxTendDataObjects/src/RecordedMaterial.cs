using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Contains information about specific material consumed by a batch including the item and quantities aswell as
    /// the who and where of consumption.
    /// </summary>
    [DataContract()]
    public class RecordedMaterial
    {
        /// <summary>
        /// Identifier of the item consumed.
        /// </summary>
         [DataMember]
        public Nullable<Guid> ItemId { get; set; }

        /// <summary>
        /// The item involved in this record.
        /// </summary>
		[DataMember]
        public Item NewItem { get; set; }

        /// <summary>
        /// The new absolute quantity of the item.
        /// </summary>
		[DataMember]
        public Nullable<Double> NewAbsoluteQuantity { get; set; }

        /// <summary>
        /// The quantity of material actually consumed (or the measured value of consumption, such as strip length.
        /// </summary>
        [DataMember]
        public Nullable<Double> QuantityConsumed { get; set; }

        /// <summary>
        /// The quantity of material that is wasted if applicable.
        /// </summary>
        [DataMember]
        public Nullable<Double> QuantityWasted { get; set; }


        /// <summary>
        /// The number of attempts made to pick material according to the pick or release sheet
        /// </summary>
        [DataMember]
        public Nullable<int> PickAttempts { get; set; }

        /// <summary>
        /// The number of successful attempts to pick illustrated in the pick or release sheet corresponding to the material.
        /// </summary>
        [DataMember]
        public Nullable<int> SuccessfulPicks { get; set; }

        /// <summary>
        /// List of all reference designators documented from the sheet
        /// </summary>
        [DataMember]
        public List<string> References
        {
            get { return referenceList; }
            internal set { referenceList = value; }
        }

        /// <summary>
        /// Serial number assigned to the board in the location
        /// </summary>
        
        [DataMember]
        public String Slot { get; set; }

        /// <summary>
        /// Serial number assigned to a piece attached to the board in a specific location.
        /// </summary>
        
        [DataMember]
        public String SubSlot { get; set; }
        
        /// <summary>
        /// Name of the load operator associated with the material load.
        /// </summary>
        
        [DataMember]
        public String LoadOperator { get; set; }

        /// <summary>
        /// Computer name of the machine used to load the material.
        /// </summary>
        [DataMember]
        public String ComputerName { get; set; }

      #region Member Variables

        /// <summary>
        /// Remembers the reference designators to be sent to the server, either added from from the
        /// user (from material) or from the server when returned (from load)
        /// </summary>
        private List<String> referenceList = new List<String>();

        #endregion
    }
}
