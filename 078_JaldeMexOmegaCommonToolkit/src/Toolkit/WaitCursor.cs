/*
 * Shows the wait cursor over the whole application while a block runs:
 * using (new WaitCursor()) { ... }. Disposing puts the earlier cursor back. Without force, an
 * already shown override cursor is left as it is.
 */
using System;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Toolkit
{
    public sealed class WaitCursor : IDisposable
    {
        private readonly Cursor previousCursor;
        private readonly bool changed;

        public WaitCursor(bool force = true)
        {
            previousCursor = Mouse.OverrideCursor;
            if (force || previousCursor == null)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                changed = true;
            }
        }

        public void Dispose()
        {
            if (changed)
            {
                Mouse.OverrideCursor = previousCursor;
            }
        }
    }
}
