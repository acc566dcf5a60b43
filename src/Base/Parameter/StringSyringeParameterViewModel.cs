/*
 * View model for a plain text parameter. The factory also uses it for machine object references
 * and for value types it maps no other way.
 */
using System;

using Telbezo.Palplus.Base.ParameterFramework;

namespace Telbezo.Palplus.Integration.Controls.Base.Parameter
{
  class StringSyringeParameterViewModel : SmartSyringeParameterViewModelBase
  {
    public StringSyringeParameterViewModel(IParameterDescription parameterDescription)
      : base(parameterDescription)
    {
    }

    public override void SetInitialValue(object value)
    {
      // The cast throws for a non-string value; null is accepted.
      this.ParameterValue = (string)value;
    }

    public override object GetValue()
    {
      try
      {
        return (string)ParameterValue;
      }
      catch (Exception)
      {
        // Any failed cast reaches the caller as InvalidCastException, without the original
        // exception.
        throw new InvalidCastException("Value of parameter " + ParameterDescription.Name + " is not an integer.");
      }
    }

    public override bool CheckInputValue()
    {
      return true;
    }

  }
}
