using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class PCBPanel
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember(Name = "Circuits")]
        internal List<PCBCircuit> CircuitsList = new List<PCBCircuit>();        

        public IEnumerable<PCBCircuit> Circuits
        {
            // do not expose the internal modifiable list when someone can enumerate this data
            get { return CircuitsList.ToList(); }
        }

        [DataMember(Name = "Features")]
        internal List<PCBFeature> FeaturesList = new List<PCBFeature>();        

        public IEnumerable<PCBFeature> Features
        {
            // do not expose the internal modifiable list when someone can enumerate this data
            get { return FeaturesList.ToList(); }
        }
    }
}
