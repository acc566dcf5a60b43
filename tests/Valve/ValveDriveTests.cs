/*
 * Tests ValveDriveViewModelBase on drives made by Drive. Each drive has a ValveDriveDescription
 * with NumberOfPorts defaulting to 6, ValveDrivePosition defaulting to 1, and an optional
 * ShowLocation. One test reads the drives through ValveDrivesConfiguration. The other checks where
 * a drive is placed in a single row and in a grid arrangement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.Model;
using Telbezo.Palplus.Integration.Controls.ValveDriveControl.ViewModel;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.ValveDriveConfigurations;
using Telbezo.Palplus.PalPlusApi;
using Xunit;

namespace PalPlusControls.Tests.Valve
{
  /// <summary>
  /// The diagram's view model and the tubing parser hold connections, whose colour is a WPF type: they do not load
  /// under Mono. The drives' own view model does.
  /// </summary>
  public class ValveDriveTests
  {
    /// <summary>
    /// A null showLocation leaves ShowLocation out of the description. A value becomes that
    /// parameter's default.
    /// </summary>
    private static MachineObjectData Drive(string name, bool? showLocation)
    {
      var descriptions = new List<ParameterDescription>
      {
        new ParameterDescription("NumberOfPorts", typeof(int)) { DefaultValue = 6 },
        new ParameterDescription("ValveDrivePosition", typeof(int)) { DefaultValue = 1 }
      };
      if (showLocation.HasValue)
      {
        descriptions.Add(new ParameterDescription("ShowLocation", typeof(bool)) { DefaultValue = showLocation.Value });
      }
      return new MachineObjectData(name, new MachineObjectDescriptionData("ValveDriveDescription", descriptions));
    }

    [Fact]
    public void DriveOfTheInstrumentShowsItsLocationOnlyWhereItsDescriptionDeclaresIt()
    {
      var instrument = new MachineObjectData("Instrument", new MachineObjectDescriptionData("InstrumentDescription", new ParameterDescription[0]));
      // Valve 1 declares ShowLocation as true; Valve 2 does not declare it.
      instrument.AddChild(Drive("Valve 1", true));
      instrument.AddChild(Drive("Valve 2", null));

      var configuration = new UserControlDataPacket(instrument).CreateConfiguration<ValveDrivesConfiguration>();
      // The configuration lists the instrument's drives, and each is wrapped in a view model in
      // that order.
      var drives = configuration.ValveDrives.Select(d => new ValveDriveViewModelBase(d)).ToList();

      // A drive whose description lacks ShowLocation reports false.
      Assert.Equal(new[] { true, false }, drives.Select(d => d.ShowLocation));
    }

    [Fact]
    public void DriveIsPlacedInOneRowOrInItsArrangement()
    {
      var drive = new ValveDriveViewModelBase(Drive("Valve 1", null));

      // Placement at position 1 in a single row.
      drive.CalculateScreenPosition(1);
      Assert.Equal(new Point(805, 0), drive.StartPoint);
      Assert.Equal(new Point(1460, 0), drive.EndPoint);

      // Placement at row 2, column 3 of an arrangement replaces both points. The resulting box is
      // larger than in the single row.
      drive.CalculateScreenPositionArray(new ValveDriveArrangement { Row = 2, Column = 3 });
      Assert.Equal(new Point(1650, 860), drive.StartPoint);
      Assert.Equal(new Point(2355, 1715), drive.EndPoint);
    }
  }
}
