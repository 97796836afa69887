/*
 * Asks Windows to trim the current process's working set by passing -1 for both limits to
 * SetProcessWorkingSetSize, silently ignoring any exception.
 */
using System;
using System.Runtime.InteropServices;

using System.Diagnostics;


namespace Zaldazo.Utilities
{
    public static class MemoryManager
    {
        public static void CompactRAM()
        {
            try
            {
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
            }
            catch { }
        }


        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        private static extern bool SetProcessWorkingSetSize(IntPtr hProcess,
           int min, int max);
    }
}
