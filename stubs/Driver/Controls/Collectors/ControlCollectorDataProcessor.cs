// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls.Collectors): hands each row of a package, in
// order, to the control's own processing.
namespace Telbezo.Palplus.Integration.Driver.Controls.Collectors
{
  public abstract class ControlCollectorDataProcessor
  {
    public void Process(ControlCollectorDataPackage package)
    {
      foreach (var row in package.Rows)
      {
        this.Process(row);
      }
    }

    protected abstract void Process(ControlDataCollectorRow row);
  }
}
