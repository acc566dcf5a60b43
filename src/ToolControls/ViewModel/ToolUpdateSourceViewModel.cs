/*
 * Loads a tool's machine-object data from ControlConfiguration into bindable state for a
 * tool-update dialog, lets the user edit it, and writes the chosen values back.
 * LoadModelFromControlConfiguration takes one of two paths. In the smart path, syringe or SPME
 * parameters become parameter view models grouped as General, Details or All. In the plain path,
 * the user picks from a list of syringes, needles, generic tool types or gripper adapters. Whether
 * anything can be edited depends on ControlConfiguration.IsToolInHead. Save readiness is reported
 * through UpdateCanSaveEventHandler, and the OK and Cancel commands end the dialog through
 * OnFinishInput.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Integration.Controls.Base;
using Telbezo.Palplus.Integration.Controls.Base.Factory;
using Telbezo.Palplus.Integration.Controls.Base.Interface;
using Telbezo.Palplus.Integration.Controls.Base.Parameter;
using Telbezo.Palplus.Integration.Controls.Base.ViewModel;
using Telbezo.Palplus.Integration.Controls.Interaction;
using Telbezo.Palplus.Integration.Driver.Controls.ToolControls.ViewModel.Base;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects;
using Telbezo.Palplus.PalPlusObjects.Specialized.PalSystem;
using Telbezo.Palplus.Resources;
using NLog;

using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;


namespace Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel
{
    /// <summary>
    /// Implements IToolConfigurationViewModel, and its explicit ControlConfiguration property
    /// passes through to the base class. Load must run before Save, because Save reads the
    /// selections and parameter view models that Load builds.
    /// </summary>
    internal class ToolUpdateSourceViewModel : ToolViewModelBase, IToolConfigurationViewModel
    {
        #region Members

        /// <summary>
        /// Used only to log at debug level, for needle-guide loading failures and smart-save
        /// exceptions.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private ICommand cancelCommand;
        private ICommand okCommand;
        /// <summary>
        /// Single store behind both parameter views. Each entry shows up in the General or Details
        /// view according to its Group and visibility flags. It is filled only on the smart path.
        /// </summary>
        private readonly ObservableCollection<ISmartSyringeParameter> smartSyringeParameters = new ObservableCollection<ISmartSyringeParameter>();
        /// <summary>
        /// Rebuilt on every load from the enum values of the tool's NeedleGuideType parameter
        /// description.
        /// </summary>
        private readonly ObservableCollection<NeedleGuideTypeOption> needleGuideTypes;
        /// <summary>
        /// Filled only for tools that have gripper capability but not pipette capability.
        /// </summary>
        private ObservableCollection<GripperTool> adapterTypes;
        private Tool toolobj;
        private Guid toolControlGuid;
        private NeedleGuideTypeOption selectedNeedleGuideType;
        private Syringe selectedSyringe;
        private Needle selectedNeedle;
        private GripperTool selectedAdapterType;
        /// <summary>
        /// Paired with isShowingEditableGeneral to derive IsShowingDetails.
        /// </summary>
        private bool isShowingGeneral = true;
        private bool isSmart;
        private bool isShowingEditableGeneral = true;
        /// <summary>
        /// Set true when the tool is in the head, which hides the fixed "Only editable if tool is
        /// mounted" text.
        /// </summary>
        private bool isErrorTextNotVisible;
        /// <summary>
        /// Stays empty on the plain path. The label getters compare against it, so an empty value
        /// yields the generic "All Parameters" and "General Parameters" texts.
        /// </summary>
        private string description = string.Empty; //SmartSyringeDescription or SmartSpmeDescription
        /// <summary>
        /// Holds syringes, needles or generic tool types, all cast to SyringeType, depending on
        /// which tool-type branch ran during load.
        /// </summary>
        private ObservableCollection<SyringeType> syringes;
        /// <summary>
        /// Tool parameters whose description names appear here are skipped when tool values are
        /// merged into the smart parameter list.
        /// </summary>
        private readonly List<string> toolParameterNamesNotToShow = new List<string> { "NeedleGuideType", "Location", "Length", "SyringeType" };

        #endregion

        /// <summary>
        /// Wires the view-switch and OK/Cancel commands. The error text stays visible until load
        /// decides whether the tool is mounted.
        /// </summary>
        public ToolUpdateSourceViewModel()
        {
            ShowGeneralCommand = new RelayCommand(ShowGeneral);
            ShowDetailsCommand = new RelayCommand(ShowDetails);
            // DelegateCommand handlers take the command and a parameter, which is why
            // CloseToolUpdate and CancelToolUpdate take two arguments.
            okCommand = new DelegateCommand(CloseToolUpdate);
            cancelCommand = new DelegateCommand(CancelToolUpdate);
            syringes = new ObservableCollection<SyringeType>();
            needleGuideTypes = new ObservableCollection<NeedleGuideTypeOption>();
            adapterTypes = new ObservableCollection<GripperTool>();
            IsShowingGeneral = true;
            IsErrorTextNotVisible = false;
        }

        /// <summary>
        /// Throws when ToolData is null. The smart path is taken only when smart object data is
        /// present and the tool is not generic, gripper or pipette. Every other tool goes through
        /// the selection-list path.
        /// </summary>
        protected internal override void LoadModelFromControlConfiguration()
        {
            var toolObj = ControlConfiguration.ToolData;

            if (toolObj == null)
            {
                throw new System.ArgumentNullException("No Tool Data given!");
            }

            // Wraps the raw tool data. The Tool setter raises a change notification.
            Tool = new Tool(toolObj);

            IMachineObjectDescriptionData descriptionData = toolObj.MachineObjectDescription;

            // These flags are computed before the smart decision because that decision depends on
            // them. The plain path computes them again.
            IsGenericTool = descriptionData.HasParameter("GenericToolType");
            IsGripperTool = descriptionData.HasCapability("IToolGripper");
            IsPipetteTool = descriptionData.HasCapability("IToolPipette");
            
            if (ControlConfiguration.SmartObjectMachineObjectData != null && !IsGenericTool && !IsGripperTool && !IsPipetteTool)
            {
                IsSmart = true;

                this.description = ControlConfiguration.SmartObjectMachineObjectData.DescriptionName;

                // Only these two description names set the smart flags. Any other name leaves
                // IsSmartSyringe and IsSmartSpme unchanged.
                if (description.Equals("SmartSyringeDescription"))
                {
                    ControlConfiguration.IsSmartSpme = false;
                    ControlConfiguration.IsSmartSyringe = true;
                }
                else if (description.Equals("SmartSpmeDescription"))
                {
                    ControlConfiguration.IsSmartSyringe = false;
                    ControlConfiguration.IsSmartSpme = true;
                }

                // A mounted tool makes the view editable and shows the editable General view. An
                // unmounted tool shows read-only values together with the error text.
                if (ControlConfiguration.IsToolInHead)
                {
                    IsReadOnly = false;
                    IsToolInHead = true;
                    IsErrorTextNotVisible = true;
                    IsShowingEditableGeneral = true;
                }
                else
                {
                    IsReadOnly = true;
                    IsToolInHead = false;
                    IsErrorTextNotVisible = false;
                    IsShowingEditableGeneral = false;
                }

                //Add all of SmartSyringeControlConfiguration parameters
                foreach (var parameter in ControlConfiguration.SmartObjectMachineObjectData.Parameters)
                {
                    // Every smart-object parameter starts in the Details group. The factory can
                    // return null, and those entries are skipped.
                    ISmartSyringeParameter p = new SmartSyringeParameterViewModelFactory().Create(description, parameter, parameter.ParameterDescription, SmartSyringeGroupEnumeration.Details);
                    if (p != null)
                    {
                        smartSyringeParameters.Add(p);
                    }
                }

                
                //Get Values and fill onto view
                foreach (var parameter in toolObj.Parameters)
                {
                    // Merges tool values into the smart list. Names in toolParameterNamesNotToShow
                    // are skipped.
                    if ((isSmart && !toolParameterNamesNotToShow.Contains(parameter.ParameterDescription.Name)))
                    {
                        ISmartSyringeParameter syringeParameter = null;

                        // All three product-number names map onto the first smart parameter whose
                        // name contains "ProductNumber". For example, tool parameter
                        // SmartSyringeProductNumber promotes a smart parameter named ProductNumber
                        // to group All and shows it on General at its Sort index. The continue
                        // then skips the exact-name matching below.
                        if (parameter.Name.Equals("SmartSpmeProductNumber") || parameter.Name.Equals("SmartSyringeProductNumber") || parameter.Name.Equals("ProductNumber"))
                        {
                            syringeParameter = smartSyringeParameters.FirstOrDefault(x => x.ParameterDescription.Name.Contains("ProductNumber"));

                            if (syringeParameter != null)
                            {
                                syringeParameter.GeneralIndex = parameter.ParameterDescription.Sort;
                                syringeParameter.IsVisibleOnGeneral = true;
                                syringeParameter.Group = SmartSyringeGroupEnumeration.All;
                                continue;
                            }
                        }

                        // Otherwise matching is by exact name. A match is promoted to All only
                        // when the factory reports its description as visible.
                        syringeParameter = smartSyringeParameters.FirstOrDefault(x => x.ParameterDescription.Name.Equals(parameter.Name));

                        if (syringeParameter != null)
                        {
                            if (SmartSyringeParameterViewModelFactory.IsVisible(parameter.ParameterDescription))
                            {
                                // Only parameters that are not read-only become editable on
                                // General. They subscribe to validation only when the whole view
                                // is editable, and that subscription is the only path that
                                // recomputes CanSave on the smart path.
                                if (!syringeParameter.IsReadOnly)
                                {
                                    syringeParameter.IsReadOnlyOnGeneral = false;
                                    if (!IsReadOnly)
                                        syringeParameter.RequestParameterValidation += OnRequestParameterValidation;
                                }
                                syringeParameter.GeneralIndex = parameter.ParameterDescription.Sort;
                                syringeParameter.Group = SmartSyringeGroupEnumeration.All;
                                syringeParameter.IsVisibleOnGeneral = true;
                            }
                        }
                        else
                        {
                            // A tool parameter with no smart counterpart is added as a
                            // General-only entry. It shows on General only if the entry itself is
                            // visible.
                            ISmartSyringeParameter newSmartSyringeParameter = new SmartSyringeParameterViewModelFactory().Create(description, parameter, parameter.ParameterDescription, SmartSyringeGroupEnumeration.General);
                            newSmartSyringeParameter.IsVisibleOnGeneral = newSmartSyringeParameter.IsVisible;
                            smartSyringeParameters.Add(newSmartSyringeParameter);
                        }
                    }
                }

                //Update the values for all supported date parameters
                HandleDateParameters(smartSyringeParameters);
            }
            else
            {
                IsReadOnly = true;
                IsSmart = false;

                // Cleared so a repeated load does not append a second copy of the choices.
                syringes.Clear();
                foreach (RobotArm arm in ControlConfiguration.Robot.GetValidArms())
                {
                    if (arm.ToolReference != null && Equals(arm.ToolReference.ObjectId, toolObj.ObjectId))
                    {
                        IsReadOnly = false;
                        break;
                    }
                }

                // Recomputed for the plain path. A dilutor is recognised either by a NeedleType
                // parameter or by the IToolDilutor capability.
                IsSyringeTool = descriptionData.HasParameter("SyringeType");
                IsDilutorTool = descriptionData.HasParameter("NeedleType") || descriptionData.HasCapability("IToolDilutor");
                IsGenericTool = descriptionData.HasParameter("GenericToolType");
                IsFiber = descriptionData.HasCapability("IToolFiber");
                IsPipetteTool = descriptionData.HasCapability("IToolPipette");
                IsGripperTool = descriptionData.HasCapability("IToolGripper");

                // On the plain path CanSave follows the mount state directly, because no parameter
                // validation runs here.
                if (ControlConfiguration.IsToolInHead)
                {
                    IsReadOnly = false;
                    IsToolInHead = true;
                    IsErrorTextNotVisible = true;
                    CanSave = true;
                }
                else
                {
                    IsReadOnly = true;
                    IsToolInHead = false;
                    IsErrorTextNotVisible = false;
                    CanSave = false;
                }

                // get Syringe or Needle depending on tool type
                if (IsSyringeTool)
                {
                    MachineObjectReference syringeRef = null;
                    // If the tool has no SyringeType reference, syringeRef stays null and nothing
                    // is preselected.
                    toolObj.TryGetValue("SyringeType", out syringeRef);

                    foreach (IMachineObjectData syringeObj in ControlConfiguration.GetSyringes())
                    {
                        Syringe syringe = new Syringe(syringeObj);
                        // Every syringe gets the tool's fiber capability, so IsFiber ends up equal
                        // to that capability whenever at least one syringe exists.
                        syringe.IsFiber = descriptionData.HasCapability("IToolFiber");
                        IsFiber = syringe.IsFiber;
                        syringes.Add((SyringeType)syringe);

                        // The current syringe is found by comparing its name with the referenced
                        // object name. The match becomes the selection and is marked current.
                        if (syringeRef != null && syringe.Name.Equals(syringeRef.ObjectName))
                        {
                            Tool.SyringeType = syringe;
                            SelectedSyringe = syringe;
                            syringe.IsCurrent = true;
                        }
                    }
                }
                else if (IsDilutorTool)
                {
                    MachineObjectReference needleRef = null;
                    toolObj.TryGetValue("NeedleType", out needleRef);

                    foreach (IMachineObjectData needleObj in ControlConfiguration.GetNeedles())
                    {
                        Needle needle = new Needle(needleObj);

                        // Needles share the syringes list through the SyringeType cast.
                        syringes.Add((SyringeType)needle);

                        if (needleRef != null && needle.Name.Equals(needleRef.ObjectName))
                        {
                            Tool.NeedleType = needle;
                            SelectedNeedle = needle;
                            needle.IsCurrent = true;
                        }
                    }
                }
                else if (IsGenericTool)
                {
                    MachineObjectReference genericToolRef = null;
                    toolObj.TryGetValue("GenericToolType", out genericToolRef);

                    foreach (IMachineObjectData genericToolObj in ControlConfiguration.GetGenericToolTypes())
                    {
                        GenericTool genericTool = new GenericTool(genericToolObj);

                        syringes.Add((SyringeType)genericTool);

                        // The current generic tool is marked, but no selection property is set for
                        // it.
                        if (genericToolRef != null && genericTool.Name.Equals(genericToolRef.ObjectName))
                        {
                            genericTool.IsCurrent = true;
                        }
                    }
                }
                else if (!IsPipetteTool && IsGripperTool)
                {
                    MachineObjectReference gripperToolRef = null;
                    toolObj.TryGetValue("AdapterType", out gripperToolRef);

                    foreach (IMachineObjectData gripperToolObj in ControlConfiguration.GetAdapterTypes())
                    {
                        var gripperTool = new GripperTool(gripperToolObj);

                        adapterTypes.Add(gripperTool);

                        if (gripperToolRef != null && gripperTool.Name.Equals(gripperToolRef.ObjectName))
                        {
                            // The tool's magnet flag is copied from the adapter that is currently
                            // fitted.
                            Tool.GripperHasMagnet = gripperTool.MagnetAttachment;
                            Tool.AdapterType = gripperTool;
                            SelectedAdapterType = gripperTool;
                            gripperTool.IsCurrent = true;
                        }
                    }
                }
            }

            if (IsSmart)
            {
                //Handle parameters' Visibility
                HandlingParameterVisibility(smartSyringeParameters);
            }

            // Controls whether temperature parameters appear in the Details view.
            this.IsTemperatureTool = ControlConfiguration.HasTemperatureControl;

            // fill picklist NeedleGuideType options
            needleGuideTypes.Clear();

            try
            {
                if (IsGripperTool)
                {
                    // Returning here also skips the two property notifications and the read-only
                    // saveability event that follow the try block.
                    return;
                }

                int needleGuideTypeValue;
                // -1 stands for "not set", so no option is preselected unless some option's value
                // is -1.
                if (!toolObj.TryGetValue("NeedleGuideType", out needleGuideTypeValue))
                {
                    needleGuideTypeValue = -1;
                }

                // Any exception while reading this description or its enum values is caught below
                // and only logged. The options added before the failure stay in the list.
                IParameterDescription paramDescription = descriptionData.GetParameterDescription("NeedleGuideType");
                foreach (string optionName in paramDescription.EnumValues.EnumNames)
                {
                    var needleGuideType = new NeedleGuideTypeOption(optionName, (int)paramDescription.EnumValues.GetValueByOptionName(optionName));

                    needleGuideTypes.Add(needleGuideType);

                    // The current option is found by numeric value, not by name.
                    if (needleGuideType.OptionValue == needleGuideTypeValue)
                    {
                        Tool.NeedleGuidType = needleGuideType;
                        SelectedNeedleGuideType = needleGuideType;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Debug("Error getting NeedleGuideType {0}", ex.Message);
            }

            // Tells the views to re-enumerate both parameter lists now that the list is complete.
            OnPropertyChanged(() => DetailsSmartSyringeParameters);
            OnPropertyChanged(() => GeneralSmartSyringeParameters);

            if (IsReadOnly)
            {
                // A null argument signals to listeners that the configuration cannot be saved.
                this.OnUpdateSaveableEventHandler(null);
            }
        }

        /// <summary>
        /// Recomputes CanSave. It is true unless some parameter that is editable on General has a
        /// non-empty Error. For example, with two editable parameters where one reports an error,
        /// CanSave becomes false and the event fires with null. An empty list leaves CanSave true.
        /// </summary>
        private void OnRequestParameterValidation(object sender, EventArgs e)
        {
            CanSave = true;
            if (smartSyringeParameters.Any())
            {
                foreach (var smart in smartSyringeParameters.Where(x => !x.IsReadOnlyOnGeneral))
                {
                    if (!string.IsNullOrEmpty(smart.Error))
                    {
                        CanSave = false;
                        break;
                    }
                }
            }
            OnUpdateSaveableEventHandler(CanSave ? EventArgs.Empty : null);
        }

        /// <summary>
        /// The argument carries the result: EventArgs.Empty means saveable and null means not
        /// saveable. Handlers must therefore expect a null argument.
        /// </summary>
        public event EventHandler UpdateCanSaveEventHandler;

        protected virtual void OnUpdateSaveableEventHandler(EventArgs e)
        {
            EventHandler handler = UpdateCanSaveEventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Raised when the smart save path throws.
        /// </summary>
        public event EventHandler SaveErrorEventHandler;

        protected virtual void OnSavingEventHandler(EventArgs e)
        {
            EventHandler handler = SaveErrorEventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public bool CanSave { get; private set; }

        /// <summary>
        /// Receives true from OK and false from Cancel.
        /// </summary>
        public Action<bool> OnFinishInput { get; set; }

        /// <summary>
        /// Once set, both commands ignore further invocations. No code shown here resets it.
        /// </summary>
        public bool IsClosing { get; set; }

        /// <summary>
        /// Ignored if a close is already in progress, so OnFinishInput runs at most once per
        /// dialog.
        /// </summary>
        void CloseToolUpdate(DelegateCommand arg1, object arg2)
        {
            if (IsClosing)
            {
                return;
            }

            IsClosing = true;

            if (OnFinishInput != null)
            {
                OnFinishInput(true);
            }
        }

        /// <summary>
        /// Detaches validation from entries that are editable on General. Removing a delegate that
        /// was never added is a no-op in C#, so editable entries loaded in read-only mode are
        /// handled without error.
        /// </summary>
        public void Unsubscribe()
        {
            foreach (var smart in GeneralSmartSyringeParameters.Where(x => !x.IsReadOnlyOnGeneral))
            {
                smart.RequestParameterValidation -= OnRequestParameterValidation;
            }
        }

        /// <summary>
        /// Mirrors CloseToolUpdate but reports false, sharing the same IsClosing guard.
        /// </summary>
        void CancelToolUpdate(DelegateCommand arg1, object arg2)
        {
            if (IsClosing)
            {
                return;
            }

            IsClosing = true;

            if (OnFinishInput != null)
            {
                OnFinishInput(false);
            }
        }

        public NeedleGuideTypeOption SelectedNeedleGuideType
        {
            get { return selectedNeedleGuideType; }
            set
            {
                selectedNeedleGuideType = value;
                OnPropertyChanged(() => SelectedNeedleGuideType);
            }
        }

        /// <summary>
        /// Mount state, the generic flag and the smart flag are always copied first. The rest
        /// depends on the path that Load took.
        /// </summary>
        protected internal override void SaveModelIntoControlConfiguration()
        {
            ControlConfiguration.IsToolInHead = IsToolInHead;
            ControlConfiguration.IsGenericTool = IsGenericTool;
            ControlConfiguration.HasSmartSyringe = IsSmart;

            if (IsSmart)
            {
                #region Save Tool Parameters for Smart Syringes / Spmes

                try
                {
                    // Only editable entries are written. Each target is chosen by parameter name,
                    // and the cast must match the entry's concrete view-model type. A mismatch
                    // throws, the catch below raises SaveErrorEventHandler, and any values already
                    // assigned stay written.
                    foreach (ISmartSyringeParameter param in smartSyringeParameters.Where(x => x != null && !x.IsReadOnlyOnGeneral))
                    {
                        if (param.ParameterDescription.Name.Equals("UserDescription1"))
                        {
                            ControlConfiguration.UserDescription1 = (string)((StringSyringeParameterViewModel)param).GetValue();
                        }
                        else if (param.ParameterDescription.Name.Equals("UserDescription2"))
                        {
                            ControlConfiguration.UserDescription2 = (string)((StringSyringeParameterViewModel)param).GetValue();
                        }
                        else if (param.ParameterDescription.Name.Equals("ExpiryDuration"))
                        {
                            ControlConfiguration.ExpiryDuration = (int)((IntegerSyringeParameterViewModel)param).GetValue();
                        }
                        else if (param.ParameterDescription.Name.Equals("MaximumStrokesCount"))
                        {
                            ControlConfiguration.MaximumStrokesCount = (int)((IntegerSyringeParameterViewModel)param).GetValue();
                        }
                        else if (param.ParameterDescription.Name.Equals("SyringeStatus")||
                            param.ParameterDescription.Name.Equals("SpmeStatus"))
                        {
                            ControlConfiguration.Status = (int)((EnumerationSyringeParameterViewModel)param).GetValue();
                        }
                    }

                    if (SelectedNeedleGuideType != null)
                    {
                        ControlConfiguration.SelectedNeedleGuidType = this.SelectedNeedleGuideType.OptionValue;
                    }

                    if (SelectedAdapterType != null)
                    {
                        // The adapter is stored as the address of its machine-object reference.
                        ControlConfiguration.SelectedAdapterType = selectedAdapterType.MachineObject.GetReference().Address;
                    }
                }
                catch (Exception ex)
                {
                    OnSavingEventHandler(new EventArgs());
                    logger.Debug(ex);
                }

                #endregion
            }
            else 
            {
                // The plain path needs an editable, mounted tool. Otherwise it throws instead of
                // writing anything.
                if (IsReadOnly)
                {
                    throw new InvalidOperationException("Cannot Save Readonly Configuration! The Tool must be mounted on a Head!");
                }

                // Cleared first so that only selections made in this view model are written.
                ControlConfiguration.NewSyringe = null;
                ControlConfiguration.NewNeedle = null;

                if (selectedSyringe != null)
                {
                    ControlConfiguration.NewSyringe = selectedSyringe.MachineObject.GetReference().Address;
                }

                if (selectedNeedle != null)
                {
                    ControlConfiguration.NewNeedle = selectedNeedle.MachineObject.GetReference().Address;
                }

                if (SelectedNeedleGuideType != null)
                {
                    ControlConfiguration.SelectedNeedleGuidType = this.SelectedNeedleGuideType.OptionValue;
                }

                if (SelectedAdapterType != null)
                {
                    ControlConfiguration.SelectedAdapterType = selectedAdapterType.MachineObject.GetReference().Address;
                }
            }
        }

        /// <summary>
        /// Setting both flags false makes IsShowingDetails true.
        /// </summary>
        void ShowDetails(object obj)
        {
            IsShowingGeneral = false;
            IsShowingEditableGeneral = false;
        }

        /// <summary>
        /// The editable General view is shown only for a mounted tool. For an unmounted tool,
        /// IsShowingEditableGeneral is false, so IsShowingDetails stays true even on the General
        /// tab.
        /// </summary>
        void ShowGeneral(object obj)
        {
            IsShowingGeneral = true;
            IsShowingEditableGeneral = IsToolInHead;
        }

        public Tool Tool
        {
            get
            {
                return toolobj;
            }
            set
            {
                toolobj = value;
                OnPropertyChanged(() => Tool);
            }
        }

        /// <summary>
        /// Reports the inverse of IsReadOnly.
        /// </summary>
        public bool IsToolEnabled
        {
            get
            {
                return !IsReadOnly;
            }
            set
            {
                
            }
        }

        /// <summary>
        /// The private setter raises no change notification.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        public bool IsEnabled
        {
            get
            {
                return !IsReadOnly;
            }
        }

        public bool IsTemperatureTool { get; private set; }

        public bool IsToolInHead { get; private set; }

        public bool IsShowingGeneral
        {
            get
            {
                return this.isShowingGeneral;
            }
            set
            {
                this.isShowingGeneral = value;
                this.OnPropertyChanged("IsShowingGeneral");
            }
        }

        public bool IsSmart
        {
            get
            {
                return this.isSmart;
            }
            set
            {
                this.isSmart = value;
                this.OnPropertyChanged("IsSmart");
            }
        }

        /// <summary>
        /// Each read also raises change notifications for both parameter lists. The returned text
        /// depends on the smart description name.
        /// </summary>
        public string AllLabel
        {
            get
            {
                this.OnPropertyChanged("GeneralSmartSyringeParameters");
                this.OnPropertyChanged("DetailsSmartSyringeParameters");

                if (description.Equals("SmartSyringeDescription"))
                {
                    return "All Syringe Parameters";
                }
                else if (description.Equals("SmartSpmeDescription"))
                {
                    return "All SPME Parameters";
                }
                else
                {
                    return "All Parameters";
                }
            }
        }

        /// <summary>
        /// Chosen from the same description name as AllLabel, falling back to a generic text.
        /// </summary>
        public string GeneralLabel
        {
            get
            {
                if (description.Equals("SmartSyringeDescription"))
                {
                    return "General Syringe Parameters";
                }
                else if (description.Equals("SmartSpmeDescription"))
                {
                    return "General SPME Parameters";
                }
                else
                {
                    return "General Parameters";
                }
            }
        }

        /// <summary>
        /// Also notifies IsShowingDetails, which is derived from this value.
        /// </summary>
        public bool IsShowingEditableGeneral
        {
            get
            {
                return this.isShowingEditableGeneral;
            }
            set
            {
                this.isShowingEditableGeneral = value;
                this.OnPropertyChanged("IsShowingEditableGeneral");
                this.OnPropertyChanged("IsShowingDetails");
            }
        }

        /// <summary>
        /// False only when General is shown and it is editable. Every other combination shows
        /// details.
        /// </summary>
        public bool IsShowingDetails
        {
            get
            {
                if (this.IsShowingEditableGeneral && this.IsShowingGeneral == true)
                {
                    return false;
                }
                return true;
            }
        }

        public bool IsNotAGripperTool { get{ return !IsGripperTool; } }

        public RelayCommand ShowGeneralCommand { get; private set; }

        public RelayCommand ShowDetailsCommand { get; private set; }

        /// <summary>
        /// Includes entries in the Details or All group that are visible. Temperature parameters
        /// are kept only for temperature tools. The result is ordered by DetailsIndex, then
        /// DisplayName, and the query re-runs on each enumeration.
        /// </summary>
        public IEnumerable<ISmartSyringeParameter> DetailsSmartSyringeParameters
        {
            get
            {
                if (IsTemperatureTool)
                {
                    return this.smartSyringeParameters
                               .Where(p => (p.Group == SmartSyringeGroupEnumeration.Details || p.Group == SmartSyringeGroupEnumeration.All)
                                           && p.IsVisible)
                               .OrderBy(x => x.DetailsIndex).ThenBy(x => x.DisplayName);
                }
                else
                {
                    return this.smartSyringeParameters
                               .Where(p => (p.Group == SmartSyringeGroupEnumeration.Details || p.Group == SmartSyringeGroupEnumeration.All)
                                          && !p.IsTemperatureParameter && p.IsVisible)
                               .OrderBy(x => x.DetailsIndex).ThenBy(x => x.DisplayName);
                }
            }
        }

        /// <summary>
        /// Includes non-null entries in the General or All group that are flagged visible on
        /// General. The result is ordered by GeneralIndex, which comes from the description's Sort
        /// value, then DisplayName.
        /// </summary>
        public IEnumerable<ISmartSyringeParameter> GeneralSmartSyringeParameters
        {
            get
            {
                return this.smartSyringeParameters.Where(p => (p != null && (p.Group == SmartSyringeGroupEnumeration.General || p.Group == SmartSyringeGroupEnumeration.All)) && p.IsVisibleOnGeneral).OrderBy(x => x.GeneralIndex).ThenBy(x => x.DisplayName);
            }
        }

        public IEnumerable<NeedleGuideTypeOption> NeedleGuideTypeOptions
        {
            get
            {
                return this.needleGuideTypes;
            }
        }

        public ICommand OkCommand
        {
            get { return this.okCommand; }
        }

        public ICommand CancelCommand
        {
            get { return this.cancelCommand; }
        }

        /// <summary>
        /// Raises a change notification so the error text can be hidden or shown.
        /// </summary>
        public bool IsErrorTextNotVisible
        {
            get
            {
                return this.isErrorTextNotVisible;
            }
            set
            {
                this.isErrorTextNotVisible = value;
                this.OnPropertyChanged("IsErrorTextNotVisible");
            }
        }

        public string ErrorText
        {
            get
            {
                return "Only editable if tool is mounted";
            }
        }

        /// <summary>
        /// Set only on the plain path. IsGenericTool, IsPipetteTool and IsGripperTool are also set
        /// before the smart decision.
        /// </summary>
        public bool IsSyringeTool { get; private set; }
        
        public bool IsDilutorTool { get; private set; }
        public bool IsGenericTool { get; private set; }
        public bool IsFiber { get; private set; }
        public bool IsPipetteTool { get; private set; }
        public bool IsGripperTool { get; private set; }

        public Syringe SelectedSyringe
        {
            get { return selectedSyringe; }
            set
            {
                selectedSyringe = value;
                OnPropertyChanged(() => SelectedSyringe);
            }
        }

        public GripperTool SelectedAdapterType
        {
            get { return selectedAdapterType; }
            set
            {
                selectedAdapterType = value;
                OnPropertyChanged(() => SelectedAdapterType);
            }
        }

        public IEnumerable<GripperTool> AdapterTypes
        {
            get
            {
                return adapterTypes;
            }
        }

        public Needle SelectedNeedle
        {
            get { return selectedNeedle; }
            set
            {
                selectedNeedle = value;
                OnPropertyChanged(() => SelectedNeedle);
            }
        }

        /// <summary>
        /// Checks dilutor first, then syringe, then gripper, which is a different order from the
        /// one Load uses. Generic and pipette tools get an empty header.
        /// </summary>
        public string SelectionGroupBoxHeader
        {
            get
            {
                if (IsDilutorTool)
                {
                    return ControlsResources.ToolConfiguration_NeedleGroupHeader;
                }
                if (IsSyringeTool)
                {
                    return ControlsResources.ToolConfiguration_SyringeGroupHeader;
                }
                if (IsGripperTool)
                {
                    return ControlsResources.ToolConfiguration_AdapterTypeGroupHeader;
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Exposes the shared list of syringes, needles or generic tool types filled during load.
        /// </summary>
        public IEnumerable<SyringeType> Syringes 
        {
            get
            {
                return this.syringes;
            }
        }

        /// <summary>
        /// Explicit interface implementation that reads and writes the base class configuration.
        /// </summary>
        ToolUpdateConfiguration IToolConfigurationViewModel.ControlConfiguration
        {
            get
            {
                return base.ControlConfiguration;
            }
            set
            {
                base.ControlConfiguration = value;
            }
        }
        
    }
}
