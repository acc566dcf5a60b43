using System;
using System.Collections.Generic;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.ViewModel
{
    /// <summary>
    /// Turns collector rows into drive moves. A row is keyed by a drive's ObjectId and carries the drive's changed
    /// parameter values by name; the actual position among them moves the drive. Other rows are ignored.
    /// </summary>
    internal class ValveDrivesCollectorProcessor : ControlCollectorDataProcessor
    {
        private readonly ValveDrivesViewModel model;

        internal ValveDrivesCollectorProcessor(ValveDrivesViewModel viewModel)
        {
            model = viewModel;
        }

        protected override void Process(ControlDataCollectorRow row)
        {
            object position;
            if (row != null && row.Key is Guid && row.Data is IDictionary<string, object> values
                && values.TryGetValue(ValveDriveViewModelBase.ActualPositionParameterName, out position))
            {
                model.MoveDrive((Guid) row.Key, position);
            }
        }
    }
}
