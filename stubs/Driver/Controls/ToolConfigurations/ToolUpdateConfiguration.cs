// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations): the configuration of
// the tool update controls.
namespace Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations
{
  public class ToolUpdateConfiguration : ControlConfiguration
  {
  }
}
