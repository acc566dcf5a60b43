// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls): the configuration the host hands a control,
// made from its packet and holding the view model made for it.
namespace Telbezo.Palplus.Integration.Driver.Controls
{
  public abstract class ControlConfiguration
  {
    public ControlViewModelBase ViewModel { get; internal set; }

    protected UserControlDataPacket Packet { get; private set; }

    /// <summary>
    /// Reads the packet; a configuration type reads its own part of the model and settings.
    /// </summary>
    protected internal virtual void Load(UserControlDataPacket packet)
    {
      this.Packet = packet;
    }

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
