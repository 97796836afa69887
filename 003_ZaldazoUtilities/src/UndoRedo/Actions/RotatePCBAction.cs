/*
 * A RotateAction subtype that adds no members or behavior of its own.
 */
namespace Zaldazo.Utilities.UndoRedo.Actions
{
    public class RotatePCBAction : RotateAction
    {
        public RotatePCBAction() { }
    }
}
