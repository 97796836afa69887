/*
 * Shows the WPF wait cursor on a UI thread until that thread's dispatcher gets back to
 * input-priority work. Show sets Mouse.OverrideCursor and queues a reset at
 * DispatcherPriority.Input, and busyThreads records the threads with a reset pending so that
 * repeated calls queue only one.
 */
namespace Zaldazo.Utilities
{
    #region Using Statements.
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Input;
    using System.Windows.Threading;
    #endregion

    /// <summary>
    /// A helper class to display wait cursors in code instead of having to remember to set the cursor back in all execution paths
    /// </summary>
    public static class WaitCursor
    {
        private static HashSet<Thread> busyThreads = new HashSet<Thread>();
        private static Action actionToRunWhenBusyOver;
        private static bool IsBusy
        {
            get
            {
                if (busyThreads.Contains(Thread.CurrentThread))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Show the property is busy cursor
        /// </summary>
        public static void Show()
        {
            if (Thread.CurrentThread != null)
            {
                // Only STA threads with a dispatcher are handled; other threads return without
                // changing the cursor.
                if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                {
                    if (!IsBusy)
                    {
                        Dispatcher dispatcher = Dispatcher.FromThread(Thread.CurrentThread);
                        if (dispatcher != null)
                        {
                            busyThreads.Add(Thread.CurrentThread);
                            Mouse.OverrideCursor = Cursors.Wait;
                            // The reset is queued on the same thread's dispatcher, so it runs only
                            // after the current work and any queued items of higher priority
                            // finish; it then clears the override and the thread's busy mark.
                            dispatcher.BeginInvoke(
                                new Action(() =>
                                {
                                    Mouse.OverrideCursor = null;
                                    if (busyThreads.Contains(Thread.CurrentThread))
                                    {
                                        busyThreads.Remove(Thread.CurrentThread);
                                    }
                                }),
                                DispatcherPriority.Input);
                        }
                    }
                }
            }
        }
    }
}
