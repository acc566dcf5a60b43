/*
 * Presents one machine object as a tool for display: its name, localised type text, two icons and
 * measured values formatted as text. Icons are chosen by testing the object's description for
 * capabilities in a fixed order, so the first match wins, and each icon is loaded once and cached.
 * Length values are converted from SI to millimetres, while volume keeps its stored unit. A
 * missing value gives an empty string instead of an error. The needle guide, syringe, needle,
 * adapter and magnet properties can only be set from inside the assembly.
 */
using System.Diagnostics.CodeAnalysis;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.Units;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Resources;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.Resources;
using System;
using System.Windows.Media.Imaging;

namespace Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel
{
    public class Tool : ViewModelBase
    {
        IMachineObjectData machineObject;
        BitmapSource icon;
        BitmapSource iconToolRobot;

        internal IMachineObjectData MachineObject
        {
            get { return this.machineObject; }
        }

        public Tool(IMachineObjectData machineObject)
        {
            this.machineObject = machineObject;
        }

        public string Name
        {
            get
            {
                return machineObject.Name;
            }
        }

        /// <summary>
        /// Capabilities are tested in the order gas, fluid, LC, fiber, dilutor, pipette, gripper,
        /// so a tool that has both gas and fluid shows the headspace icon. With none of them, the
        /// unknown icon is used. The cache test is for null, so a lookup that returns null is tried
        /// again on the next read.
        /// </summary>
        public BitmapSource Icon
        {
            get
            {
                if (icon == null)
                {
                    string path = "IconToolUnknown";
                    if (machineObject.MachineObjectDescription.HasCapability("IToolGas"))
                        path = "IconToolHeadspace";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolFluid"))
                        path = "IconToolLiquid";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolLc"))
                        path = "IconToolLc";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolFiber"))
                        path = "IconToolSPME";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolDilutor"))
                        path = "IconToolDilutor";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolPipette"))
                        path = "IconToolPipette";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolGripper"))
                        path = "IconToolGenericGripper";

                    icon = ResourcesWpfMapper.TerminalImages.GetBitmapSource(path);
                }
                return icon;
            }
        }

        public string ToolType
        {
            get
            {
                IMachineObjectDescriptionData mod = machineObject.MachineObjectDescription;
                // Resolves the description name to display text through the core machine object
                // resources, on every read.
                return ModelTranslations.ResolveText(CoreMachineObjectResources.ResourceManager, mod.DescriptionName, null, null);
            }

        }

        /// <summary>
        /// Fluid tools are split by exact description name into small, medium and big pictures,
        /// with the D7 and D8 names paired for each size. Any other fluid tool falls through to the
        /// last branch and also gets the small picture, but only after the LC, fiber and ITEX
        /// checks. Gas takes priority over every other capability.
        /// </summary>
        public BitmapSource IconToolRobot
        {
            get
            {
                if (iconToolRobot == null)
                {
                    string path = "IconRobotToolUnknown";
                    if (machineObject.MachineObjectDescription.HasCapability("IToolGas"))
                        path = "CADToolHS";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolFluid") && (machineObject.MachineObjectDescription.DescriptionName.Equals("ToolLiquidD7_57Description") || machineObject.MachineObjectDescription.DescriptionName.Equals("ToolLiquidD8_57Description")))
                        path = "CADToolLSSmall";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolFluid") && (machineObject.MachineObjectDescription.DescriptionName.Equals("ToolLiquidD7_65Description") || machineObject.MachineObjectDescription.DescriptionName.Equals("ToolLiquidD8_65Description")))
                        path = "CADToolLSMedium";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolFluid") && (machineObject.MachineObjectDescription.DescriptionName.Equals("ToolLiquidD7_85Description") || machineObject.MachineObjectDescription.DescriptionName.Equals("ToolLiquidD8_85Description")))
                        path = "CADToolLSBig";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolLc"))
                        path = "CADToolLCMS";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolFiber"))
                        path = "CADToolSPMEArrow";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolItex"))
                        path = "CADToolITEX_DHS";
                    else if (machineObject.MachineObjectDescription.HasCapability("IToolFluid"))
                        path = "CADToolLSSmall";

                    // Loaded from the control image set, not the terminal image set that Icon
                    // uses.
                    iconToolRobot = ResourcesWpfMapper.ControlImages.GetBitmapSource(path);
                }
                return iconToolRobot;
            }
        }

        public string Location
        {
            get
            {
                string output;
                // Returns an empty string when the object has no string value under Location.
                if (machineObject.TryGetValue<string>("Location", out output))
                    return output;
                return String.Empty;
            }
        }

        public string InstrumentLength
        {
            get
            {
                Quantity param;
                // Example: an SI value of 0.05 m converts to 50 and gives "50 mm". The number is
                // formatted with the current culture.
                if (machineObject.TryGetQuantity("InstrumentLength", out param))
                {
                    Unit unit = UnitPool.GetUnit("mm");
                    return String.Format("{0} {1}", unit.ConvertFromSI(param.ValueSI), unit.UnitSymbol);
                }
                return String.Empty;
            }
        }

        public string Length
        {
            get
            {
                Quantity param;
                if (machineObject.TryGetQuantity("Length", out param))
                {
                    Unit unit = UnitPool.GetUnit("mm");
                    return String.Format("{0} {1}", unit.ConvertFromSI(param.ValueSI), unit.UnitSymbol);
                }
                return String.Empty;
            }
        }

        public string TipAdapterLength
        {
            get
            {
                Quantity param;
                if (machineObject.TryGetQuantity("TipAdapterLength", out param))
                {
                    Unit unit = UnitPool.GetUnit("mm");
                    return String.Format("{0} {1}", unit.ConvertFromSI(param.ValueSI), unit.UnitSymbol);
                }
                return String.Empty;
            }
        }

        public string Volume
        {
            get
            {
                Quantity param;
                if (machineObject.TryGetQuantity("Volume", out param))
                {
                    // Unlike the lengths, the value is shown in the quantity's own unit, without
                    // conversion.
                    return String.Format("{0} {1}", param.ValueUnit, param.Unit.UnitSymbol);
                }
                return String.Empty;
            }
        }

        public NeedleGuideTypeOption NeedleGuidType { get; internal set; }

        public Syringe SyringeType { get; internal set; }

        public Needle NeedleType { get; internal set; }

        public GripperTool AdapterType { get; internal set; }

        public bool GripperHasMagnet { get; internal set; }
    }
}
