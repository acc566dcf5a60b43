/*
 * Wraps a MachineObjectReference for display in a selection list, where a null reference stands
 * for the "None" choice.
 */
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.ParameterFramework;

namespace Telbezo.Palplus.Integration.Controls.Base.Parameter
{
    public class MachineObjectReferenceEnumHelper
    {
        public string Name
        {
            get
            {
                // A null reference shows as "None"; otherwise the reference's ObjectName is used
                // as the label.
                if(MachineObjectReference==null)
                    return "None";
                return MachineObjectReference.ObjectName; 
            }
            
        }

        public MachineObjectReferenceEnumHelper(MachineObjectReference machineObjectReference)
        {
            MachineObjectReference = machineObjectReference;
        }
        
        public MachineObjectReference MachineObjectReference { get; set; }
    }
}
