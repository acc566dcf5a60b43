using System;
using System.Collections.Generic;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.ViewModel
{
    /// <summary>
    /// Turns collector rows into drive moves. A module data row is keyed by a dictionary whose "GUID" is the changed
    /// drive's ObjectId and whose "EditableDict" holds its changed parameter values by name; the actual position among
    /// them moves the drive. Other rows are ignored.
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
            object guid, editable, position;
            if (row != null && row.Key is IDictionary<object, object> key && Equals(row.Data, "ConfigurationService_ModuleDataUpdated")
                && key.TryGetValue("GUID", out guid) && key.TryGetValue("EditableDict", out editable)
                && editable is IDictionary<string, object> values
                && values.TryGetValue(ValveDriveViewModelBase.ActualPositionParameterName, out position))
            {
                model.MoveDrive(new Guid(Convert.ToString(guid)), position);
            }
        }
    }
}
