/*
 * Turns cursor file bytes into a WPF Cursor, falling back to the standard arrow when no bytes are
 * given.
 */
using System;
using System.IO;

namespace Zaldazo.Utilities
{
    public static class CursorHelper
    {
        public static System.Windows.Input.Cursor GetCursor(Byte[] cursorImage)
        {
            System.Windows.Input.Cursor cursor = System.Windows.Input.Cursors.Arrow;

            if (cursorImage != null)
            {
                using (MemoryStream ms = new MemoryStream(cursorImage))
                {
                    // The bytes are read through a memory stream that is disposed once the
                    // constructor returns.
                    cursor = new System.Windows.Input.Cursor(ms);
                }
            }

            return cursor;
        }

    }
}
