// Stand-in for the maker's SDK (Telbezo.Palplus.Base.Mathematics): the vector value type of parameters.
namespace Telbezo.Palplus.Base.Mathematics
{
  public partial class Vector
  {
  }
}
