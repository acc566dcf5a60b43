// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusObjects): a parameter of a typed model object read as its type.
using Telbezo.Palplus.Base.ParameterFramework;

namespace Telbezo.Palplus.PalPlusObjects
{
  public class TypedParameter<T>
  {
    private readonly IParameter parameter;

    public TypedParameter(IParameter parameter)
    {
      this.parameter = parameter;
    }

    public T Value
    {
      get
      {
        return (T)this.parameter.Value;
      }
    }
  }
}
