// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Resources): the integration's names for the texts and
// pictures of the syringe exchange wizard. They give the ones of Telbezo.Palplus.Resources.
using System.Windows.Media.Imaging;
using Texts = global::Telbezo.Palplus.Resources;
using Images = global::Telbezo.Palplus.Resources.ResourcesWpfMapper;

namespace Telbezo.Palplus.Integration.Resources
{
  public static class ControlsResources
  {
    public static string ToolConfiguration_ButtonTextMove => Texts.ControlsResources.ToolConfiguration_ButtonTextMove;
    public static string ToolConfiguration_ButtonTextNext => Texts.ControlsResources.ToolConfiguration_ButtonTextNext;
    public static string ToolConfiguration_ButtonTextOk => Texts.ControlsResources.ToolConfiguration_ButtonTextOk;
    public static string ToolConfiguration_ButtonTextPrevious => Texts.ControlsResources.ToolConfiguration_ButtonTextPrevious;
    public static string ToolConfiguration_InfoText => Texts.ControlsResources.ToolConfiguration_InfoText;
    public static string ToolConfiguration_InfoTextReadonly => Texts.ControlsResources.ToolConfiguration_InfoTextReadonly;
    public static string ToolConfiguration_MessageStateConnected => Texts.ControlsResources.ToolConfiguration_MessageStateConnected;
    public static string ToolConfiguration_MessageStateConnecting => Texts.ControlsResources.ToolConfiguration_MessageStateConnecting;
    public static string ToolConfiguration_MessageStateConnectionFailed => Texts.ControlsResources.ToolConfiguration_MessageStateConnectionFailed;
    public static string ToolConfiguration_MessageStateHomedRobot => Texts.ControlsResources.ToolConfiguration_MessageStateHomedRobot;
    public static string ToolConfiguration_MessageStateHomingAxis => Texts.ControlsResources.ToolConfiguration_MessageStateHomingAxis;
    public static string ToolConfiguration_MessageStateMovingExchangePosition => Texts.ControlsResources.ToolConfiguration_MessageStateMovingExchangePosition;
    public static string ToolConfiguration_MessageStateMovingHome => Texts.ControlsResources.ToolConfiguration_MessageStateMovingHome;
    public static string ToolConfiguration_MessageStateNotConnected => Texts.ControlsResources.ToolConfiguration_MessageStateNotConnected;
  }

  public static class TerminalResources
  {
    public static string InfoText_ChangeSyringeSimple => Texts.TerminalResources.InfoText_ChangeSyringeSimple;
    public static string InfoText_ChangeToolManually => Texts.TerminalResources.InfoText_ChangeToolManually;
    public static string InfoText_ChangeToolManuallyBasic => Texts.TerminalResources.InfoText_ChangeToolManuallyBasic;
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
