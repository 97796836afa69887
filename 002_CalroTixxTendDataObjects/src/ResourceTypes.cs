namespace CalroTix.xTend.DataObjects
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class Area.  Type of resource used to group Factories.
    /// </summary>
    [DataContract()]
    public class Area : ResourceBase
    {
        private List<ResourceBase> childResources = new List<ResourceBase>();

        /// <summary>
        /// Gets or sets the child resources.
        /// </summary>
        /// <value>
        /// The child resources.
        /// </value>
        [DataMember()]
        public List<ResourceBase> ChildResources
        {
            get { return this.childResources; }
            internal set { this.childResources = value; }
        }
    }

    /// <summary>
    /// Class Workstation.  Type of resource used to group container and counter resources.
    /// </summary>
    [DataContract()]
    public class Workstation : ResourceBase
    {
    }

    /// <summary>
    /// Class ClusteredWorkstation.    Type of resource used to group Workstations.
    /// </summary>
    [DataContract()]
    public class ClusteredWorkstation : Workstation
    {
        private List<Workstation> workstationList = new List<Workstation>();

        /// <summary>
        /// Gets or sets the child resources.
        /// </summary>
        /// <value>
        /// The child resources.
        /// </value>
        [DataMember()]
        public List<Workstation> Workstations
        {
            get { return this.workstationList; }
            internal set { this.workstationList = value; }
        }
    }

    /// <summary>
    /// Class Factory.  Type of resource used to group Lines.
    /// </summary>
    [DataContract()]
    public class Factory : ResourceBase
    {
        private List<ResourceBase> childResources = new List<ResourceBase>();

        /// <summary>
        /// Gets or sets the child resources.
        /// </summary>
        /// <value>
        /// The child resources.
        /// </value>
        [DataMember()]
        public List<ResourceBase> ChildResources
        {
            get { return this.childResources; }
            internal set { this.childResources = value; }
        }
    }

    /// <summary>
    /// Class Line.  Type of resource used to group counter resources.
    /// </summary>
    [DataContract()]
    public class Line : ResourceBase
    {
        private List<ResourceBase> childResources = new List<ResourceBase>();

        /// <summary>
        /// Gets or sets the child resources.
        /// </summary>
        /// <value>
        /// The child resources.
        /// </value>
        [DataMember()]
        public List<ResourceBase> ChildResources
        {
            get { return this.childResources; }
            internal set { this.childResources = value; }
        }
    }

    /// <summary>
    /// Class Stock.  Type of resource used to track items moved to and from a work center and 
    /// other locations.
    /// </summary>
    [DataContract()]
    public class Stock : ResourceBase
    {
        /// <summary>
        /// Gets/sets the replenishing priority of the stock resource.
        /// </summary>
        [DataMember()]
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets the status assigned to items entering the resource.
        /// </summary>
        [DataMember()]
        public ItemStatus EnteringStatus { get; set; }

        /// <summary>
        /// Gets or sets the status assigned to items exiting the resource.
        /// </summary>
        [DataMember()]
        public ItemStatus ExitingStatus { get; set; }
    }
}
