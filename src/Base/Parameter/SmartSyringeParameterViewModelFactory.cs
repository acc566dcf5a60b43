/*
 * Builds the syringe parameter view model that matches a parameter's description and loads the
 * parameter's current value into it. Machine object references become string view models holding
 * the object name. Otherwise the description selects an enumeration, double, quantity, integer,
 * boolean or string view model, checked in that order. Each result then gets a translated display
 * name and tooltip from the core machine object resources, a visibility computed from the
 * description, and a group with its sort index.
 */
using System;

using Telbezo.Palplus.Base.ParameterFramework;
using NLog;
using Telbezo.Palplus.Base;
using System.Resources;
using Telbezo.Palplus.Base.Mathematics;
using Telbezo.Palplus.Base.Units;

namespace Telbezo.Palplus.Integration.Controls.Base.Parameter
{
  using Base.Interface;

  class SmartSyringeParameterViewModelFactory
  {
    private Logger logger = LogManager.GetCurrentClassLogger();

    public SmartSyringeParameterViewModelFactory()
    {
    }

    public ISmartSyringeParameter Create(string description, IParameter parameter, IParameterDescription parameterDescription, SmartSyringeGroupEnumeration group)
    {
      if (parameter == null)
      {
        throw new ArgumentNullException("parameter");
      }

      if (parameterDescription == null)
      {
        throw new ArgumentNullException("parameterDescription");
      }

      ISmartSyringeParameter viewModel = null;

      // References are handled first and return early, outside the try block, so their failures
      // are not logged here.
      if (parameterDescription.ValueType == typeof(MachineObjectReference))
      {
        viewModel = new StringSyringeParameterViewModel(parameterDescription);
        // Falls back to the raw parameter name when no translation resolves.
        viewModel.DisplayName = ModelTranslations.ResolveText(this.ResourceManager, description, parameterDescription.Name) ?? parameterDescription.Name;
        viewModel.ToolTip = ModelTranslations.ResolveText(this.ResourceManager, description, parameterDescription.Name, "HelpText") ?? string.Empty;
        viewModel.IsVisible = IsVisible(parameterDescription);
        SetGrouping(viewModel, group, parameterDescription.Sort);

        if (parameter.Value != null)
        {
          viewModel.SetInitialValue(((MachineObjectReference)parameter.Value).ObjectName);
        }
        else
        {
          // A missing reference is shown as the text None.
          viewModel.SetInitialValue("None");
        }

        return viewModel;
      }

      try
      {
        // Order matters: an enumeration wins over any value type, and a unit wins over the int,
        // bool and double checks below.
        if (parameterDescription.IsEnumeration)
        {
          viewModel = new EnumerationSyringeParameterViewModel(parameterDescription);
          viewModel.SetInitialValue(parameter.Value);
        }
        else if (parameterDescription.ValueType == typeof(Vector)) 
        {
          // Vector parameters get a double view model with no initial value, so ParameterValue
          // stays null.
          viewModel = new DoubleSyringeParameterViewModel(parameterDescription);
        }
        else if (parameterDescription.HasUnit)
        {
          viewModel = new QuantitySyringeParameterViewModel(parameterDescription);
          try
          {
            // The quantity value is tried first. If that throws, the raw value is treated as an SI
            // number and converted into the description's unit.
            viewModel.SetInitialValue(parameter.QuantityValue);
          }
          catch (Exception)
          {
            Quantity convertedQty = new Quantity(parameterDescription.Unit.ConvertFromSI(Convert.ToDouble(parameter.Value)), parameterDescription.Unit);
            viewModel.SetInitialValue(convertedQty);
          }
          
        }
        else if (parameterDescription.ValueType == typeof(int))
        {
          viewModel = new IntegerSyringeParameterViewModel(parameterDescription);
          viewModel.SetInitialValue(parameter.Value);
        }
        else if (parameterDescription.ValueType == typeof(bool))
        {
          viewModel = new BooleanSyringeParameterViewModel(parameterDescription);
          viewModel.SetInitialValue(parameter.Value);
        }
        else if (parameterDescription.ValueType == typeof(double))
        {
          viewModel = new DoubleSyringeParameterViewModel(parameterDescription);
          viewModel.SetInitialValue(parameter.Value);
        }
        else
        {
          viewModel = new StringSyringeParameterViewModel(parameterDescription);
          viewModel.SetInitialValue(parameter.Value);

          // Only parameters that end up as strings are checked for the four temperature names.
          this.HandlingTemperatureValues(viewModel, parameterDescription);
        }

        viewModel.DisplayName = ModelTranslations.ResolveText(this.ResourceManager, description, parameterDescription.Name) ?? parameterDescription.Name;
        viewModel.ToolTip = ModelTranslations.ResolveText(this.ResourceManager, description, parameterDescription.Name, "HelpText") ?? string.Empty;
        viewModel.IsVisible = IsVisible(parameterDescription);
        SetGrouping(viewModel, group, parameterDescription.Sort);
      }
      catch (Exception ex)
      {
        // Failures are logged at debug level and rethrown with their original stack trace.
        logger.Debug("Exception while creating Smart Syringe View Model. {0}", ex.Message);
        logger.Debug("{0}", ex.StackTrace);

        throw;
      }

      return viewModel;
    }

    private ResourceManager ResourceManager
    {
      get
      {
        // Resource source for every display name and tooltip lookup in Create.
        return Telbezo.Palplus.Resources.CoreMachineObjectResources.ResourceManager;
      }
    }

    public static bool IsVisible(IParameterDescription parameterDescription)
    {
      // Requires the Basic visibility flag plus read-write or read-only access. Example: Basic
      // with ReadOnly gives true; Basic with neither access flag gives false.
      if ((parameterDescription.Visibility & ParameterVisibility.Basic) == ParameterVisibility.Basic &&
        (parameterDescription.AccessLevel & (ParameterAccessLevel.ReadWrite | ParameterAccessLevel.ReadOnly)) > 0)
      {
        return true;
      }

      return false;
    }

    private void HandlingTemperatureValues(ISmartSyringeParameter viewModel, IParameterDescription parameterDescription)
    {
      if (parameterDescription.Name.Equals("TempBelow50")
        || parameterDescription.Name.Equals("TempBetween50_100")
        || parameterDescription.Name.Equals("TempBetween100_150")
        || parameterDescription.Name.Equals("TempAbove150"))
      {
        viewModel.IsTemperatureParameter = true;
      }
    }

    private void SetGrouping(ISmartSyringeParameter viewModel, SmartSyringeGroupEnumeration group, int index)
    {
      viewModel.Group = group;
      // Only Details and General store the index; None and All keep the group but leave both
      // indexes at 0.
      if (group.Equals(SmartSyringeGroupEnumeration.Details))
      {
        viewModel.DetailsIndex = index;
      }
      else if (group.Equals(SmartSyringeGroupEnumeration.General))
      {
        viewModel.GeneralIndex = index;
      }
    }
  }
}
