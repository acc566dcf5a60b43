using System;
using System.Collections.Generic;
using Telbezo.Palplus.Base.ParameterFramework;

namespace Telbezo.Palplus.Integration.Controls.Base.Parameter
{
  /// <summary>
  /// View model for yes/no parameters.
  /// </summary>
  class BooleanSyringeParameterViewModel : SmartSyringeParameterViewModelBase
  {
    public BooleanSyringeParameterViewModel(IParameterDescription parameterDescription)
      : base(parameterDescription)
    {
    } 

    public override void SetInitialValue(object value)
    {
      // The value must be a boxed bool; null or any other type throws InvalidCastException.
      this.ParameterValue = (bool)value;
    }

    /// <summary>
    /// Gets the enum values.
    /// </summary>
    /// <value>The enum values.</value>
    public IEnumerable<string> EnumValues { get; set; }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <returns>System.Object.</returns>
    public override object GetValue()
    {
      // An option name picked from EnumValues is looked up; the bool set by SetInitialValue, or
      // null while no value is set, is returned as it is.
      if (this.ParameterValue is string)
      {
        return this.ParameterDescription.EnumValues.GetValueByOptionName((string)this.ParameterValue);
      }

      return this.ParameterValue;
    }

    public override bool CheckInputValue()
    {
      return true;
    }
  }
}
