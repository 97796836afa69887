namespace CalroTix.xTend.DataObjects
{
	using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a stock location to be used as a child of a stock resource.
    /// </summary>
    [DataContract()]
    public class StockLocation
    {
        /// <summary>
        /// The unique location id in database.
        /// </summary>
        [DataMember()] 
        public Guid Id { get; internal set; }

        /// <summary>
        /// The stock location name.
        /// </summary>
        [DataMember()] 
        public string Name { get; set;	}

        /// <summary>
        /// The unique stock code for the location.
        /// </summary>
        [DataMember()] 
        public string StockCode { get; set; }

        /// <summary>
        /// The sort order.
        /// </summary>
        [DataMember()]
        public int SortOrder { get; set; }

        [DataMember()]
        public bool IsDryStorage { get; set; }

        private List<StockedPartAssignment> assignedPartsList = new List<StockedPartAssignment>();

        [DataMember()]
        public List<StockedPartAssignment> AssignedParts
        {
            get { return this.assignedPartsList; }
            internal set { this.assignedPartsList = value; }
        }
    }

    /// <summary>
    /// Class ColdStorage.  Type of resource used to track processing temperatures and durations.
    /// </summary>
    [DataContract()]
    public class ColdStorage: ResourceBase
    {
        /// <summary>
        /// Gets/sets the temperature setting profile.
        /// </summary>
        /// <value>
        /// The temperature setting profile.
        /// </value>
        [DataMember()]
        public string TemperatureSettingProfile { get; set; }
    }

    /// <summary>
    /// Class TemperingOven.  Type of resource used to track processing temperatures and durations.
    /// </summary>
    [DataContract()]
    public class TemperingOven: ResourceBase
    {
        /// <summary>
        /// Gets/sets the temperature setting profile.
        /// </summary>
        /// <value>
        /// The temperature setting profile.
        /// </value>
        [DataMember()]
        public string TemperatureSettingProfile { get; set; }
    }
}
