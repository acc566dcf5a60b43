namespace Telbezo.Palplus.Integration.Controls.Base.Parameter
{
  using System;
  using System.Text.RegularExpressions;

  using Telbezo.Palplus.Base.ParameterFramework;
  using Telbezo.Palplus.Integration.Controls.Base.Interface;

  /// <summary>
  /// Class IntegerParameterViewModel.
  /// </summary>
  class IntegerSyringeParameterViewModel : SmartSyringeParameterViewModelBase
  {
    /// <summary>
    /// The parameter value
    /// </summary>
    private object paramValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="IntegerSyringeParameterViewModel"/> class.
    /// </summary>
    /// <param name="parameterDescription">The parameter description.</param>
    public IntegerSyringeParameterViewModel(IParameterDescription parameterDescription)
      : base(parameterDescription)
    {
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <returns>System.Object.</returns>
    public override object GetValue()
    {
      // Convert.ToInt32 turns "12" into 12 and null into 0, and rounds 12.5 to 12 and 13.5 to 14.
      // Bounds are then checked inclusively. Any failure leaves as InvalidCastException.
      int parsedValue;

      try
      {
        parsedValue = Convert.ToInt32(ParameterValue);

        if (ParameterDescription.HasBounds)
        {
          // MinValue and MaxValue must be boxed ints for these casts.
          int min = (int)this.ParameterDescription.MinValue;
          int max = (int)this.ParameterDescription.MaxValue;

          if (!(min <= parsedValue && parsedValue <= max))
          {
            throw new ArgumentOutOfRangeException("Value " + parsedValue + " of parameter " + ParameterDescription.Name + " is out of range.");
          }
        }

      }
      catch (Exception ex)
      {
        throw new InvalidCastException("Value of parameter " + ParameterDescription.Name + " is not an integer.", ex);
      }

      return parsedValue;
    }

    /// <summary>
    /// Sets the initial value.
    /// </summary>
    /// <param name="value">The value.</param>
    public override void SetInitialValue(object value)
    {
      // Stored unchanged, so it may be a number from the device or text from the editor.
      this.ParameterValue = value;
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
        // Raises the change notification so bindings re-read and revalidate the value.
        paramValue = value;
        this.OnPropertyChanged("ParameterValue");
      }
    }

    /// <summary>
    /// Only unsigned digit strings pass: "42" does, while "-3", "4.0", " 7" and "" do not, and null
    /// fails. \d also accepts Unicode digits. Bounds are not checked here.
    /// </summary>
    public override bool CheckInputValue()
    {
      if (ParameterValue == null)
      {
        return false;
      }

      string regEx = @"^\d+$";
      if (Regex.IsMatch(ParameterValue.ToString(), regEx))
      {
        return true;
      }

      return false;
    }
  }
}
