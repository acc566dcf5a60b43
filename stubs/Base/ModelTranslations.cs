// Stand-in for the maker's SDK (Telbezo.Palplus.Base): looks up the translated texts of the instrument model.
using System.Linq;
using System.Resources;

namespace Telbezo.Palplus.Base
{
  public static class ModelTranslations
  {
    /// <summary>
    /// The key joins the parts given with '_', e.g. "SmartSyringeDescription_SyringeStatus_HelpText"; null parts are
    /// left out. A missing key gives null.
    /// </summary>
    public static string ResolveText(ResourceManager resourceManager, params string[] keyParts)
    {
      return resourceManager.GetString(string.Join("_", keyParts.Where(part => part != null)));
    }
  }
}
