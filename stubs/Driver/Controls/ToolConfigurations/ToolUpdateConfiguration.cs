// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations): the configuration of
// the tool update controls. It reads the tool named by the setting "Tool" (its address) from the instrument model: the
// tool, its smart object (the child described as SmartSyringeDescription or SmartSpmeDescription), the robot, and the
// syringe, needle, generic tool and adapter types the model holds. The view model's save writes the user's choice into
// it for the host.
using System.Collections.Generic;
using System.Linq;
using Telbezo.Palplus.Base.Exceptions;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects.Specialized.PalSystem;

namespace Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations
{
  public class ToolUpdateConfiguration : ControlConfiguration
  {
    public const string ERROR_NOTOOL = "No tool is mounted on the robot arm.";

    private MachineObjectData instrument;

    protected internal override void Load(UserControlDataPacket packet)
    {
      base.Load(packet);
      object tool;
      packet.Settings.TryGetValue("Tool", out tool);
      this.instrument = packet.Instrument;
      this.Robot = this.instrument.ModelObjects<Robot>().FirstOrDefault();
      this.ReadTool(this.instrument.SelfAndDescendants().FirstOrDefault(o => o.GetReference().Address == (string)tool));
    }

    /// <summary>
    /// The tool's address.
    /// </summary>
    public string Tool { get; private set; }

    public IMachineObjectData ToolData { get; private set; }

    public IMachineObjectData SmartObjectMachineObjectData { get; private set; }

    public Robot Robot { get; private set; }

    public bool IsToolInHead { get; set; }

    public bool IsGenericTool { get; set; }

    public bool HasTemperatureControl { get; private set; }

    public bool IsSmartSyringe { get; set; }

    public bool IsSmartSpme { get; set; }

    public bool HasSmartSyringe { get; set; }

    public string UserDescription1 { get; set; }

    public string UserDescription2 { get; set; }

    public int ExpiryDuration { get; set; }

    public int MaximumStrokesCount { get; set; }

    public int Status { get; set; }

    public int SelectedNeedleGuidType { get; set; }

    /// <summary>
    /// The addresses of the chosen adapter type, syringe and needle.
    /// </summary>
    public string SelectedAdapterType { get; set; }

    public string NewSyringe { get; set; }

    public string NewNeedle { get; set; }

    public IEnumerable<IMachineObjectData> GetSyringes()
    {
      return this.ObjectsDescribedAs("SyringeTypeDescription");
    }

    public IEnumerable<IMachineObjectData> GetNeedles()
    {
      return this.ObjectsDescribedAs("NeedleTypeDescription");
    }

    public IEnumerable<IMachineObjectData> GetGenericToolTypes()
    {
      return this.ObjectsDescribedAs("GenericToolTypeDescription");
    }

    public IEnumerable<IMachineObjectData> GetAdapterTypes()
    {
      return this.ObjectsDescribedAs("AdapterTypeDescription");
    }

    /// <summary>
    /// Reads again, through the data service of a connection, the robot and the tool now mounted on the arm. Throws
    /// PalInvalidOperationException with ERROR_NOTOOL when the arm holds no tool.
    /// </summary>
    public Robot ReloadWithGivenDatasource(RobotArm arm, IMachineDataService dataService)
    {
      var liveArm = dataService.GetMachineObject(arm.Arm.ObjectId);
      var robot = liveArm.Parent.ToModelObject<Robot>();
      var mounted = robot.GetArmFromControllerOrMountedTool(liveArm.ObjectId).ToolReference;
      if (mounted == null)
      {
        throw new PalInvalidOperationException(ERROR_NOTOOL);
      }

      IMachineObjectData root = liveArm;
      while (root.Parent != null)
      {
        root = root.Parent;
      }

      this.instrument = (MachineObjectData)root;
      this.Robot = robot;
      this.ReadTool(dataService.GetMachineObject(mounted.ObjectId));
      return robot;
    }

    private void ReadTool(IMachineObjectData tool)
    {
      this.ToolData = tool;
      this.Tool = tool == null ? null : tool.GetReference().Address;
      this.SmartObjectMachineObjectData = tool == null ? null : tool.Children.FirstOrDefault(c => c.DescriptionName == "SmartSyringeDescription" || c.DescriptionName == "SmartSpmeDescription");
      this.IsToolInHead = tool != null && this.Robot.GetArmFromControllerOrMountedTool(tool.ObjectId) != null;
      this.IsGenericTool = tool != null && tool.MachineObjectDescription.HasParameter("GenericToolType");
      this.HasTemperatureControl = tool != null && tool.Children.Any(c => c.DescriptionName == "SyringeHeaterDescription");
    }

    private IEnumerable<IMachineObjectData> ObjectsDescribedAs(string descriptionName)
    {
      return this.instrument.SelfAndDescendants().Where(o => o.DescriptionName == descriptionName);
    }
  }
}
