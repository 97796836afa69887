using System.Collections.Generic;
using Zaldazo.Utilities.UndoRedo.Actions;

namespace Zaldazo.Utilities.UndoRedo
{
    /// <summary>
    /// Interface for an undo redo manager
    /// </summary>
    public interface IUndoRedoUIManager
    {
        /// <summary>
        /// Sets the size of the undo redo history
        /// </summary>
        void SetUndoRedoHistorySize( int historySize );
        bool IsUndoRedoEnabled { get; set; }
        /// <summary>
        /// Indicates whether the UndoRedoManager should save undo/redo actions on a per client basis, or overall.
        /// </summary>
        bool ManageUndoRedoPerClient { get; set; }
        /// <summary>
        /// Registers a client with the undo redo manager
        /// </summary>
        void RegisterUndoRedoClient( IUndoRedoClient client );
        /// <summary>
        /// Unregisters a client with the undo redo manager
        /// </summary>
        void UnregisterUndoRedoClient( IUndoRedoClient client );
        /// <summary>
        /// The currently active client
        /// </summary>
        IUndoRedoClient ActiveUndoRedoClient { get; set; }
        /// <summary>
        /// Adds an undo redo action to the collection of actions, which either adds it to the clients collection or the undo list
        /// if ManageUndoRedoPerClient is true, otherwise it adds it to the undo list.
        /// </summary>
        void AddUndoRedoAction( ActionBase action );
        /// <summary>
        /// Processes any undo actions in the collection
        /// </summary>
        void ProcessUndoActions( int actionCount = 1 );
        /// <summary>
        /// Processes any redo actions in the collection
        /// </summary>
        void ProcessRedoActions( int actionCount = 1 );
        /// <summary>
        /// resets the undo redo counts and clears both list.
        /// </summary>
        void ResetUndoRedoManager();
        /// <summary>
        /// This is raised after each undo/redo operation to indicate the list changes
        /// </summary>
        event UndoRedoUpdatedEventHandler UndoRedoUpdated;
        event UndoRedoClientActivatingEventHandler UndoRedoClientActivating;
    }

    public delegate void UndoRedoUpdatedEventHandler( IEnumerable<ActionBase> undoList, IEnumerable<ActionBase> redoList );
    public delegate void UndoRedoClientActivatingEventHandler( IUndoRedoClient client, UndoRedoClientActivatingEventArgs args );
}
