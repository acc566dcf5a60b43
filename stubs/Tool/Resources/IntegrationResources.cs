// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Resources): the texts of the syringe exchange wizard, and
// the integration's names for its pictures, which are the ones of Telbezo.Palplus.Resources.
using System.Windows.Media.Imaging;
using Images = global::Telbezo.Palplus.Resources.ResourcesWpfMapper;

namespace Telbezo.Palplus.Integration.Resources
{
  public static class ControlsResources
  {
    public static string ToolConfiguration_ButtonTextMove => "Move";
    public static string ToolConfiguration_ButtonTextNext => "Next";
    public static string ToolConfiguration_ButtonTextOk => "OK";
    public static string ToolConfiguration_ButtonTextPrevious => "Previous";
    public static string ToolConfiguration_InfoText => "Check the tool configuration and confirm it with OK.";
    public static string ToolConfiguration_InfoTextReadonly => "The tool configuration can only be viewed.";
    public static string ToolConfiguration_MessageStateConnected => "Connected.";
    public static string ToolConfiguration_MessageStateConnecting => "Connecting...";
    public static string ToolConfiguration_MessageStateConnectionFailed => "Connection failed: ";
    public static string ToolConfiguration_MessageStateHomedRobot => "Robot homed.";
    public static string ToolConfiguration_MessageStateHomingAxis => "Homing axis...";
    public static string ToolConfiguration_MessageStateMovingExchangePosition => "Moving to the exchange position...";
    public static string ToolConfiguration_MessageStateMovingHome => "Moving home...";
    public static string ToolConfiguration_MessageStateNotConnected => "Not connected.";
  }

  public static class TerminalResources
  {
    public static string InfoText_ChangeSyringeSimple => "Exchange the syringe.";
    public static string InfoText_ChangeToolManually => "Move the arm to the exchange position to change the tool by hand.";
    public static string InfoText_ChangeToolManuallyBasic => "Exchange the tool, then go on.";
  }

  /// <summary>
  /// The wizard's step pictures by name, and the image sets of the controls and the terminal.
  /// </summary>
  public static class ResourcesWpfMapper
  {
    public static BitmapSource MoveExchangePosition_Large => Images.ControlImages.GetBitmapSource("MoveExchangePosition_Large");
    public static BitmapSource ChangeToolRsi_Large => Images.ControlImages.GetBitmapSource("ChangeToolRsi_Large");
    public static BitmapSource ChangeSyringeLsi_Large => Images.ControlImages.GetBitmapSource("ChangeSyringeLsi_Large");

    public static class ControlImages
    {
      public static BitmapSource GetBitmapSource(string name)
      {
        return Images.ControlImages.GetBitmapSource(name);
      }
    }

    public static class TerminalImages
    {
      public static BitmapSource GetBitmapSource(string name)
      {
        return Images.TerminalImages.GetBitmapSource(name);
      }
    }
  }
}
