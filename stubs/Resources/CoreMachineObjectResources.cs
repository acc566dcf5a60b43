// Stand-in for the maker's SDK (Telbezo.Palplus.Resources): the display texts of the instrument model's objects,
// read from CoreMachineObjectResources.resx.
using System.Resources;

namespace Telbezo.Palplus.Resources
{
  public static class CoreMachineObjectResources
  {
    private static readonly ResourceManager resourceManager =
      new ResourceManager("Telbezo.Palplus.Resources.CoreMachineObjectResources", typeof(CoreMachineObjectResources).Assembly);

    public static ResourceManager ResourceManager
    {
      get { return resourceManager; }
    }
  }
}
