// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls): a view model loaded from and saved into
// its control configuration.
namespace Telbezo.Palplus.Integration.Driver.Controls
{
  public abstract class ControlViewModelBase : ViewModelBase
  {
    protected internal abstract void LoadModelFromControlConfiguration();

    /// <summary>
    /// A view model that only shows its configuration has nothing to save.
    /// </summary>
    protected internal virtual void SaveModelIntoControlConfiguration()
    {
    }
  }

  public abstract class ControlViewModelBase<T> : ControlViewModelBase where T : ControlConfiguration
  {
    private T controlConfiguration;

    /// <summary>
    /// Setting a configuration makes this its view model and loads the model from it.
    /// </summary>
    public T ControlConfiguration
    {
      get
      {
        return this.controlConfiguration;
      }
      set
      {
        this.controlConfiguration = value;
        if (value != null)
        {
          value.ViewModel = this;
          this.LoadModelFromControlConfiguration();
        }
      }
    }
  }
}
