/*
 * Shared base for the syringe parameter view models. It stores the description, display settings
 * and the edited value, and raises a change notification whenever the value is set. Subclasses
 * supply SetInitialValue and CheckInputValue and may override ParameterValue, GetValue and
 * DisplayUnit. The IDataErrorInfo indexer runs CheckInputValue when a binding validates
 * ParameterValue. It also raises RequestParameterValidation asynchronously.
 */
namespace Telbezo.Palplus.Integration.Controls.Base.Parameter
{
  using System;

  using Telbezo.Palplus.Base.ParameterFramework;
  using Telbezo.Palplus.Integration.Controls.Base.Interface;
  using Telbezo.Palplus.Integration.Driver.Controls;

  /// <summary>
  /// Class SyringeParameterViewModelBase.
  /// </summary>
  public abstract class SmartSyringeParameterViewModelBase : ViewModelBase, ISmartSyringeParameter
  {
    private string displayName;
    private object paramValue;
    
    /// <summary>
    /// Sets the initial value.
    /// </summary>
    /// <param name="value">The value.</param>
    public abstract void SetInitialValue(object value);
    public abstract bool CheckInputValue();

    /// <summary>
    /// Initializes a new instance of the <see cref="SmartSyringeParameterViewModelBase"/> class.
    /// </summary>
    /// <param name="parameterDescription">The parameter description.</param>
    /// <exception cref="System.ArgumentNullException">parameterDescription</exception>
    protected SmartSyringeParameterViewModelBase(IParameterDescription parameterDescription)
    {
      // A null description is rejected at once, because the derived classes read it without
      // checks.
      if (parameterDescription == null)
      {
        throw new ArgumentNullException("parameterDescription");
      }

      this.ParameterDescription = parameterDescription;
      // Starts in no group and not marked as temperature; the factory assigns group, index and the
      // temperature flag afterwards.
      this.Group = SmartSyringeGroupEnumeration.None;
      this.IsTemperatureParameter = false;

      // IsReadOnly follows the description, while IsReadOnlyOnGeneral starts true.
      this.IsReadOnly = parameterDescription.IsReadOnly;
      this.IsReadOnlyOnGeneral = true;
    }

    public IParameterDescription ParameterDescription { get; private set; }
    public bool IsVisible { get; set; }
    public bool IsVisibleOnGeneral { get; set; }

    public bool IsReadOnly { get; set; }
    public bool IsReadOnlyOnGeneral { get; set; }
    /// <summary>
    /// Computed on each read from IsReadOnlyOnGeneral; no change notification is raised for it.
    /// </summary>
    public bool IsNotReadOnlyOnGeneral
    {
      get
      {
        return !IsReadOnlyOnGeneral;
      }
    }
    
    public string DisplayName
    {
      get
      {
        return displayName;
      }
      set
      {
        displayName = value;
      }
    }
    public string ToolTip { get; set; }

    public SmartSyringeGroupEnumeration Group { get; set; }
    public int GeneralIndex { get; set; }
    public int DetailsIndex { get; set; }

    /// <summary>
    /// Gets or sets the parameter value.
    /// </summary>
    /// <value>The parameter value.</value>
    public virtual object ParameterValue
    {
      get
      {
        return paramValue;
      }
      set
      {
        paramValue = value;
        // Notifies bindings, which also makes WPF query the IDataErrorInfo indexer for the new
        // value.
        this.OnPropertyChanged("ParameterValue");
      }
    }

    public bool IsTemperatureParameter { get; set; }

    /// <summary>
    /// Gets the display unit.
    /// </summary>
    /// <value>The display unit.</value>
    public virtual string DisplayUnit
    {
      get
      {
        // Base parameters have no unit; the quantity view model overrides this with the unit
        // symbol.
        return string.Empty;
      }
    }

    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <returns>System.Object.</returns>
    public virtual object GetValue()
    {
      return this.ParameterValue;
    }

    public event EventHandler RequestParameterValidation;

    #region IDataErrorInfo Members

    /// <summary>
    /// Last validation message: null before any check, empty after a passing check, otherwise the
    /// range message.
    /// </summary>
    public string Error { get; private set; }
   
    public string this[string columnName]
    {
      get
      {
        // Only ParameterValue is validated; for any other column the last stored Error is returned
        // unchanged.
        if (columnName == "ParameterValue")
        {
          if (this.CheckInputValue())
          {
            this.Error = string.Empty;
          }
          else
          {
            this.Error = "Value Out of Range";
          }
        }

        if (RequestParameterValidation != null)
        {
          // Raised on every indexer call, for any column, and run asynchronously without waiting,
          // so the indexer returns at once.
          RequestParameterValidation.BeginInvoke(this, EventArgs.Empty, null, null);
        }

        return this.Error;
      }
    }
    #endregion
  }
}
