// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusObjects.Specialized.PalSystem): the robot of the instrument model
// and its arms. The arms are the robot's children named RobotArmLeft and RobotArmRight; an arm's mounted tool is its
// child whose description has the capability ITool.
using System;
using System.Collections.Generic;
using System.Linq;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.PalPlusApi;

namespace Telbezo.Palplus.PalPlusObjects.Specialized.PalSystem
{
  /// <summary>
  /// How a tool on an arm is changed: by the robot itself, by hand, or by hand on an adapter.
  /// </summary>
  public enum ToolHandlingBehavior
  {
    Automatic,
    Manual,
    Adapter
  }

  public enum ArmOrientation
  {
    Left,
    Right
  }

  /// <summary>
  /// The typed view of the robot ("RobotDescription"). Its arms and their mounted tools are read when the view is made:
  /// a robot made before a tool exchange still names the tool that was mounted then.
  /// </summary>
  public class Robot : MachineObjectData
  {
    private readonly RobotArm leftArm;

    public Robot(MachineObjectData source)
      : base(source)
    {
      this.leftArm = RobotArm.Find(this, ArmOrientation.Left);
      this.RightArm = RobotArm.Find(this, ArmOrientation.Right);
    }

    public RobotArm RightArm { get; private set; }

    public ToolHandlingBehavior ToolHandlingLeft
    {
      get { return this.GetValue<ToolHandlingBehavior>("ToolHandlingLeft"); }
    }

    public ToolHandlingBehavior ToolHandlingRight
    {
      get { return this.GetValue<ToolHandlingBehavior>("ToolHandlingRight"); }
    }

    public IEnumerable<RobotArm> GetValidArms()
    {
      return new[] { this.leftArm, this.RightArm }.Where(a => a != null);
    }

    /// <summary>
    /// The arm with this object id, or the arm the tool with this id was mounted on; null when there is none.
    /// </summary>
    public RobotArm GetArmFromControllerOrMountedTool(Guid objectId)
    {
      return this.GetValidArms().FirstOrDefault(a => a.Arm.ObjectId == objectId || (a.ToolReference != null && a.ToolReference.ObjectId == objectId));
    }
  }

  public class RobotArm
  {
    private RobotArm(IMachineObjectData arm, ArmOrientation orientation)
    {
      this.Arm = arm;
      this.Orientation = orientation;
      var tool = arm.Children.FirstOrDefault(c => c.MachineObjectDescription.HasCapability("ITool"));
      this.ToolReference = tool == null ? null : tool.GetReference();
    }

    public IMachineObjectData Arm { get; private set; }

    public ArmOrientation Orientation { get; private set; }

    /// <summary>
    /// The mounted tool, or null when the arm holds none.
    /// </summary>
    public MachineObjectReference ToolReference { get; private set; }

    internal static RobotArm Find(Robot robot, ArmOrientation orientation)
    {
      var arm = robot.Children.FirstOrDefault(c => c.Name == "RobotArm" + orientation);
      return arm == null ? null : new RobotArm(arm, orientation);
    }
  }
}
