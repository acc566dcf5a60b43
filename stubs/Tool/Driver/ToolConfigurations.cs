// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations,
// .Implementation.Controls): the configuration of the syringe exchange wizard, read from the settings "HostAddress"
// (a HostAddress), "IsOfflineSimulation" (a bool) and "Tool" (the tool's address), and the tool configuration of an
// offline simulation, whose data source is the instrument model the host handed over.
using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;

namespace Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations
{
  using Telbezo.Palplus.Integration.Driver.Implementation.Controls;

  public class SyringeExchangeConfiguration : ControlConfiguration
  {
    protected internal override void Load(UserControlDataPacket packet)
    {
      base.Load(packet);
      object value;
      this.IsOfflineSimulation = packet.Settings.TryGetValue("IsOfflineSimulation", out value) && (bool)value;
      this.HostAddress = packet.Settings.TryGetValue("HostAddress", out value) ? (HostAddress)value : null;
      this.ToolConfiguration = this.IsOfflineSimulation ? packet.CreateConfiguration<OfflineControlConfiguration>() : packet.CreateConfiguration<ToolUpdateConfiguration>();
    }

    public bool IsOfflineSimulation { get; private set; }

    public HostAddress HostAddress { get; private set; }

    public ToolUpdateConfiguration ToolConfiguration { get; private set; }
  }
}

namespace Telbezo.Palplus.Integration.Driver.Implementation.Controls
{
  using Telbezo.Palplus.Integration.Driver.Controls;

  public class OfflineControlConfiguration : ToolUpdateConfiguration
  {
    public IControlDataSource GetControlOfflineDataSource()
    {
      return new OfflineDataSource(this.Packet.Instrument);
    }
  }
}
