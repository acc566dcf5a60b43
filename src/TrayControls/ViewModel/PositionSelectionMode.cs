/*
 * Pairs a display name and picture with an ordering rule for processing entries; OrderEntries
 * hands any input sequence to that rule, and IsSelected is a plain flag that raises no change
 * notification.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Telbezo.Palplus.Integration.Driver.Controls;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{
    public class PositionSelectionMode : ViewModelBase
    {
        private readonly Func<IEnumerable<ProcessingEntry>, IEnumerable<ProcessingEntry>> sortFunction;

        public PositionSelectionMode(string name, Visual picture, Func<IEnumerable<ProcessingEntry>, IEnumerable<ProcessingEntry>> sortFunction)
        {
            Name = name;
            Picture = picture;
            // A null sort function becomes the identity, so OrderEntries returns its input in the
            // original order.
            this.sortFunction = sortFunction ?? (input => input);
        }

        public string Name { get; private set; }

        public Visual Picture { get; private set; }

        public IEnumerable<ProcessingEntry> OrderEntries(IEnumerable<ProcessingEntry> input)
        {
            return sortFunction(input);
        }

        public bool IsSelected { get; set; }
    }
}
