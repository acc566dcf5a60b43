// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls.ValveDriveConfigurations): the configuration
// of the valve drives control: the instrument's valve drives and the tubing configurations saved for the instrument,
// which the host hands in the packet's setting "TubingConfigurations", one XML text each.
using System.Collections.Generic;
using System.Linq;
using Telbezo.Palplus.PalPlusObjects.Drivers.Valvedrive;

namespace Telbezo.Palplus.Integration.Driver.Controls.ValveDriveConfigurations
{
  public class ValveDrivesConfiguration : ControlConfiguration
  {
    public IList<ValveDrive> ValveDrives { get; private set; }

    public IList<string> TubingConfigurations { get; private set; }

    protected internal override void Load(UserControlDataPacket packet)
    {
      base.Load(packet);
      this.ValveDrives = packet.Instrument.ModelObjects<ValveDrive>().ToList();
      object saved;
      this.TubingConfigurations = packet.Settings.TryGetValue("TubingConfigurations", out saved) ? ((IEnumerable<string>)saved).ToList() : new List<string>();
    }
  }
}
