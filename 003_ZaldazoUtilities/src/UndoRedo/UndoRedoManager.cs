/*
 * Keeps undo and redo histories of ActionBase items in one of two ways, chosen by ManagePerClient:
 * one shared pair of lists, or a pair per registered IUndoRedoClient. In per-client mode only the
 * ActiveClient's pair is read or changed. AddAction appends to the undo list and empties the redo
 * list. ProcessUndoActions and ProcessRedoActions take entries from the end, ask a client to apply
 * them, and move them to the other list. After changes, ResizeLists drops the oldest entries
 * beyond DefaultUndoRedoSize and UndoRedoUpdated reports the current pair; while IsEnabled is
 * false, AddAction records nothing and no update event is raised.
 */
namespace Zaldazo.Utilities.UndoRedo
{
    #region Using Directives.
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zaldazo.Utilities.UndoRedo.Actions;
    #endregion

    /// <summary>
    /// Undo and redo management.
    /// </summary>
    public class UndoRedoManager : IDisposable
    {
        #region Member Data

        #region Instantiate Variables

        /// <summary>
        /// Overall enable flag.
        /// </summary>
        private bool isEnabled;

        /// <summary>
        /// Maintain separate client screen structures flag.
        /// </summary>
        private bool managePerClient;
        #endregion

        #region Non-Instantiate Variables

        /// <summary>
        /// Default undo and redo list size.
        /// </summary>
        private int defaultUndoRedoSize = 500;

        /// <summary>
        /// Clients.
        /// </summary>
        private HashSet<IUndoRedoClient> clients = new HashSet<IUndoRedoClient>();

        /// <summary>
        /// Undo actions.
        /// </summary>
        public List<ActionBase> undoList = new List<ActionBase>();

        /// <summary>
        /// Redo actions.
        /// </summary>
        private List<ActionBase> redoList = new List<ActionBase>();

        /// <summary>
        /// Undo actions.
        /// </summary>
        private Dictionary<IUndoRedoClient, List<ActionBase>> clientUndoMap = new Dictionary<IUndoRedoClient, List<ActionBase>>();

        /// <summary>
        /// Redo actions.
        /// </summary>
        private Dictionary<IUndoRedoClient, List<ActionBase>> clientRedoMap = new Dictionary<IUndoRedoClient, List<ActionBase>>();

