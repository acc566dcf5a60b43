using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.ParameterFramework;

using System.Collections.Generic;
using System.Linq;
using Telbezo.Palplus.Integration.Controls.Base.Interface;

namespace Telbezo.Palplus.Integration.Controls.Base.Parameter
{
    /// <summary>
    /// Implementation class of <see cref="ISmartSyringeParameter"/> with parameter type MachineObjectReference
    /// </summary>
    public class MachineObjectParameterViewModel : SmartSyringeParameterViewModelBase
    {
        /// <summary>
        /// Always one of the helpers in the list, or null when no entry matched.
        /// </summary>
        private MachineObjectReferenceEnumHelper paramValue;

        private List<MachineObjectReferenceEnumHelper> machineObjectReferencesEnumHelpers =
            new List<MachineObjectReferenceEnumHelper>();

        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="parameterDescription">Parameter Description</param>
        public MachineObjectParameterViewModel(IParameterDescription parameterDescription) : base(
            parameterDescription)
        {
        }

        /// <summary>
        /// Enumeration values of <see cref="MachineObjectReference"/>  
        /// </summary>
        public IEnumerable<MachineObjectReferenceEnumHelper> EnumValues
        {
            get
            {
                // Sorted by display name on every read, so "None" takes its alphabetical place
                // rather than the first position.
                return
                    machineObjectReferencesEnumHelpers.OrderBy(p => p.Name);
            }
        }

        /// <summary>
        /// Setting the initial <see cref="MachineObjectReference"/>  
        /// of <see cref="MachineObjectParameterViewModel"/> depending on the passed value
        /// </summary>
        /// <param name="value">Initial value</param>
        public override void SetInitialValue(object value)
        {
            // Call after SetEnumValues. An unmatched value reaches the setter as null and falls
            // back to the "None" entry, or to null for mandatory parameters.
            ParameterValue =
                machineObjectReferencesEnumHelpers.FirstOrDefault(x =>
                    x.MachineObjectReference != null && x.MachineObjectReference.Equals(value));
        }

        public bool IsMandatory => ParameterDescription.IsMandatory;
 
        /// <summary>
        /// Property of (<see cref="MachineObjectReferenceEnumHelper"/>)
        /// Getter returns the actual parameter value
        /// Setter handles the input value
        /// </summary>
        public override object ParameterValue
        {
            get => paramValue;
            set
            {
                // Null selects the "None" entry. Mandatory parameters have no such entry, so the
                // value becomes null.
                if (value == null)
                {
                   paramValue = machineObjectReferencesEnumHelpers.FirstOrDefault(x =>
                        x.MachineObjectReference == null);
                }
                else if (value is MachineObjectReferenceEnumHelper)
                {
                    paramValue = value as MachineObjectReferenceEnumHelper;
                }
               
                // Raised even when the value was of another type and therefore ignored.
                OnPropertyChanged("ParameterValue");
            }
        }

        /// <summary>
        /// Set Enum Values of <see cref="MachineObjectReference"/> 
        /// and adds "none" for parameters that are not mandatory
        /// </summary>
        public void SetEnumValues(IEnumerable<MachineObjectReference> enumValues)
        {
            // The list is rebuilt, but the current selection is not matched again here.
            machineObjectReferencesEnumHelpers.Clear();
            if (!ParameterDescription.IsMandatory)
            {
                // The helper with a null reference is the "None" choice offered for optional
                // parameters.
                machineObjectReferencesEnumHelpers.Add(new MachineObjectReferenceEnumHelper(null));
            }

            foreach (var machineObjectReference in enumValues)
            {
                machineObjectReferencesEnumHelpers.Add(new MachineObjectReferenceEnumHelper(machineObjectReference));
            }
        }

        /// <summary>
        /// Evaluate value of actual <see cref="MachineObjectReference"/>  
        /// </summary>
        public override bool CheckInputValue()
        {
            return true;
        }
    }
}
