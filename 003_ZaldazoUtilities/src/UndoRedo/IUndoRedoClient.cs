using System.Collections.Generic;
using Zaldazo.Utilities.UndoRedo.Actions;

namespace Zaldazo.Utilities.UndoRedo
{
    /// <summary>
    /// Interface for an undo redo client
    /// </summary>
    public interface IUndoRedoClient
    {
        bool Undo( ref ActionBase action );
        bool Redo( ref ActionBase action );
    }

    /// <summary>
    /// Interface for a undo redo client with extra methods specifically for Designers
    /// </summary>
    public interface IDesignerUndoRedoClient : IUndoRedoClient
    {
        void CleanupSelections( List<ActionBase> actions );
    }
}
