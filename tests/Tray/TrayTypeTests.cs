/*
 * Tests TrayType as built from the instrument model through TrayConfiguration. It covers how
 * custom rack cavities are grouped into columns and rows, the pitch of rectangular racks, and the
 * TrayKind a type reports. Each test adds tray-type objects under the instrument with Add, then
 * reads a fresh configuration made from a packet.
 */
using System.Linq;
using Telbezo.Palplus.Base.Mathematics;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.TrayConfigurations;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects.MachineObjects;
using Telbezo.Palplus.PalPlusObjects.Spezialized;
using Xunit;

namespace PalPlusControls.Tests.Tray
{
  /// <summary>
  /// The tray types as the tray view models build them from the configuration's instrument model. (The classes that
  /// hold a TrayHolder, Tray and Position among them, do not load under Mono.)
  /// </summary>
  public class TrayTypeTests
  {
    /// <summary>
    /// Root of the model. xUnit makes a new instance for each test, so no test sees another test's
    /// trays.
    /// </summary>
    private readonly MachineObjectData instrument = new MachineObjectData("Instrument", new MachineObjectDescriptionData("InstrumentDescription", new IParameterDescription[0]));

    /// <summary>
    /// Adds a child under the parent and sets each named parameter on it.
    /// </summary>
    private MachineObjectData Add(MachineObjectData parent, string name, IMachineObjectDescriptionData description, params (string Name, object Value)[] values)
    {
      var child = parent.AddChild(new MachineObjectData(name, description));
      foreach (var value in values)
      {
        child.SetValue(value.Name, value.Value);
      }

      return child;
    }

    /// <summary>
    /// Builds a new configuration on each read, so it must be read after the model is complete.
    /// </summary>
    private TrayConfiguration Configuration => new UserControlDataPacket(this.instrument).CreateConfiguration<TrayConfiguration>();

    [Fact]
    public void CustomRackCavitiesAreGroupedIntoRowsAndColumnsWithinHalfADiameter()
    {
      // A diameter of 0.008 gives a grouping distance of 0.004.
      var rack = this.Add(this.instrument, "Custom", RackTypeCustom.Description, ("CavityDiameter", 0.008), ("LengthX", 0.05), ("LengthY", 0.05));
      // Cavities 1 and 2 differ by 0.0005 in y, so they share row 0. Cavities 2 and 4 differ by
      // 0.0015 in x, so they share column 1. Cavity 5 is more than 0.004 from every other cavity,
      // so it gets column 2 and row 2.
      var offsets = new[] { (0.010, 0.010), (0.020, 0.0105), (0.010, 0.020), (0.0215, 0.020), (0.030, 0.030) };
      for (int i = 0; i < offsets.Length; i++)
      {
        this.Add(rack, "Cavity" + (i + 1), RackCavity.Description, ("Index", i + 1), ("Offset", new Vector(offsets[i].Item1, offsets[i].Item2)));
      }

      var configuration = this.Configuration;
      var custom = configuration.GetRackTypes().Single().ToModelObject<RackTypeCustom>();
      var trayType = new TrayType(custom);
      foreach (var cavity in configuration.GetRackCavityDescription(((MachineObjectData)custom).Children))
      {
        trayType.AddCavity(cavity);
      }
      // Columns and rows are assigned only here, after all cavities have been added.
      trayType.SetCavitiyColumnAndRow();

      Assert.Equal(new[] { (1, 0, 0), (2, 1, 0), (3, 0, 1), (4, 1, 1), (5, 2, 2) }, trayType.Cavities.Select(c => (c.Index, c.Column, c.Row)));
      // Three distinct x groups and three y groups give 3 columns and 3 rows.
      Assert.Equal((3, 3), (trayType.Columns, trayType.Rows));
      Assert.Equal(TrayKind.RackCustom, trayType.TrayKind);
      Assert.True(trayType.IsCustomTray);
    }

    [Fact]
    public void RectangleTrayPitchDividesTheTotalLengthsAndItsKindIsTheOneTraysCompareWith()
    {
      // The pitch is the total length divided by the count minus one: 0.099 / 11 = 0.009 and 0.063
      // / 7 = 0.009.
      this.Add(this.instrument, "Rack", RackTypeRectangle.Description, ("Columns", 12), ("Rows", 8), ("TotalColumnLengthX", 0.099), ("TotalRowLengthY", 0.063));
      this.Add(this.instrument, "Plate", WellPlateTypeRectangle.Description, ("Columns", 2), ("Rows", 1));

      var configuration = this.Configuration;
      var rack = new TrayType(configuration.GetRackTypes().Single().ToModelObject<RackTypeRectangle>());
      var plate = new TrayType(configuration.GetWellplateTypes().Single().ToModelObject<WellPlateTypeRectangle>());

      // Compared to 12 decimals, since the division is in floating point.
      Assert.Equal(0.009, rack.ColumnLengthX, 12);
      Assert.Equal(0.009, rack.RowLengthY, 12);
      // Rack is the same value as Rectangle, and PCRRack the same as WellPlateRectangle.
      Assert.Equal(TrayKind.Rack, rack.TrayKind);
      Assert.False(rack.IsCustomTray);
      Assert.Equal(TrayKind.PCRRack, plate.TrayKind);
    }
  }
}
