/*
 * Wraps one Position of a Tray as an item of a processing list, carrying a list number and a
 * selection flag that is mirrored onto the position's IsMarked.
 */
using System;
using Telbezo.Palplus.Integration.Driver.Controls;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{
    public class ProcessingEntry : ViewModelBase
    {
        private readonly Tray tray;
        private readonly Position position;
        private int entryIndex;
        private bool isSelected;

        /// <summary>
        /// Both arguments are required; a null tray or position throws ArgumentNullException.
        /// </summary>
        public ProcessingEntry(Tray tray, Position position)
        {
            if (tray == null)
            {
                throw new ArgumentNullException("tray");
            }

            if (position == null)
            {
                throw new ArgumentNullException("position");
            }

            this.tray = tray;
            this.position = position;
        }

        public int EntryIndex
        {
            get { return this.entryIndex; }
            set
            {
                if (this.entryIndex != value)
                {
                    this.entryIndex = value;
                    this.Notify("EntryIndex");
                }
            }
        }

        public Tray Tray { get { return this.tray; } }

        public Position Position { get { return this.position; } }

        /// <summary>
        /// Cavity number of the wrapped position, not the EntryIndex list number.
        /// </summary>
        public int Index { get { return position.Index; } }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                // Only a real change notifies and writes IsMarked, so setting the same value twice
                // leaves the position untouched.
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.Notify("IsSelected");
                    this.position.IsMarked = value;
                }
            }
        }
    }
}
