// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusApi): hands out the instrument's services.
namespace Telbezo.Palplus.PalPlusApi
{
  public interface IServiceFactory
  {
  }
}
