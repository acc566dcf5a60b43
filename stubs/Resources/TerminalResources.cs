// Stand-in for the maker's SDK (Telbezo.Palplus.Resources): the terminal's texts.
namespace Telbezo.Palplus.Resources
{
  public static class TerminalResources
  {
    public static string InfoText_ChangeSyringeSimple => "Exchange the syringe.";
    public static string InfoText_ChangeToolManually => "Move the arm to the exchange position to change the tool by hand.";
    public static string InfoText_ChangeToolManuallyBasic => "Exchange the tool, then go on.";
  }
}
