/*
 * Event arguments carrying only a settable Canceled flag, false by default.
 */
using System;

namespace Zaldazo.Utilities.UndoRedo
{
    public class UndoRedoActionRequestedEventArgs : EventArgs
    {
        public UndoRedoActionRequestedEventArgs() { }
        public Boolean Canceled { get; set; }
    }
}
