namespace Telbezo.Palplus.Integration.Controls.Base.Parameter
{
  using Telbezo.Palplus.Base.ParameterFramework;
  using Telbezo.Palplus.Base.Units;

  using System;

  /// <summary>
  /// Class QuantityParameterViewModel.
  /// </summary>
  class QuantitySyringeParameterViewModel : SmartSyringeParameterViewModelBase
  {
    /// <summary>
    /// The unit
    /// </summary>
    private Unit unit;
    /// <summary>
    /// Backing store is a double, so the setter accepts only boxed doubles.
    /// </summary>
    private double paramValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:Telbezo.Palplus.Integration.Controls.Base.Parameter.QuantitySyringeParameterViewModel" /> class.
    /// </summary>
    /// <param name="parameterDescription">The parameter description.</param>
    /// <exception cref="System.ArgumentNullException">parameterDescription</exception>
    public QuantitySyringeParameterViewModel(IParameterDescription parameterDescription)
      : base(parameterDescription)
    {
      // The unit is fixed at construction.
      this.Unit = parameterDescription.Unit;
    }

    /// <summary>
    /// The symbol is read from the description on every call.
    /// </summary>
    public override string DisplayUnit
    {
      get
      {
        return this.ParameterDescription.Unit.UnitSymbol;
      }
    }

    /// <summary>
    /// Sets the initial value.
    /// </summary>
    /// <param name="value">The value.</param>
    public override void SetInitialValue(object value)
    {
      // The value must be a Quantity. It is rounded to 2 decimals with round-half-to-even: 1.23456
      // becomes 1.23 and 0.125 becomes 0.12.
      double dValue = Math.Round(((Quantity)value).ValueUnit, 2);
      ParameterValue = dValue;
    }

    /// <summary>
    /// Gets the value with unit.
    /// </summary>
    /// <value>The value with unit.</value>
    public string ValueUnit
    {
      get
      {
        // Joins the number and symbol with one space. The number is formatted in the current
        // culture, so 1.5 may show as "1,5".
        return string.Format("{0} {1}", this.ParameterValue, this.DisplayUnit);
      }
    }

    /// <summary>
    /// Gets or sets the unit.
    /// </summary>
    /// <value>The unit.</value>
    public Unit Unit
    {
      get
      {
        return this.unit;
      }
      private set
      {
        this.unit = value;
      }
    }

    /// <summary>
    /// Gets or sets the parameter value.
    /// </summary>
    /// <value>The parameter value.</value>
    public override object ParameterValue
    {
      get
      {
        return paramValue;
      }
      set
      {
        // Only a boxed double is accepted; null or text throws InvalidCastException.
        paramValue = (double)value;
        this.OnPropertyChanged("ParameterValue");
      }
    }


    public override bool CheckInputValue()
    {
      return true;
    }
  }
}
