/*
 * View model for an enumeration parameter whose value is the selected option name, mapped to and
 * from underlying values through the description's EnumValues. The constructor preselects the
 * default option or the first name. SetInitialValue replaces that selection by looking up a given
 * underlying value, and GetValue turns the name back into a value. EnumValues lists the names
 * offered for selection, sorted alphabetically. For the two status parameters it narrows the
 * choice to the current status and the higher ones.
 */
namespace Telbezo.Palplus.Integration.Controls.Base.Parameter
{
  using System;
  using System.Linq;
  using System.Collections.Generic;

  using Telbezo.Palplus.Base.ParameterFramework;

  /// <summary>
  /// Class EnumerationParameterViewModel.
  /// </summary>
  internal class EnumerationSyringeParameterViewModel : SmartSyringeParameterViewModelBase
  {
    /// <summary>
    /// The parameter description
    /// </summary>
    private readonly IParameterDescription parameterDescription;

    /// <summary>
    /// Initializes a new instance of the <see cref="EnumerationSyringeParameterViewModel"/> class.
    /// </summary>
    /// <param name="parameterDescription">The parameterDescription.</param>
    /// <exception cref="System.ArgumentNullException">parameterDescription</exception>
    public EnumerationSyringeParameterViewModel(IParameterDescription parameterDescription)
      : base(parameterDescription)
    {
        this.parameterDescription = parameterDescription;
        // The default value is turned into an index and then an option name, so the selection
        // holds a name rather than the raw value.
        if (parameterDescription.HasDefault)
        {
          // set the start value...
          this.ParameterValue = parameterDescription.EnumValues.GetEnumOptionName(parameterDescription.EnumValues.IndexOf(parameterDescription.DefaultValue));
        }
        else
        {
          // use first optien as default if none is provided
          this.ParameterValue = parameterDescription.EnumValues.EnumNames.ToList().FirstOrDefault();
        }
    }

    /// <summary>
    /// Sets the initial value.
    /// </summary>
    /// <param name="value">The value.</param>
    public override void SetInitialValue(object value)
    {
      if (value != null)
      {
        int index;
        try
        {
          // An ArgumentException from the lookup leaves the current selection, such as the
          // constructor's default, unchanged.
          index = this.ParameterDescription.EnumValues.IndexOf(value);
        }
        catch (ArgumentException)
        {
          return;
        }

        this.ParameterValue = this.ParameterDescription.EnumValues.GetEnumOptionName(index);
      }
      else
      {
        // A null input clears the selection, and GetValue then returns null.
        this.ParameterValue = null;
      }
    }

    public override bool CheckInputValue()
    {
      return true;
    }


    /// <summary>
    /// Gets the enum values.
    /// </summary>
    /// <value>The enum values.</value>
    public IEnumerable<string> EnumValues
    {
      get
      {
        // Status parameters narrow the options by the current status value: 0 offers 0, 1 and 2; 1
        // offers 1 and 2; 2 offers only 2.
        if (this.parameterDescription.Name.Equals("SyringeStatus") || this.parameterDescription.Name.Equals("SpmeStatus"))
        {

          // The selected name is mapped back to its value. The cast assumes a boxed int and a
          // non-null name.
          int syringeStatus = (int)this.ParameterDescription.EnumValues.GetValueByOptionName((string)this.ParameterValue);

          if (syringeStatus == 0)
          {
            // Example: with values 0, 1 and 2 and current status 0, all three names are kept.
            List<object> availableStatus = this.parameterDescription.EnumValues.EnumValues.Where(x => x.Equals(0) || x.Equals(1) || x.Equals(2)).ToList();
            if (availableStatus.Any())
            {
              IEnumerable<string> nameList = availableStatus.Select(x => this.parameterDescription.EnumValues.GetEnumOptionName((int)x));
              // The kept names come in EnumNames order, not sorted, and the filter runs lazily
              // when the result is enumerated.
              return this.parameterDescription.EnumValues.EnumNames.Where(x => nameList.Contains(x));
            }
          }

          if (syringeStatus == 1)
          {
            List<object> availableStatus = this.parameterDescription.EnumValues.EnumValues.Where(x => x.Equals(1) || x.Equals(2)).ToList();
            if (availableStatus.Any())
            {
              IEnumerable<string> nameList = availableStatus.Select(x => this.parameterDescription.EnumValues.GetEnumOptionName((int)x));
              return this.parameterDescription.EnumValues.EnumNames.Where(x => nameList.Contains(x));
            }
          }

          if (syringeStatus == 2)
          {
            List<object> availableStatus = this.parameterDescription.EnumValues.EnumValues.Where(x => x.Equals(2)).ToList();
            if (availableStatus.Any())
            {
              IEnumerable<string> nameList = availableStatus.Select(x => this.parameterDescription.EnumValues.GetEnumOptionName((int)x));
              return this.parameterDescription.EnumValues.EnumNames.Where(x => nameList.Contains(x));
            }
          }

          // Any other status value, or a status with no matching options, falls back to all names
          // sorted.
          return this.parameterDescription.EnumValues.EnumNames.OrderBy(p => p);
        }

        return this.parameterDescription.EnumValues.EnumNames.OrderBy(p => p);
      }
    }


    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <returns>System.Object.</returns>
    public override object GetValue()
    {
      if (this.ParameterValue == null)
      {
        return null;
      }

      // The string cast assumes the selection holds an option name.
      return this.ParameterDescription.EnumValues.GetValueByOptionName((string)this.ParameterValue);
    }

    public int ParameterIndex { get; set; }

    /// <summary>
    /// Gets the name of the value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>System.String.</returns>
    public object GetValueName(int value)
    {
      // The value's position among the underlying values is used as the option index; a value not
      // found gives -1.
      int index = this.ParameterDescription.EnumValues.EnumValues.ToList().IndexOf(value);
      return this.ParameterDescription.EnumValues.GetEnumOptionName(index);
    }

    public bool IsStatus
    {
      get
      {
        // True only for the two status parameters, the same names that switch EnumValues to its
        // narrowed list.
        if (this.parameterDescription.Name.Equals("SyringeStatus") || this.parameterDescription.Name.Equals("SpmeStatus"))
        {
          return true;
        }
       
        return false;
      }
    }
  }
}
