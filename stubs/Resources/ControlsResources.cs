// Stand-in for the maker's SDK (Telbezo.Palplus.Resources): the controls' texts.
namespace Telbezo.Palplus.Resources
{
  public static class ControlsResources
  {
    public static string ToolConfiguration_AdapterTypeGroupHeader => "Adapter Type";
    public static string ToolConfiguration_Error_NoTool => "No tool is mounted.";
    public static string ToolConfiguration_Error_NoTool_Header => "No Tool";
    public static string ToolConfiguration_NeedleGroupHeader => "Needle Type";
    public static string ToolConfiguration_SyringeGroupHeader => "Syringe Type";
    public static string Tray_SelectionMode_ByColumn => "By Column";
    public static string Tray_SelectionMode_ByRow => "By Row";
    public static string Tray_SelectionMode_InSequence => "In Sequence";
    public static string Tray_SelectionMode_ShortestX => "Shortest Path X";
    public static string Tray_SelectionMode_ShortestY => "Shortest Path Y";
    public static string ValveDrives_Error_NotOnInstrument => "Not on the instrument: ";
    public static string ValveDrives_Legend_Capillary => "Capillary";
    public static string ValveDrives_Legend_Column => "Column";
    public static string ValveDrives_Legend_ColumnDetector => "Column + Detector";
    public static string ValveDrives_Legend_Detector => "Detector";
    public static string ValveDrives_Legend_Injector => "Injector";
    public static string ValveDrives_Legend_Loop => "Loop";
    public static string ValveDrives_Legend_PossibleIssue => "Possible Issue";
    public static string ValveDrives_Legend_Pump => "Pump";
    public static string ValveDrives_Legend_Trap => "Trap";
    public static string ValveDrives_Legend_Waste => "Waste";
  }
}
