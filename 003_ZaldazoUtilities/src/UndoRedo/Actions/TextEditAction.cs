/*
 * An undo/redo action that keeps the text from before and after an edit.
 */
using System;

namespace Zaldazo.Utilities.UndoRedo.Actions
{
    public class TextEditAction : ActionBase
    {
        public TextEditAction() { }
        public String NewText { get; set; }
        public String OldText { get; set; }
    }
}
