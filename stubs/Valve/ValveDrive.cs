// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusObjects.Drivers.Valvedrive): a valve drive of the instrument
// model, the typed view of an object of the description "ValveDriveDescription". Its parameters: NumberOfPorts, the
// position it stands on (ValveDrivePosition) and, where the description declares it, ShowLocation.
using Telbezo.Palplus.PalPlusApi;

namespace Telbezo.Palplus.PalPlusObjects.Drivers.Valvedrive
{
  public class ValveDrive : MachineObjectData
  {
    public ValveDrive(MachineObjectData source)
      : base(source)
    {
    }

    public int NumberOfPorts
    {
      get { return this.GetValue<int>("NumberOfPorts"); }
    }
  }
}
