using System;

namespace Zaldazo.Utilities.UndoRedo.Actions
{
    public class RotateAction : ActionBase
    {
        public RotateAction() {}

        /// <summary>
        /// Amount to rotate on whatever object specified by the sub-class the action was constructed with
        /// </summary>
        public Int32 Rotate { get; set; }
    }
}
