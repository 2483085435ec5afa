/*
 * Shows the wait cursor inside a using block and puts back the earlier cursor on Dispose.
 */
using System;
using System.Windows.Forms;

namespace KaltgasTool
{
    public class WaitCursor : IDisposable
    {
        private readonly Cursor _cursor;

        public WaitCursor()
        {
            _cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _cursor;
        }
    }
}
