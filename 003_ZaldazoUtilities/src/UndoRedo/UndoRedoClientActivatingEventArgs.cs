/*
 * Event arguments holding a Canceled flag, false by default, and an ActionBase reference; both can
 * be set.
 */
using System;
using Zaldazo.Utilities.UndoRedo.Actions;

namespace Zaldazo.Utilities.UndoRedo
{
    public class UndoRedoClientActivatingEventArgs : EventArgs
    {
        public UndoRedoClientActivatingEventArgs() { }

        public Boolean Canceled { get; set; }
        public ActionBase Action { get; set; }
    }
}