        /// <summary>
        /// Active client.
        /// </summary>
        private IUndoRedoClient activeClient;
        #endregion

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the UndoRedoManager class.
        /// </summary>
        public UndoRedoManager()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the DefaultUndoRedoSize.
        /// </summary>
        public int DefaultUndoRedoSize
        {
            get
            {
                return defaultUndoRedoSize;
            }

            set
            {
                if (defaultUndoRedoSize != value)
                {
                    // Growing the limit only stores the number, and so does shrinking it while
                    // neither shared list exceeds the new value; longer lists are trimmed later by
                    // the ResizeLists call in AddAction or in the undo and redo methods.
                    if (value < defaultUndoRedoSize)
                    {
                        // The test reads the shared undoList and redoList. Example: lowering 500
                        // to 100 with 150 shared undo entries stores 100, and ResizeLists removes
                        // the 50 oldest before listeners are told.
                        if ((undoList.Count > value) || (redoList.Count > value))
                        {
                            defaultUndoRedoSize = value;
                            ResizeLists();
                            NotifyUndoRedoListUpdated();
                            return;
                        }
                    }

                    defaultUndoRedoSize = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the undo redo manager is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }

            set
            {
                // The flag gates AddAction and the UndoRedoUpdated event only; Reset and the undo
                // and redo methods still change the lists while it is false, they just raise no
                // update.
                isEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to maintain separte client screen structures.
        /// </summary>
        public bool ManagePerClient
        {
            get
            {
                return managePerClient;
            }

            set
            {
                // Changing the mode copies nothing: the shared lists and the per-client lists each
                // keep what they already hold, and later operations simply work on the other set.
                managePerClient = value;
            }
        }

        /// <summary>
        /// Registers a client.
        /// </summary>
        /// <param name="client">The client to register.</param>
        public void RegisterClient(IUndoRedoClient client)
        {
            if (client != null)
            {
                // A client that is already registered is ignored, so registering it again does not
                // wipe its history; null is ignored as well.
                if (!clients.Contains(client))
                {
                    clients.Add(client);
                    // Each client gets its lists even while per-client mode is off, so it has them
                    // once the mode is turned on.
                    clientUndoMap[client] = new List<ActionBase>();
                    clientRedoMap[client] = new List<ActionBase>();
                    // Listeners are told only in per-client mode, since registration does not
                    // change the shared lists that shared mode reports.
                    if (managePerClient)
                    {
                        NotifyUndoRedoListUpdated();
                    }
                }
            }
        }

        /// <summary>
        /// Unregisters a client.
        /// </summary>
        /// <param name="client">The client to unregister.</param>
        public void UnregisterClient(IUndoRedoClient client)
        {
            if (client != null)
            {
                if (clients.Contains(client))
                {
                    // Only the set membership is removed; the client's map entries stay, and if it
                    // is registered again RegisterClient replaces them with new empty lists.
                    clients.Remove(client);
                    if (activeClient == client)
                    {
                        // Going through the property means that in per-client mode listeners are
                        // sent empty lists once the client is cleared.
                        ActiveClient = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the active client.
        /// </summary>
        public IUndoRedoClient ActiveClient
        {
            get
            {
                return activeClient;
            }
            
            set
            {
                if (activeClient != value)
                {
                    // The active client is only changed in per-client mode; in shared mode the
                    // setter leaves the stored value as it is.
                    if (managePerClient)
                    {
                        activeClient = value;
                        if (activeClient != null)
                        {
                            // Registering an unknown client here creates its map entries, which
                            // AddAction, Reset, ResizeLists and the undo and redo methods index
                            // directly; without them those lookups would throw
                            // KeyNotFoundException.
                            if (!clients.Contains(activeClient))
                            {
                                RegisterClient(activeClient);
                            }
                        }

                        // Listeners receive the new client's lists, or two empty lists when the
                        // value is null.
                        NotifyUndoRedoListUpdated();
                    }
                }
            }
        }
        #endregion        

        #region Commands

        /// <summary>
        /// Add an undoable action.
        /// </summary>
        /// <param name="action">Action being performed.</param>
        public void AddAction(ActionBase action)
        {
            // A disabled manager drops the action rather than keeping it for later.
            if (!isEnabled)
            {
                return;
            }
            bool sizeOK = false;
            if (!managePerClient)
            {
                // Recording a new action discards the redo history, so redo cannot replay entries
                // on top of the new state.
                redoList.Clear();
                undoList.Add(action);
                sizeOK = true;
            }
            else if (activeClient != null)
            {
                // In per-client mode with no active client the action is dropped and no event is
                // raised.
                clientRedoMap[activeClient].Clear();
                clientUndoMap[activeClient].Add(action);                
                sizeOK = true;                
            }
            
            if (sizeOK)
            {
                // Trimming works from the front once the limit is passed: with a limit of 500, the
                // 501st action removes the oldest entry at index 0.
                ResizeLists();
                NotifyUndoRedoListUpdated();
            }
        }

        /// <summary>
        /// Resets the lists.
        /// </summary>
        public void Reset()
        {
            // Clear the undo and redo lists.
            bool doNotification = false;
            // In per-client mode only the active client's history is cleared; other clients keep
            // theirs, and with no active client nothing is cleared or reported.
            if (!managePerClient)
            {
                undoList.Clear();
                redoList.Clear();
                doNotification = true;
            }
            else if (activeClient != null)
            {
                clientUndoMap[activeClient].Clear();
                clientRedoMap[activeClient].Clear();
                doNotification = true;
            }
            
            if (doNotification)
            {
                NotifyUndoRedoListUpdated();
            }
        }

        /// <summary>
        /// Resizes the undo and redo lists.
        /// </summary>
        private void ResizeLists()
        {
            // Every method here appends entries at the end, so index 0 holds the oldest and
            // RemoveRange(0, Count - limit) keeps the newest ones.
            if (!managePerClient)
            {
                bool doNotification = false;
                if (undoList.Count > defaultUndoRedoSize)
                {
                    int removeRange = undoList.Count;
                    // Example: 503 undo entries with a limit of 500 gives RemoveRange(0, 3),
                    // dropping indices 0 to 2.
                    undoList.RemoveRange(0, removeRange - defaultUndoRedoSize);
                    doNotification = true;
                }

                if (redoList.Count > defaultUndoRedoSize)
                {
                    int removeRange = redoList.Count;
                    redoList.RemoveRange(0, removeRange - defaultUndoRedoSize);
                    doNotification = true;
                }

                if (doNotification)
                {
                    NotifyUndoRedoListUpdated();
                }
            }
            else
            {
                bool doNotification = false;
                // Only the active client's lists are trimmed; other clients' lists keep their
                // length until they are active and change.
                if (activeClient != null)
                {
                    if (clientUndoMap[activeClient].Count > defaultUndoRedoSize)
                    {
                        int removeRange = clientUndoMap[activeClient].Count;
                        clientUndoMap[activeClient].RemoveRange(0, removeRange - defaultUndoRedoSize);
                        doNotification = true;
                    }

                    if (clientRedoMap[activeClient].Count > defaultUndoRedoSize)
                    {
                        int removeRange = clientRedoMap[activeClient].Count;
                        clientRedoMap[activeClient].RemoveRange(0, removeRange - defaultUndoRedoSize);
                        doNotification = true;
                    }
                }

                if (doNotification)
                {
                    NotifyUndoRedoListUpdated();
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised when the undo and redo lists are updated.
        /// </summary>
        public event UndoRedoUpdatedEventHandler UndoRedoUpdated;

        /// <summary>
        /// Notify undo and redo lists updated.
        /// </summary>
        private void NotifyUndoRedoListUpdated()
        {
            // Nothing is raised while disabled or without subscribers. Handlers get the manager's
            // own list instances rather than copies, so any change they make alters the history
            // itself.
            if (isEnabled)
            {
                if (UndoRedoUpdated != null)
                {
                    // Shared mode reports the shared pair; per-client mode reports the active
                    // client's pair, or two new empty lists when no client is active.
                    if (!managePerClient)
                    {
                        UndoRedoUpdated(undoList, redoList);
                    }
                    else if (activeClient != null)
                    {
                        UndoRedoUpdated(clientUndoMap[activeClient], clientRedoMap[activeClient]);
                    }
                    else
                    {
                        // Clear the list box so nothing appears.
                        UndoRedoUpdated(
                            new List<ActionBase>(), 
                            new List<ActionBase>());
                    }
                }
            }
        }

        /// <summary>
        /// Raised before a client performs an undo or redo action.
        /// </summary>
        public event UndoRedoClientActivatingEventHandler UndoRedoClientActivating;
        #endregion

        #region Undo and Redo Operations

        /// <summary>
        /// Perform a series of undo actions.
        /// </summary>
        /// <param name="actionCount">How many undo actions to perform.</param>
        public void ProcessUndoActions(int actionCount = 1)
        {
            // Make sure we aren't going to process more actions 
            // that we have. If all actions are requested just do
            // that many no matter how many exist.
            if (!managePerClient)
            {
                // -1 requests every entry and larger counts are capped; 0 and other negative
                // values pass through and stop at the check below. Example: asking for 5 with 3
                // entries undoes 3.
                if (actionCount > undoList.Count || actionCount == -1)
                {
                    actionCount = undoList.Count;
                }
            }
            else if (activeClient != null)
            {
                if (actionCount > clientUndoMap[activeClient].Count || actionCount == -1)
                {
                    actionCount = clientUndoMap[activeClient].Count;
                }
            }
            else
            {
                // Per-client mode with no active client has no list to undo from.
                return;
            }

            // Return if there is nothing to do.
            if (actionCount <= 0)
            {
                return;
            }

            bool sizeOK = false;
            // Each pass takes the current last entry, the most recent one; a successful pass
            // removes it, so the next pass reaches the next older action.
            for (int i = 1; i <= actionCount; ++i)
            {
                ActionBase action = null;
                if (!managePerClient)
                {
                    action = undoList.Last();
                }
                else if (activeClient != null)
                {
                    action = clientUndoMap[activeClient].Last();
                }

                if (action != null)
                {
                    // Shared mode asks the client stored on the action, so one shared history can
                    // span several clients; per-client mode uses the active client.
                    IUndoRedoClient client = !managePerClient ? action.Client : activeClient;
                    if (client != null)
                    {
                        if (UndoRedoClientActivating != null)
                        {
                            UndoRedoClientActivatingEventArgs urArgs = new UndoRedoClientActivatingEventArgs();
                            urArgs.Action = action;
                            // A subscriber can set Canceled to stop the whole batch: the current
                            // action and all older ones stay on the undo list, while actions
                            // already undone in this call remain on the redo list.
                            UndoRedoClientActivating(client, urArgs);

                            if (urArgs.Canceled)
                            {
                                break;
                            }
                        }

                        // The client gets the action by ref, and the instance left in action
                        // afterwards is the one moved between lists. A false return stops the
                        // batch the same way a cancel does.
                        if (!client.Undo(ref action))
                        {
                            break;
                        }

                        IDesignerUndoRedoClient designerClient = client as IDesignerUndoRedoClient;
                        if (!managePerClient)
                        {
                            if (designerClient != null)
                            {
                                // Designer clients see the undo list while the action is still in
                                // it.
                                designerClient.CleanupSelections(undoList);
                            }

                            undoList.Remove(action);
                            redoList.Add(action);
                        }
                        else
                        {
                            if (designerClient != null)
                            {
                                designerClient.CleanupSelections(clientUndoMap[client]);
                            }

                            // Here client is the active client, so this moves the entry within the
                            // active client's pair.
                            clientUndoMap[client].Remove(action);
                            clientRedoMap[client].Add(action);
                        }
                        sizeOK = true;
                    }
                }
            }

            // Trimming and notifying happen once after the batch, and only if at least one action
            // moved.
            if (sizeOK)
            {
                ResizeLists();
                NotifyUndoRedoListUpdated();
            }
        }

        /// <summary>
        /// Perform a series of redo actions.
        /// </summary>
        /// <param name="actionCount">How many redo actions to perform.</param>
        public void ProcessRedoActions(int actionCount = 1)
        {
            // Make sure we aren't going to process more actions 
            // that we have. If all actions are requested just do
            // that many no matter how many exist.
            if (!managePerClient)
            {
                // The same capping rule as undo applies: -1 or too large a count becomes the redo
                // list size.
                if (actionCount > redoList.Count || actionCount == -1)
                {
                    actionCount = redoList.Count;
                }
            }
            else if (activeClient != null)
            {
                if (actionCount > clientRedoMap[activeClient].Count || actionCount == -1)
                {
                    actionCount = clientRedoMap[activeClient].Count;
                }
            }
            else
            {
                return;
            }

            // Return if there is nothing to do.
            if (actionCount <= 0)
            {
                return;
            }

            bool sizeOK = false;
            for (int i = 1; i <= actionCount; ++i)
            {
                ActionBase action = null;
                if (!managePerClient)
                {
                    action = redoList.Last();
                }
                else if (activeClient != null)
                {
                    action = clientRedoMap[activeClient].Last();
                }

                if (action != null)
                {
                    // As in undo, shared mode uses the action's own client and per-client mode
                    // uses the active client; redo has no selection cleanup step.
                    IUndoRedoClient client = !managePerClient ? action.Client : activeClient;
                    if (client != null)
                    {
                        if (UndoRedoClientActivating != null)
                        {
                            UndoRedoClientActivatingEventArgs urArgs = new UndoRedoClientActivatingEventArgs();
                            urArgs.Action = action;
                            UndoRedoClientActivating(client, urArgs);

                            if (urArgs.Canceled)
                            {
                                break;
                            }
                        }

                        // A false return or a cancel leaves this action and the older redo entries
                        // in place.
                        if (!client.Redo(ref action))
                        {
                            break;
                        }

                        if (!managePerClient)
                        {
                            redoList.Remove(action);
                            // Appending to the undo end means a later undo takes this action
                            // first.
                            undoList.Add(action);
                        }
                        else
                        {
                            clientRedoMap[client].Remove(action);
                            clientUndoMap[client].Add(action);
                        }
                        sizeOK = true;
                    }
                }
            }

            if (sizeOK)
            {
                ResizeLists();
                NotifyUndoRedoListUpdated();
            }
        }
        #endregion

        #region Cleanup Operations

        /// <summary>
        /// IDisposable management.
        /// </summary>
        bool disposed;

        /// <summary>
        /// Release the resources.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                // Every handler is removed from both events, so the manager stops holding
                // references to subscribers; lists and clients are not cleared, and later calls do
                // nothing because of the disposed flag.
                if (UndoRedoUpdated != null)
                {
                    UndoRedoUpdated.GetInvocationList().ToList().ForEach(d => this.UndoRedoUpdated -= (UndoRedoUpdatedEventHandler)d);
                }

                if (UndoRedoClientActivating != null)
                {
                    UndoRedoClientActivating.GetInvocationList().ToList().ForEach(d => this.UndoRedoClientActivating -= (UndoRedoClientActivatingEventHandler)d);
                }

                disposed = true;
            }
        }
        #endregion
    }
}
