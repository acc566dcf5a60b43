// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls.Collectors): one collected event, a key and
// its data.
namespace Telbezo.Palplus.Integration.Driver.Controls.Collectors
{
  public class ControlDataCollectorRow
  {
    public ControlDataCollectorRow(object key, object data)
    {
      this.Key = key;
      this.Data = data;
    }

    public object Key { get; private set; }

    public object Data { get; private set; }
  }
}
