using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Telbezo.Palplus.Integration.Controls.Base
{
    /// <summary>
    /// Blocks can nest and be disposed in any order. The busy cursor stays on until the last live
    /// block is disposed.
    /// </summary>
    public class WaitCursorBlock : IDisposable
    {
        /// <summary>
        /// Static list shared by all blocks and also used as the lock, so adding or removing a
        /// block and updating the cursor happen as one step. Off the UI thread the update is posted
        /// and takes the state from the count when it runs.
        /// </summary>
        private static readonly List<WaitCursorBlock> _waitCursors = new List<WaitCursorBlock>();
        private static Form _form;
        private static Dispatcher _dispatcher;

        public static Form Form
        {
            get => _form;
            // Form and Dispatcher exclude each other. Setting one clears the other, so the cursor
            // goes through whichever was set last.
            set
            {
                _form = value;
                _dispatcher = null;
            }
        }

        public static Dispatcher Dispatcher
        {
            get => _dispatcher;
            set
            {
                _dispatcher = value;
                _form = null;
            }
        }

        private void SetStateFromCount()
        {
            lock (_waitCursors)
            {
                SetState(_waitCursors.Count > 0);
            }
        }

        public WaitCursorBlock()
        {
            lock (_waitCursors)
            {
                _waitCursors.Add(this);
                SetState(true);
            }
        }

        private void SetState(bool busy)
        {
            if (_form != null)
            {
                if (_form.InvokeRequired)
                {
                    // Runs again on the form's UI thread without waiting, so a worker never holds the
                    // lock while the UI thread waits for it. The state is read from the count there.
                    _form.BeginInvoke(new Action(SetStateFromCount));
                    return;
                }

                _form.Cursor = busy ? System.Windows.Forms.Cursors.WaitCursor : null;
            }
            else if (_dispatcher != null)
            {
                if (!_dispatcher.CheckAccess())
                {
                    _dispatcher.BeginInvoke(new Action(SetStateFromCount));
                    return;
                }

                Mouse.OverrideCursor = busy ? System.Windows.Input.Cursors.Wait : null;
            }
            else
            {
                // With no Form or Dispatcher set, the WPF override is tried directly and any
                // failure is swallowed, so creating or disposing a block does not throw from here.
                try
                {
                    Mouse.OverrideCursor = busy ? System.Windows.Input.Cursors.Wait : null;
                }
                catch
                {
                    // ignored
                }
            }
        }

        public void Dispose()
        {
            lock (_waitCursors)
            {
                _waitCursors.Remove(this);
                // A second Dispose finds nothing to remove and just reapplies the state from the
                // remaining count.
                SetState(_waitCursors.Count > 0);
            }
        }
    }
}
