// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls): the configuration the host hands a control,
// holding the view model made for it.
namespace Telbezo.Palplus.Integration.Driver.Controls
{
  public abstract class ControlConfiguration
  {
    public ControlViewModelBase ViewModel { get; internal set; }

    /// <summary>
    /// The host's save call: the view model writes its state into this configuration.
    /// </summary>
    public void Save()
    {
      if (this.ViewModel != null)
      {
        this.ViewModel.SaveModelIntoControlConfiguration();
      }
    }
  }
}
