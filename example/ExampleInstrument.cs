// The library's example: the small instrument the example host shows, built as an in-memory instrument model with the
// stand-in (stubs/). A real host gets this model from the instrument.
using System.Linq;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.Mathematics;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Base.Units;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects.MachineObjects;
using Telbezo.Palplus.PalPlusObjects.Specialized.PalSystem;
using Telbezo.Palplus.PalPlusObjects.Spezialized;

namespace PalPlusControls.Example
{
  public static class ExampleInstrument
  {
    /// <summary>
    /// The one tubing configuration saved for the instrument's two valve drives.
    /// </summary>
    public const string TubingConfiguration =
      "<TubingConfiguration Name=\"Loop and column\">" +
      "<ValveDrive Name=\"Valve 1\" Row=\"1\" Column=\"1\" />" +
      "<ValveDrive Name=\"Valve 2\" Row=\"1\" Column=\"2\" />" +
      "<Connection Type=\"Pump\" TargetValveDrive=\"Valve 1\" TargetPort=\"1\" />" +
      "<Connection Type=\"Loop\" StartValveDrive=\"Valve 1\" StartPort=\"2\" TargetValveDrive=\"Valve 1\" TargetPort=\"5\" />" +
      "<Connection Type=\"Column\" StartValveDrive=\"Valve 1\" StartPort=\"6\" TargetValveDrive=\"Valve 2\" TargetPort=\"1\" />" +
      "<Connection Type=\"Waste\" StartValveDrive=\"Valve 2\" StartPort=\"2\" />" +
      "</TubingConfiguration>";

    /// <summary>
    /// The instrument: a robot whose left arm holds a syringe tool with a smart syringe, two syringe types, a tray holder
    /// of three slots (the first holds a 54-vial rack), the rack and vial types, and two valve drives. The tool is the
    /// one mounted.
    /// </summary>
    public static MachineObjectData Build(out MachineObjectData tool)
    {
      var instrument = new MachineObjectData("Instrument", Describe("InstrumentDescription"));

      // The syringe of the left arm is changed by hand: the syringe exchange wizard moves the arm and homes it.
      var robot = Add(instrument, "Robot", Describe("RobotDescription", Parameter("ToolHandlingLeft", ToolHandlingBehavior.Manual)));
      var arm = Add(robot, "RobotArmLeft", Describe("RobotArmDescription", Parameter("Position", "Home")));
      Add(arm, "DriveW", Describe("DriveWDescription", Parameter("Position", "Home")));
      var syringeType = Describe("SyringeTypeDescription", Parameter("SyringeVolume", 0.0, "µL"), Parameter("NeedleLength", 0.0, "mm"));
      var syringe = Add(instrument, "10 µL", syringeType, "SyringeVolume", 10e-9, "NeedleLength", 0.057);
      Add(instrument, "100 µL", syringeType, "SyringeVolume", 100e-9, "NeedleLength", 0.057);

      // The smart syringe's parameters; the tool carries them too, where they are edited.
      var smartParameters = new[]
      {
        Choice("SyringeStatus", "New", "In Use", "Expired"), Parameter("MaximumStrokesCount", 1000), Parameter("ExpiryDuration", 365),
        Parameter("UserDescription1", string.Empty), Parameter("UserDescription2", string.Empty)
      };
      var toolDescription = new MachineObjectDescriptionData("ToolLiquidD7_57Description", smartParameters.Concat(new[]
      {
        Parameter("SyringeType", (MachineObjectReference)null), Parameter("Location", "RobotArmLeft"), Parameter("Length", 0.0, "mm"),
        Choice("NeedleGuideType", "Standard", "Narrow")
      }), "ITool", "IToolFluid");
      tool = Add(arm, "Tool 1", toolDescription, "SyringeType", syringe.GetReference(), "Length", 0.057);
      Add(tool, "Smart Syringe", new MachineObjectDescriptionData("SmartSyringeDescription", smartParameters));

      var vial = Add(instrument, "2 mL Vial", VialType.Description, "Diameter", 0.0118);
      var rack = Add(instrument, "Rack 54", RackTypeRectangle.Description,
        "Columns", 9, "Rows", 6, "SlotSpan", 1, "CavityDiameter", 0.012, "LengthX", 0.127, "LengthY", 0.0857,
        "TotalColumnLengthX", 0.104, "TotalRowLengthY", 0.065, "IndexingOrientation", IndexingOrientation.RowMajor,
        "FirstSampleOffset", new Vector(0.0115, 0.0105));
      var holder = Add(instrument, "Tray1", TrayContainer.Description);
      Add(holder, "Slot1", TrayContainer.SlotDescription, "TrayType", rack.GetReference(), "VialType", vial.GetReference());
      Add(holder, "Slot2", TrayContainer.SlotDescription);
      Add(holder, "Slot3", TrayContainer.SlotDescription);

      var valveDrive = Describe("ValveDriveDescription", Parameter("NumberOfPorts", 6), Parameter("ValveDrivePosition", 1));
      Add(instrument, "Valve 1", valveDrive);
      Add(instrument, "Valve 2", valveDrive, "NumberOfPorts", 10);
      return instrument;
    }

    private static MachineObjectDescriptionData Describe(string name, params ParameterDescription[] parameters)
    {
      return new MachineObjectDescriptionData(name, parameters);
    }

    /// <summary>
    /// A parameter of T starting at the given value; with a unit symbol, its values are in SI.
    /// </summary>
    private static ParameterDescription Parameter<T>(string name, T defaultValue, string unitSymbol = null)
    {
      return new ParameterDescription(name, typeof(T)) { DefaultValue = defaultValue, Unit = unitSymbol == null ? null : UnitPool.GetUnit(unitSymbol) };
    }

    /// <summary>
    /// An enumeration parameter whose options have the values 0, 1, ... in the order given; it starts at the first.
    /// </summary>
    private static ParameterDescription Choice(string name, params string[] options)
    {
      var values = new EnumerationValues();
      for (int i = 0; i < options.Length; i++)
      {
        values.Add(options[i], i);
      }

      return new ParameterDescription(name, typeof(int)) { DefaultValue = 0, EnumValues = values };
    }

    /// <summary>
    /// Adds a child to the model and sets its parameters, given as name, value, name, value, ...
    /// </summary>
    private static MachineObjectData Add(MachineObjectData parent, string name, IMachineObjectDescriptionData description, params object[] namesAndValues)
    {
      var child = parent.AddChild(new MachineObjectData(name, description));
      for (int i = 0; i < namesAndValues.Length; i += 2)
      {
        child.SetValue((string)namesAndValues[i], namesAndValues[i + 1]);
      }

      return child;
    }
  }
}
