/*
 * Tests how ToolStatusViewModel.Update handles collector rows for two configuration-service keys:
 * module data updates and tool-on-head changes. No configuration is loaded, so the watched arm and
 * tool GUIDs are empty. Only rows addressed to Guid.Empty, or to a tool on a watched arm, change
 * the view model.
 */
using System;
using System.Collections.Generic;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Integration.Controls.ToolStatusControl.ViewModel;
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;
using Telbezo.Palplus.PalPlusApi;
using Xunit;

namespace PalPlusControls.Tests.Tool
{
  /// <summary>
  /// The status view model cannot load a configuration here (its Tool holds WPF images), so it watches no arm and no
  /// tool: its arm and tool GUIDs are empty.
  /// </summary>
  public class ToolStatusCollectorTests
  {
    /// <summary>
    /// Row keys. In these rows the data comes first and the key second.
    /// </summary>
    private const string ModuleDataUpdated = "ConfigurationService_ModuleDataUpdated";
    private const string ToolChanged = "ConfigurationService_ToolOnHeadToolStatusChanged";

    private static ControlCollectorDataPackage Package(params ControlDataCollectorRow[] rows)
    {
      return new ControlCollectorDataPackage(rows);
    }

    [Fact]
    public void ModuleDataRowsUpdateOnlyTheWatchedArmAndNeedEditableValues()
    {
      var viewModel = new ToolStatusViewModel();
      var changed = new List<string>();
      viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
      var editable = new Dictionary<string, object>();

      // None of these rows raises a property change: a null row, a non-dictionary, a row for
      // another control GUID, and a row naming the empty tool GUID as text.
      viewModel.Update(Package(
        null,
        new ControlDataCollectorRow("not a dictionary", ModuleDataUpdated),
        new ControlDataCollectorRow(new Dictionary<object, object> { { "ToolControlGUID", Guid.NewGuid() }, { "EditableDict", editable } }, ModuleDataUpdated),
        new ControlDataCollectorRow(new Dictionary<object, object> { { "ToolGUID", Guid.Empty.ToString() } }, ModuleDataUpdated)));
      Assert.Empty(changed);

      // A row for the empty control GUID with an EditableDict raises exactly these three changes,
      // in this order.
      viewModel.Update(Package(new ControlDataCollectorRow(new Dictionary<object, object> { { "ToolControlGUID", Guid.Empty }, { "EditableDict", editable } }, ModuleDataUpdated)));
      Assert.Equal(new[] { "DetailsSmartSyringeParameters", "GeneralSmartSyringeParameters", "IsOnePage" }, changed);

      // A GUID value that does not parse throws FormatException instead of being skipped.
      Assert.Throws<FormatException>(() => viewModel.Update(Package(new ControlDataCollectorRow(new Dictionary<object, object> { { "GUID", "12" } }, ModuleDataUpdated))));
    }

    [Fact]
    public void ToolRowsIgnoreOtherArmsAndClearTheToolWhenNoneIsMounted()
    {
      var viewModel = new ToolStatusViewModel();
      var arm = new MachineObjectData("RobotArmLeft", new MachineObjectDescriptionData("RobotArmDescription", new IParameterDescription[0]));
      var tool = arm.AddChild(new MachineObjectData("Tool 1", new MachineObjectDescriptionData("ToolLiquidDescription", new IParameterDescription[0], "ITool")));

      // The tool's parent, RobotArmLeft, is not the watched arm, so the header stays null.
      viewModel.Update(Package(new ControlDataCollectorRow(new Dictionary<object, object> { { "Tool", tool } }, ToolChanged)));
      Assert.Null(viewModel.Header);

      // A row with no Tool entry clears the tool and sets the header to " - ".
      viewModel.Update(Package(new ControlDataCollectorRow(new Dictionary<object, object>(), ToolChanged)));
      Assert.Equal(" - ", viewModel.Header);
    }
  }
}
