/*
 * Turns data collector rows into updates on a tool status view model. Process acts only when a
 * row's Key is an object-keyed dictionary, and it picks a branch by the row's Data text. A tool
 * status change sends four dictionary entries, cast to API data types, to UpdateTool. A module
 * data update parses three GUIDs and sends them with the editable values to
 * UpdateParameterForTool, and any other row is ignored.
 */
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;
using System;
using System.Collections.Generic;

namespace Telbezo.Palplus.Integration.Controls.ToolStatusControl.ViewModel
{
  internal class ToolStatusControlCollectorProcessor : ControlCollectorDataProcessor
  {
    internal readonly ToolStatusViewModel Model;

    /// <summary>
    /// Rejecting null here lets Process call Model on every row without checking it first.
    /// </summary>
    internal ToolStatusControlCollectorProcessor(ToolStatusViewModel viewModel)
    {
      if (viewModel == null)
      {
        throw new ArgumentNullException(nameof(viewModel));
      }
      this.Model = viewModel;
    }
    protected override void Process(ControlDataCollectorRow dataCollectorRow)
    {
      if (dataCollectorRow == null)
      {
        return;
      }
      if (dataCollectorRow.Key is IDictionary<object, object> dictionary
        && dataCollectorRow.Data.Equals("ConfigurationService_ToolOnHeadToolStatusChanged"))
      {
        // A missing key leaves its variable null, and a value of another type makes the casts
        // below throw InvalidCastException.
        dictionary.TryGetValue("Tool", out object tool);
        dictionary.TryGetValue("SmartObject", out object smartObject);
        dictionary.TryGetValue("Description", out object description);
        dictionary.TryGetValue("ToolDescription", out object toolDescription);
        this.Model.UpdateTool((PalPlusApi.MachineObjectData)tool, (PalPlusApi.MachineObjectData)smartObject, (PalPlusApi.IMachineObjectDescriptionData)description, (PalPlusApi.IMachineObjectDescriptionData)toolDescription);
      }
      else if (dataCollectorRow.Key is IDictionary<object, object> driverValuesChangedDictionary 
        && dataCollectorRow.Data.Equals("ConfigurationService_ModuleDataUpdated"))
      {
        // Each GUID falls back to Guid.Empty when its key is absent, but a value whose text is not
        // a GUID makes the constructor throw FormatException.
        Guid toolGuid = Guid.Empty;
        if (driverValuesChangedDictionary.TryGetValue("ToolControlGUID", out object toolControlObjGuid))
        {
          toolGuid = new Guid(Convert.ToString(toolControlObjGuid));
        }
        Guid controlObjGUID = Guid.Empty;
        if (driverValuesChangedDictionary.TryGetValue("ToolGUID", out object controlObj))
        {
          controlObjGUID = new Guid(Convert.ToString(controlObj));
        }
        Guid parameterGuid = Guid.Empty;
        if (driverValuesChangedDictionary.TryGetValue("GUID", out object parameterObj))
        {
          parameterGuid = new Guid(Convert.ToString(parameterObj));
        }
        object driverEditableValues = null;

        // Without an EditableDict entry nothing is sent, even when all three GUIDs were found.
        if (driverValuesChangedDictionary.TryGetValue("EditableDict", out driverEditableValues))
        {
          this.Model.UpdateParameterForTool(parameterGuid, controlObjGUID, toolGuid, driverEditableValues);
        }
      }
    }
  }
}
