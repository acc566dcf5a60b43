// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls): what the host hands a control: the
// instrument model and the control's settings, from which the control makes its configuration.
using System.Collections.Generic;
using Telbezo.Palplus.PalPlusApi;

namespace Telbezo.Palplus.Integration.Driver.Controls
{
  public class UserControlDataPacket
  {
    public UserControlDataPacket(MachineObjectData instrument, IDictionary<string, object> settings = null)
    {
      this.Instrument = instrument;
      this.Settings = settings ?? new Dictionary<string, object>();
    }

    /// <summary>
    /// The root object of the instrument model.
    /// </summary>
    public MachineObjectData Instrument { get; private set; }

    public IDictionary<string, object> Settings { get; private set; }

    public T CreateConfiguration<T>() where T : ControlConfiguration, new()
    {
      var configuration = new T();
      configuration.Load(this);
      return configuration;
    }
  }
}
