// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls): a control the host configures and feeds
// with collected data while the instrument runs.
using Telbezo.Palplus.Integration.Driver.Controls.Collectors;

namespace Telbezo.Palplus.Integration.Driver.Controls
{
  public interface IDataCollectorControl
  {
    void SetConfiguration(UserControlDataPacket configurationPackage);

    void Update(ControlCollectorDataPackage collectorDataPackage);
  }
}
