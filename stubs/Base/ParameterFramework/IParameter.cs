// Stand-in for the maker's SDK (Telbezo.Palplus.Base.ParameterFramework): a parameter value of the instrument model.
using Telbezo.Palplus.Base.Units;

namespace Telbezo.Palplus.Base.ParameterFramework
{
  public interface IParameter
  {
    string Name { get; }
    IParameterDescription ParameterDescription { get; }
    object Value { get; }
    Quantity QuantityValue { get; }
  }
}
