// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusApi): the description's name under the name the tool
// controls read.
namespace Telbezo.Palplus.PalPlusApi
{
  public partial class MachineObjectDescriptionData
  {
    public string DescriptionName
    {
      get { return this.Name; }
    }
  }
}
