/*
 * Item subtype for a panel, which holds its circuits as PCBCircuitItem entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class PCBPanelItem : Item
    {            
        #region Circuits

        [DataMember(Name = "Circuits")]
        internal List<PCBCircuitItem> CircuitList = new List<PCBCircuitItem>();

        /// <summary>
        /// Unlike most collections here, this returns the mutable List itself, so outside callers
        /// can add or remove circuits.
        /// </summary>
        public List<PCBCircuitItem> Circuits
        {
            get { return this.CircuitList; }
        }

        #endregion
    }
}
