/*
 * Exercises UndoRedoManager through Board, an in-test client that applies rotate and text-edit
 * actions to its own fields. The tests cover undo and redo order and the counts reported by
 * UndoRedoUpdated. They also cover the IsEnabled gate, trimming to DefaultUndoRedoSize,
 * cancellation through UndoRedoClientActivating, and separate histories per client when
 * ManagePerClient is on.
 */
using System.Collections.Generic;
using System.Linq;
using Zaldazo.Utilities.UndoRedo;
using Zaldazo.Utilities.UndoRedo.Actions;
using Xunit;

namespace CalroTixxTend.Tests
{
    public class UndoRedoTests
    {
        // A designer screen that applies the actions the manager hands back.
        class Board : IDesignerUndoRedoClient
        {
            /// <summary>
            /// Angle and Text are the state the actions change; Cleanups counts CleanupSelections
            /// calls.
            /// </summary>
            public int Angle;
            public string Text = "";
            public int Cleanups;

            public bool Undo(ref ActionBase action) => Apply(action, -1);
            public bool Redo(ref ActionBase action) => Apply(action, 1);
            public void CleanupSelections(List<ActionBase> actions) => Cleanups++;

            /// <summary>
            /// Undo passes -1 and Redo passes 1. A rotation is subtracted on undo and added on
            /// redo, and a text edit restores OldText on undo or sets NewText on redo.
            /// </summary>
            bool Apply(ActionBase action, int direction)
            {
                // The first test passes a RotatePCBAction and expects the angle to change, so it
                // relies on that action being matched here as a RotateAction.
                if (action is RotateAction rotate)
                    Angle += direction * rotate.Rotate;
                else if (action is TextEditAction edit)
                    Text = direction < 0 ? edit.OldText : edit.NewText;
                // Every action reports success, and an action of any other type leaves the board
                // unchanged.
                return true;
            }
        }

        [Fact]
        public void UndoesThenRedoesTheLatestActions()
        {
            // The board starts in the state that follows both actions, so undoing them should
            // return it to 0 and an empty string.
            var board = new Board { Angle = 90, Text = "U1" };
            var manager = new UndoRedoManager { IsEnabled = true };
            int undoCount = -1, redoCount = -1;
            manager.UndoRedoUpdated += (undo, redo) => { undoCount = undo.Count(); redoCount = redo.Count(); };
            manager.AddAction(new RotatePCBAction { Client = board, Rotate = 90 });
            manager.AddAction(new TextEditAction { Client = board, OldText = "", NewText = "U1" });

            // An argument of -1 undoes both recorded actions; the handler then sees 0 undo and 2
            // redo entries, and CleanupSelections has run twice.
            manager.ProcessUndoActions(-1);
            Assert.Equal((0, ""), (board.Angle, board.Text));
            Assert.Equal((0, 2), (undoCount, redoCount));
            Assert.Equal(2, board.Cleanups);

            // A redo with no argument re-applies one action: the rotation comes back to 90 while
            // the text stays empty, leaving one entry in each list.
            manager.ProcessRedoActions();
            Assert.Equal((90, ""), (board.Angle, board.Text));
            Assert.Equal((1, 1), (undoCount, redoCount));
        }

        [Fact]
        public void IgnoresEmptyStacksCancelledUndosAndTrimsToSize()
        {
            var board = new Board();
            var manager = new UndoRedoManager();
            // IsEnabled is off by default, so AddAction records nothing.
            manager.AddAction(new RotateAction { Client = board, Rotate = 10 });
            Assert.Empty(manager.undoList);

            manager.IsEnabled = true;
            // With both lists empty, undo and redo do nothing and the angle stays 0.
            manager.ProcessUndoActions();
            manager.ProcessRedoActions();
            Assert.Equal(0, board.Angle);

            // With a size of 2, adding rotations 1, 2 and 3 drops the oldest, leaving 2 and 3.
            manager.DefaultUndoRedoSize = 2;
            for (int i = 1; i <= 3; i++)
                manager.AddAction(new RotateAction { Client = board, Rotate = i });
            Assert.Equal(new[] { 2, 3 }, manager.undoList.Cast<RotateAction>().Select(a => a.Rotate));

            // Setting Canceled in the activating event stops the undo, so the angle stays 0.
            manager.UndoRedoClientActivating += (client, args) => args.Canceled = true;
            manager.ProcessUndoActions();
            Assert.Equal(0, board.Angle);
        }

        [Fact]
        public void KeepsOneHistoryPerActiveClient()
        {
            var first = new Board();
            var second = new Board();
            var manager = new UndoRedoManager { IsEnabled = true, ManagePerClient = true };
            manager.ActiveClient = first;
            // The action has no Client of its own; with per-client mode on it is recorded for the
            // active client, first.
            manager.AddAction(new RotateAction { Rotate = 45 });
            manager.ActiveClient = second;
            // The second client has its own empty history, so this undo changes neither board.
            manager.ProcessUndoActions();
            Assert.Equal((0, 0), (first.Angle, second.Angle));

            manager.ActiveClient = first;
            manager.ProcessUndoActions();
            Assert.Equal(-45, first.Angle);
            // Reset clears the history, so the following redo cannot re-apply the 45 degrees.
            manager.Reset();
            manager.ProcessRedoActions();
            Assert.Equal(-45, first.Angle);
        }

        [Fact]
        public void KeepsAHistoryForAClientRegisteredBeforePerClientMode()
        {
            var board = new Board();
            var manager = new UndoRedoManager { IsEnabled = true };
            // The client is registered while per-client mode is still off, and must still get a
            // history once the mode is switched on and it becomes active.
            manager.RegisterClient(board);
            manager.ManagePerClient = true;
            manager.ActiveClient = board;
            manager.AddAction(new RotateAction { Rotate = 30 });
            manager.ProcessUndoActions();
            Assert.Equal(-30, board.Angle);
        }
    }
}
