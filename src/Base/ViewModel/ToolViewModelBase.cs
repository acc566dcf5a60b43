/*
 * Post-processes a tool's parameter view models in two ways. It fills each display date parameter
 * from its ISO-named counterpart, and it shows or hides groups of parameters according to the
 * value of a controlling parameter. Both protected methods look parameters up by exact,
 * case-sensitive description name in the sequence they are given. They write results back into
 * those view models, so they only have an effect once parameter values have been set, and names
 * absent from the sequence are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows.Input;
using Telbezo.Palplus.Integration.Controls.Base.Interface;
using Telbezo.Palplus.Integration.Controls.Base.Parameter;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;
using NLog;

namespace Telbezo.Palplus.Integration.Controls.Base.ViewModel
{
    public abstract class ToolViewModelBase : ControlViewModelBase<ToolUpdateConfiguration>
    {
        private NLog.Logger logger = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// Each name must end in "Iso"; dropping its last three characters gives the name of the
        /// display parameter that receives the reformatted date.
        /// </summary>
        private readonly List<string> isoDateParameterNames = new List<string>() { "FirstUsageDateIso", "LastUsageDateIso" };

        
        /// <summary>
        /// Maps a controlling parameter name to the parameters whose visibility follows its value;
        /// a key may list itself, as InnerPhase does, so an empty controller is hidden along with
        /// its dependents.
        /// </summary>
        private readonly Dictionary<string, List<string>> toChangeVisibilityParameterNamesAll =
            new Dictionary<string, List<string>>()
            {
                {
                    "InnerPhase",
                    new List<string>
                    {
                        "InnerPhase", "InnerPhaseThickness", "InnerPhaseVolume", "InnerPhaseSurface"
                    }
                },
                {
                    "MiddlePhase",
                    new List<string>
                    {
                        "MiddlePhase",
                        "MiddlePhaseThickness", "MiddlePhaseVolume", "MiddlePhaseSurface"
                    }
                },
                {"MaximumStrokesCount", new List<string> {"RemainingStrokes", "StrokesAboveMaximum"}},
                {"ExpiryDuration", new List<string> {"DaysTillExpiry", "ExpiredDays"}},
                {"TempAboveMaxDuration", new List<string> {"TempAboveMaxValue", "TempAboveMaxDuration"}}
            };


        protected void HandleDateParameters(IEnumerable<ISmartSyringeParameter> smartSyringeParameters)
        {
            foreach (var isoDateParameterName in isoDateParameterNames)
            {
                var dateIsoParameter = smartSyringeParameters.FirstOrDefault(x => x.ParameterDescription.Name.Equals(isoDateParameterName));
                if (dateIsoParameter != null)
                {
                    // For example "LastUsageDateIso" (16 characters) gives Substring(0, 13), which
                    // is "LastUsageDate".
                    var dateParameterName = isoDateParameterName.Substring(0, isoDateParameterName.Length - 3);
                    var dateParameter = smartSyringeParameters.FirstOrDefault(p => p.ParameterDescription.Name.Equals(dateParameterName));
                    
                    if (dateParameter != null)
                    {
                        var currentDateString = dateIsoParameter.ParameterValue;

                        try
                        {
                            var provider = CultureInfo.CurrentCulture;
                            // Parsing and formatting both use the current culture; a null or
                            // unparseable value, or one that is not a string, throws and lands in
                            // the catch below.
                            var myDate = DateTime.Parse((string) currentDateString);
                            dateParameter.ParameterValue = myDate.ToString("dd-MMM-yyyy", provider);
                        }
                        catch(Exception ex)
                        {
                            // A failure is only logged at debug level and leaves the display
                            // parameter's previous value in place.
                            logger.Debug($"Error transforming date of Parameter {dateIsoParameter}. "+ ex.Message);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// For every mapping entry whose controller is present, each listed parameter gets the same
        /// visibility, derived from the controller's value.
        /// </summary>
        protected void HandlingParameterVisibility(IEnumerable<ISmartSyringeParameter> smartSyringeParameters)
        {
            foreach (var changeVisibilityParameterName in toChangeVisibilityParameterNamesAll)
            {
                var affectorParameter = smartSyringeParameters.FirstOrDefault(x =>
                    x.ParameterDescription.Name.Equals(changeVisibilityParameterName.Key));
                
                if (affectorParameter != null)
                {
                    foreach (var parameterToChangeVisibility in changeVisibilityParameterName.Value)
                    {
                        // String controllers count as set when non-empty, integers when non-zero
                        // and booleans when true; a controller of any other view model type leaves
                        // the condition false, so its listed parameters are hidden.
                        var visiblityCondition = false;
                        if (affectorParameter is StringSyringeParameterViewModel)
                            visiblityCondition = !string.IsNullOrEmpty((string) affectorParameter.ParameterValue);
                        else if (affectorParameter is IntegerSyringeParameterViewModel)
                            visiblityCondition = (int) affectorParameter.ParameterValue != 0;
                        else if (affectorParameter is BooleanSyringeParameterViewModel)
                            visiblityCondition = (bool) affectorParameter.ParameterValue;
                        
                        SetParameterVisibility(smartSyringeParameters, parameterToChangeVisibility, visiblityCondition);
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes the condition into both IsVisibleOnGeneral and IsVisible, so the two flags always
        /// end up equal; an unknown name is ignored.
        /// </summary>
        private void SetParameterVisibility(IEnumerable<ISmartSyringeParameter> smartSyringeParameters, 
            string name, bool visiblityCondition)
        {
            var param = smartSyringeParameters.FirstOrDefault(x => x.ParameterDescription.Name.Equals(name));
            if (param != null)
            {
                if (visiblityCondition)
                {
                    param.IsVisibleOnGeneral = true;
                    param.IsVisible = true;
                }
                else
                {
                    param.IsVisibleOnGeneral = false;
                    param.IsVisible = false;
                }
            }
        }
    }
}
