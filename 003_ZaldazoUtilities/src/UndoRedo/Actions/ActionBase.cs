/*
 * Base for undo/redo actions, holding a Guid ID, empty by default, and the IUndoRedoClient given
 * to the constructor.
 */
using System;

namespace Zaldazo.Utilities.UndoRedo.Actions
{
    public abstract class ActionBase
    {

        #region Constructors
        public ActionBase()
        {
            this.ID = default(Guid);
        }

        public ActionBase(IUndoRedoClient client)
            : this()
        {
            this.Client = client;
        }
        #endregion

        public Guid ID
        {
            get;
            set;
        }

        public IUndoRedoClient Client
        {
            get;
            set;
        }

    }
}
