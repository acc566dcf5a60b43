/*
 * Contract for one syringe parameter view model: its description, display and read-only settings,
 * group with indexes, and edited value. It also carries IDataErrorInfo validation. SetInitialValue
 * loads a value, GetValue returns it converted and CheckInputValue validates it.
 */
using System;

using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Integration.Context;
using System.ComponentModel;
using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;

namespace Telbezo.Palplus.Integration.Controls.Base.Interface
{
  public interface ISmartSyringeParameter : IDataErrorInfo
  {
    IParameterDescription ParameterDescription { get; }
    bool IsVisible { get; set; }
    bool IsVisibleOnGeneral { get; set; }
    bool IsReadOnly { get; set; }
    bool IsReadOnlyOnGeneral { get; set; }
    string DisplayName { get; set; }
    string ToolTip { get; set; }
    SmartSyringeGroupEnumeration Group { get; set; }
    int GeneralIndex { get; set; }
    int DetailsIndex { get; set; }
    object ParameterValue { get; set; }
    bool IsTemperatureParameter { get; set; }

    object GetValue();
    void SetInitialValue(object initialValue);

    /// <summary>
    /// Raised to ask listeners to validate the parameter set.
    /// </summary>
    event EventHandler RequestParameterValidation;

    bool CheckInputValue();
   
  }
}
