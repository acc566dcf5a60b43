/*
 * View model for a floating-point parameter whose GetValue converts the edited value to double and
 * enforces the description's bounds when it has them.
 */
using System;

using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Base.Units;

namespace Telbezo.Palplus.Integration.Controls.Base.Parameter
{
  class DoubleSyringeParameterViewModel : SmartSyringeParameterViewModelBase
  {
    public DoubleSyringeParameterViewModel(IParameterDescription parameterDescription)
      : base(parameterDescription)
    {
    }

    public override void SetInitialValue(object value)
    {
      // Unboxing cast: the initial value must be a boxed double, so an int or null throws here.
      this.ParameterValue = (double)value;
    }

    public override object GetValue()
    {
      double parsedValue;

      try
      {
        parsedValue = Convert.ToDouble(ParameterValue);

        if (this.ParameterDescription.HasBounds)
        {
          double min = (double)this.ParameterDescription.MinValue;
          double max = (double)this.ParameterDescription.MaxValue;

          // Bounds are inclusive: with min 0 and max 10, both 0 and 10 pass and 10.5 is rejected.
          if (!(min <= parsedValue && parsedValue <= max))
          {
            throw new ArgumentOutOfRangeException("Value " + parsedValue + " of parameter " + ParameterDescription.Name + " is out of range.");
          }
        }

      }
      catch (Exception ex)
      {

        // Conversion failures and out-of-range values both reach the caller as
        // InvalidCastException, with the original as inner exception.
        throw new InvalidCastException("Value of parameter " + ParameterDescription.Name + " is not an integer.", ex);
      }

      return parsedValue;
    }


    public override bool CheckInputValue()
    {
      return true;
    }


  }
}
