// Stand-in for the maker's SDK (Telbezo.Palplus.Base.ParameterFramework): a parameter of the instrument model. A
// parameter with a unit holds its value as a Quantity or as a number in SI.
using System;
using Telbezo.Palplus.Base.Units;

namespace Telbezo.Palplus.Base.ParameterFramework
{
  public class Parameter : IParameter
  {
    public Parameter(IParameterDescription parameterDescription, object value)
    {
      this.ParameterDescription = parameterDescription;
      this.Value = value;
    }

    public string Name
    {
      get { return this.ParameterDescription.Name; }
    }

    public IParameterDescription ParameterDescription { get; private set; }

    public object Value { get; set; }

    /// <summary>
    /// Throws InvalidOperationException when the parameter has no unit.
    /// </summary>
    public Quantity QuantityValue
    {
      get
      {
        var quantity = this.Value as Quantity;
        if (quantity != null)
        {
          return quantity;
        }

        if (!this.ParameterDescription.HasUnit)
        {
          throw new InvalidOperationException("Parameter " + this.Name + " has no unit.");
        }

        var unit = this.ParameterDescription.Unit;
        return new Quantity(unit.ConvertFromSI(Convert.ToDouble(this.Value)), unit);
      }
    }
  }
}
