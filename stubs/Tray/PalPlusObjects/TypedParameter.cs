// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusObjects): a parameter of a typed model object read as its type.
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Base.Units;

namespace Telbezo.Palplus.PalPlusObjects
{
  public class TypedParameter<T>
  {
    private readonly IParameter parameter;

    public TypedParameter(IParameter parameter)
    {
      this.parameter = parameter;
    }

    /// <summary>
    /// A value held as a Quantity is read in SI.
    /// </summary>
    public T Value
    {
      get
      {
        var quantity = this.parameter.Value as Quantity;
        return quantity != null ? (T)(object)quantity.ValueSI : (T)this.parameter.Value;
      }
    }
  }
}
