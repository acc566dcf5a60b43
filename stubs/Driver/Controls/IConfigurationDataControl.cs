// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls): a control the host configures.
namespace Telbezo.Palplus.Integration.Driver.Controls
{
  public interface IConfigurationDataControl
  {
    void SetConfiguration(UserControlDataPacket configurationPackage);
  }
}
