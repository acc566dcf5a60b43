/*
 * Builds and refreshes the list of parameter entries that a tool status view shows for one tool on
 * a robot arm, split into a general tab and a details tab. LoadModelFromControlConfiguration
 * builds the list from the control configuration and records the tool id and the tool controller
 * id. Later changes arrive through Update, which passes the package to the collector processor,
 * and through UpdateTool and UpdateParameterForTool, which act only when the tool controller id
 * matches the recorded one. Smart object parameters become details entries. A tool parameter
 * either promotes a matching entry to both tabs or adds a general-only entry, and the two filtered
 * views are re-announced after every rebuild or value update.
 */
namespace Telbezo.Palplus.Integration.Controls.ToolStatusControl.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using Telbezo.Palplus.Base;
    using Telbezo.Palplus.Base.ParameterFramework;
    using Telbezo.Palplus.Base.Units;
    using Telbezo.Palplus.Integration.Controls.Base;
    using Telbezo.Palplus.Integration.Controls.Base.Interface;
    using Telbezo.Palplus.Integration.Controls.Base.Parameter;
    using Telbezo.Palplus.Integration.Controls.Base.ViewModel;
    using Telbezo.Palplus.Integration.Controls.Interaction;
    using Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel;
    using Telbezo.Palplus.Integration.Driver.Controls.Collectors;
    using Telbezo.Palplus.PalPlusApi;

    using NLog;

    /// <summary>
    /// This class is the view-model to display the properties of a robot arm and a tool.
    /// </summary>
    public class ToolStatusViewModel : ToolViewModelBase
    {
        /// <summary>
        /// Created with this view model as its argument in the constructor; Update hands every
        /// incoming package to it.
        /// </summary>
        private readonly ToolStatusControlCollectorProcessor toolStatusControlCollectorProcessor;

        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// One backing list serves both tabs. Entries are sorted into tabs only by their Group,
        /// IsVisible and IsVisibleOnGeneral values, which the two filtered properties check on each
        /// read. Each load or tool update clears and rebuilds the list.
        /// </summary>
        private readonly List<ISmartSyringeParameter> smartSyringeParameters = new List<ISmartSyringeParameter>();

        /// <summary>
        /// Id of the tool last loaded; UpdateParameterForTool applies values only when the
        /// message's tool id equals it.
        /// </summary>
        private Guid toolGuid;

        /// <summary>
        /// Id of the tool's parent tool controller, set only in LoadModelFromControlConfiguration.
        /// Until a load with a tool has run it is Guid.Empty, so UpdateTool and
        /// UpdateParameterForTool ignore messages whose controller id is not empty.
        /// </summary>
        private Guid toolControlGuid;

        private Tool toolObject;

        private bool isShowingGeneral = true;

        private bool isOnePage;

        private bool isToolInHead;

        private bool isGeneric;

        /// <summary>
        /// True when a smart object was present on the last load or tool update. Together with
        /// isGeneric it decides whether names in toolParameterNamesNotToShow are dropped.
        /// </summary>
        private bool isSmart;

        private string toolName;

        private string header;

        private bool isTemperatureTool;

        /// <summary>
        /// Readable arm label saved by SetHeader and reused by UpdateHeader, which has no location
        /// parameter to read. It starts empty and keeps its previous value when the location is
        /// neither arm.
        /// </summary>
        private string locationString = string.Empty;

        /// <summary>
        /// Tool parameters with these names are skipped only for a smart, non-generic tool.
        /// </summary>
        private readonly List<string> toolParameterNamesNotToShow = new List<string> { "SyringeType" };

        /// <summary>
        /// For these names a null update value is shown as the text "None" instead of null. This
        /// applies only to string, integer and boolean entries.
        /// </summary>
        private readonly List<string> toolParameterNamesHandlingNullValueToNone = new List<string> { "SyringeType", "GenericToolType", "GenericToolType", "Dilutor", "NeedleType" };

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolStatusViewModel" /> class.
        /// </summary>
        public ToolStatusViewModel()
        {
            // Both commands only flip IsShowingGeneral, which the tab control binds to.
            this.ShowGeneralCommand = new RelayCommand(this.ShowGeneral);
            this.ShowDetailsCommand = new RelayCommand(this.ShowDetails);

            this.toolStatusControlCollectorProcessor = new ToolStatusControlCollectorProcessor(this);

            // These go through the properties rather than the fields so change notifications fire,
            // and the view starts in an empty, one-page, no-tool state.
            this.IsToolInHead = false;
            this.ToolName = string.Empty;
            this.IsOnePage = true;
        }

        /// <summary>
        /// Gets the show general command.
        /// This is for tab control in ui to control the general information selection of properties.
        /// </summary>
        public RelayCommand ShowGeneralCommand { get; private set; }

        /// <summary>
        /// Gets the show details command.
        /// This is for tab control in ui to control the details information selection of properties.
        /// </summary>
        public RelayCommand ShowDetailsCommand { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is showing the general parameters.
        /// </summary>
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

        /// <summary>
        /// Gets or sets a value indicating whether this instance is temperature tool.
        /// </summary>
        public bool IsTemperatureTool
        {
            get
            {
                return this.isTemperatureTool;
            }
            set
            {
                this.isTemperatureTool = value;
                this.OnPropertyChanged("IsTemperatureTool");
            }
        }

        /// <summary>
        /// Gets or sets the information whether anything is inserted into the robot arm.
        /// </summary>
        public bool IsToolInHead
        {
            get
            {
                return this.isToolInHead;
            }

            private set
            {
                this.isToolInHead = value;
                this.OnPropertyChanged("IsToolInHead");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the inserted tool is a generic one.
        /// </summary>
        public bool IsGeneric
        {
            get
            {
                return this.isGeneric;
            }

            private set
            {
                this.isGeneric = value;
                this.OnPropertyChanged("IsGeneric");
            }
        }

        /// <summary>
        /// Gets the smart syringe parameters.
        /// </summary>
        public IEnumerable<ISmartSyringeParameter> DetailsSmartSyringeParameters
        {
            get
            {
                // Temperature parameters appear in details only for a tool with temperature
                // control and are filtered out otherwise. The query is deferred, so it reflects
                // the list at the moment the view enumerates it.
                if (this.IsTemperatureTool)
                {
                    return this.smartSyringeParameters.Where(p => (p.Group == SmartSyringeGroupEnumeration.Details
                                                                   || p.Group == SmartSyringeGroupEnumeration.All)
                                                                  && p.IsVisible);
                }

                return this.smartSyringeParameters.Where(p =>
                    (p.Group == SmartSyringeGroupEnumeration.Details || p.Group == SmartSyringeGroupEnumeration.All)
                    && !p.IsTemperatureParameter && p.IsVisible);
            }
        }

        /// <summary>
        /// Gets the general smart syringe parameters.
        /// </summary>
        public IEnumerable<ISmartSyringeParameter> GeneralSmartSyringeParameters
        {
            get
            {
                // An entry belongs to the general tab when its group is General or All and
                // IsVisibleOnGeneral is set. Smart entries are promoted to All by the load and
                // tool update methods.
                return this.smartSyringeParameters.Where(p => p != null && (p.Group == SmartSyringeGroupEnumeration.General || p.Group == SmartSyringeGroupEnumeration.All) && p.IsVisibleOnGeneral);
            }
        }

        /// <summary>
        /// Gets or sets the tool to be displayed.
        /// </summary>
        public Tool Tool
        {
            get
            {
                return this.toolObject;
            }

            set
            {
                this.toolObject = value;
                this.OnPropertyChanged(() => this.Tool);
            }
        }

        /// <summary>
        /// Gets or sets the name of the tool.
        /// </summary>
        public string ToolName
        {
            get
            {
                return this.toolName;
            }

            set
            {
                this.toolName = value;
                this.OnPropertyChanged("ToolName");
            }
        }

        /// <summary>
        /// Gets or sets the header (the robot arm and the tool name).
        /// </summary>
        public string Header
        {
            get
            {
                return this.header;
            }

            set
            {
                this.header = value;
                this.OnPropertyChanged("Header");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is one page.
        /// A one page tool status dialog only for generic or simple tools.
        /// </summary>
        public bool IsOnePage
        {
            get
            {
                return this.isOnePage;
            }

            private set
            {
                this.isOnePage = value;
                this.OnPropertyChanged("IsOnePage");
            }
        }

        /// <summary>
        /// Called when[load model from control configuration].
        /// It load data from collected server data.
        /// </summary>
        protected internal override void LoadModelFromControlConfiguration()
        {
            // Clearing first means a reload never keeps entries from a previous tool.
            this.smartSyringeParameters.Clear();
            IMachineObjectData toolMachineObject = this.ControlConfiguration.ToolData;

            // No tool data means nothing is in the head, so the view resets to the empty one-page
            // state. The ids from any earlier load stay untouched.
            if (toolMachineObject == null)
            {
                this.smartSyringeParameters.Clear();
                this.ToolName = string.Empty;
                this.IsOnePage = true;
                this.IsToolInHead = false;
                return;
            }

            IMachineObjectData smartMachineObject = this.ControlConfiguration.SmartObjectMachineObjectData;

            this.toolGuid = toolMachineObject.ObjectId;
            // Parent must be non-null here. Its id is what later updates are matched against to
            // select this robot arm.
            this.toolControlGuid = toolMachineObject.Parent.ObjectId;
            this.IsToolInHead = this.ControlConfiguration.IsToolInHead;
            this.IsGeneric = this.ControlConfiguration.IsGenericTool;
            this.IsTemperatureTool = this.ControlConfiguration.HasTemperatureControl;
            this.Tool = new Tool(toolMachineObject);
            this.ToolName = toolMachineObject.Name;

            string description = string.Empty;
            // Only a smart object switches the view to two pages. Each of its parameters becomes a
            // details entry described by its own parameter description, and date parameters then
            // get extra handling over the whole list.
            if (smartMachineObject != null)
            {
                description = smartMachineObject.DescriptionName;
                this.IsOnePage = false;
                this.isSmart = true;

                foreach (IParameter parameter in smartMachineObject.Parameters)
                {
                   var controlParameter = new SmartSyringeParameterViewModelFactory().Create(description, parameter, parameter.ParameterDescription, SmartSyringeGroupEnumeration.Details);
                   this.smartSyringeParameters.Add(controlParameter);
                }

                this.HandleDateParameters(this.smartSyringeParameters);
            }
            else
            {
                this.IsOnePage = true;
                this.isSmart = false;
            }

            // Stores the locationString that UpdateHeader reuses later, so it must run before any
            // tool update rewrites the header.
            this.SetHeader(toolMachineObject);

           foreach (var parameter in toolMachineObject.Parameters)
           {
                // A parameter is kept unless the tool is smart, not generic and the name is listed
                // as not to show. Example: SyringeType on a smart non-generic tool is skipped,
                // while on a generic or non-smart tool it is kept.
                if (!this.isSmart || this.isGeneric || !this.toolParameterNamesNotToShow.Contains(parameter.ParameterDescription.Name))
                {
                    ISmartSyringeParameter controlGeneralParameter = null;

                    // Both product number names map onto the first smart entry whose name contains
                    // "ProductNumber", even when the names differ. That entry moves to both tabs
                    // at the tool parameter's sort position and no new entry is made. If no such
                    // entry exists, the parameter falls through to the exact-name match.
                    if (parameter.Name.Equals("SmartSpmeProductNumber") || parameter.Name.Equals("SmartSyringeProductNumber"))
                    {
                        controlGeneralParameter = this.smartSyringeParameters.FirstOrDefault(x => x.ParameterDescription.Name.Contains("ProductNumber"));
                        if (controlGeneralParameter != null)
                        {
                            controlGeneralParameter.GeneralIndex = parameter.ParameterDescription.Sort;
                            controlGeneralParameter.IsVisibleOnGeneral = true;
                            controlGeneralParameter.Group = SmartSyringeGroupEnumeration.All;
                            continue;
                        }
                    }

                    // A tool parameter with the same name as a smart entry is merged into it
                    // rather than duplicated. After a merge the loop always continues, so no
                    // general-only entry is added even when the parameter is not visible.
                    controlGeneralParameter = this.smartSyringeParameters.FirstOrDefault(x => x.ParameterDescription.Name.Equals(parameter.Name));
                    if (controlGeneralParameter != null)
                    {
                        // ReadOnly parameter must be published also in general tab.
                        if (!controlGeneralParameter.IsReadOnly)
                        {
                            controlGeneralParameter.IsReadOnlyOnGeneral = false;
                        }

                        // Only a visible description promotes the entry to group All with the
                        // tool's sort order; otherwise the entry stays details-only.
                        if (SmartSyringeParameterViewModelFactory.IsVisible(parameter.ParameterDescription))
                        {
                            controlGeneralParameter.GeneralIndex = parameter.ParameterDescription.Sort;
                            controlGeneralParameter.Group = SmartSyringeGroupEnumeration.All;
                            controlGeneralParameter.IsVisibleOnGeneral = true;
                        }

                        continue;
                    }

                    // A tool parameter with no smart counterpart becomes a general-group entry,
                    // shown on the general tab only if its description is visible.
                    var viewModel = new SmartSyringeParameterViewModelFactory().Create(description, parameter, parameter.ParameterDescription, SmartSyringeGroupEnumeration.General);
                    viewModel.IsVisibleOnGeneral = SmartSyringeParameterViewModelFactory.IsVisible(parameter.ParameterDescription);
                    this.smartSyringeParameters.Add(viewModel);
                }
           }

            // This runs after every entry exists, so the visibility rules see the full set, and
            // before the notifications, so the view reads the final state.
            this.HandlingParameterVisibility(this.smartSyringeParameters);

            // The filtered properties have no setters, so the view only re-reads them when these
            // notifications are raised.
            this.OnPropertyChanged(() => this.DetailsSmartSyringeParameters);
            this.OnPropertyChanged(() => this.GeneralSmartSyringeParameters);
        }

        /// <summary>
        /// Applies live values from an update message to the entries already built and never adds
        /// or removes entries. A message for another tool controller or another tool changes
        /// nothing.
        /// </summary>
        public void UpdateParameterForTool(Guid smartObjectId, Guid toolObjectId, Guid toolControlObjectId, object eDict)
        {
            // for each tool controller (robot arm) the update message is separate.
            if (!toolControlObjectId.Equals(this.toolControlGuid))
            {
                return;
            }

            if (this.toolGuid.Equals(toolObjectId))
            {
                // Writable entries are updated, plus the listed read-only stroke and expiry
                // counters. Every other read-only entry keeps its loaded value.
                foreach (
                    var parameterViewModel in
                        this.smartSyringeParameters.Where(
                            x =>
                                !x.ParameterDescription.IsReadOnly
                                || x.ParameterDescription.Name.Contains("MaximumStrokesCount")
                                || x.ParameterDescription.Name.Contains("RemainingStrokes")
                                || x.ParameterDescription.Name.Contains("StrokesAboveMaximum")
                                || x.ParameterDescription.Name.Contains("ExpiryDuration")
                                || x.ParameterDescription.Name.Contains("DaysTillExpiry")
                                || x.ParameterDescription.Name.Contains("ExpiredDays")))
                {
                    // eDict must be a Dictionary<string, object> keyed by parameter description
                    // name. This cast sits outside the try, so a value of another type ends the
                    // whole update rather than one entry.
                    var searchParameter = (Dictionary<string, object>)eDict;
                    object viewModelValue = null;
                    try
                    {
                        // A name missing from the message leaves that entry unchanged.
                        if (searchParameter.TryGetValue(parameterViewModel.ParameterDescription.Name, out viewModelValue))
                        {
                            if (parameterViewModel is StringSyringeParameterViewModel || parameterViewModel is IntegerSyringeParameterViewModel || parameterViewModel is BooleanSyringeParameterViewModel)
                            {
                                // Example: a null NeedleType value displays "None", while a null
                                // value for a name not in the list stays null.
                                if (this.toolParameterNamesHandlingNullValueToNone.Contains(parameterViewModel.ParameterDescription.Name) && viewModelValue == null)
                                {
                                    parameterViewModel.ParameterValue = "None";
                                }
                                else
                                {
                                    parameterViewModel.ParameterValue = viewModelValue;
                                }
                            }
                            else if (parameterViewModel is EnumerationSyringeParameterViewModel)
                            {
                                // The value must be a boxed int. Any other type throws here and is
                                // caught below, leaving the entry as it was. The index drives the
                                // selection, and GetValueName supplies the display text.
                                var propertiesParam = (int)viewModelValue;
                                ((EnumerationSyringeParameterViewModel)parameterViewModel).ParameterIndex = propertiesParam;
                                parameterViewModel.ParameterValue =
                                    ((EnumerationSyringeParameterViewModel)parameterViewModel).GetValueName(propertiesParam);
                            }
                            else if (parameterViewModel is MachineObjectParameterViewModel)
                            {
                                // References are matched by name among the entry's own choices. If
                                // nothing matches, the value becomes null, which selects "None".
                                var machineRef = ((MachineObjectParameterViewModel)parameterViewModel).EnumValues.FirstOrDefault(
                                    x => x.Name.Equals(viewModelValue));

                                parameterViewModel.ParameterValue = machineRef;
                            }
                            else if (parameterViewModel is QuantitySyringeParameterViewModel)
                            {
                                // Incoming numbers are treated as SI values. They are converted to
                                // the description's unit and paired with the entry's display unit
                                // before SetInitialValue. A null value converts to 0.
                                var quantity = new Quantity(
                                   parameterViewModel.ParameterDescription.Unit.ConvertFromSI(Convert.ToDouble(viewModelValue)),
                                    ((QuantitySyringeParameterViewModel)parameterViewModel).Unit);
                                ((QuantitySyringeParameterViewModel)parameterViewModel).SetInitialValue(quantity);
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        // The error is logged at debug level only, and the loop goes on, so one
                        // bad value does not stop the remaining entries.
                        this.logger.Debug("Tool Status Update error" + exp.Message + " " + parameterViewModel.DisplayName);
                    }
                }

                // Visibility is reapplied because updated values may change which entries should
                // show.
                this.HandlingParameterVisibility(this.smartSyringeParameters);

                this.OnPropertyChanged(() => this.DetailsSmartSyringeParameters);
                this.OnPropertyChanged(() => this.GeneralSmartSyringeParameters);
                // IsOnePage is re-announced even though this method does not change it.
                this.OnPropertyChanged( () => this.IsOnePage);
            }
        }

        /// <summary>
        /// Rebuilds the whole list from objects sent by the server, following the same rules as
        /// LoadModelFromControlConfiguration. Parameter descriptions come from the supplied
        /// description data instead. It never sets toolControlGuid, so it depends on an earlier
        /// load.
        /// </summary>
        private void UpdateToolParameters(MachineObjectData tool, MachineObjectData smartObject, IMachineObjectDescriptionData smartObjectDescription, IMachineObjectDescriptionData toolDescription)
        {
            // A null tool resets to the empty one-page state, like the null branch of the load.
            if (tool == null)
            {
                this.smartSyringeParameters.Clear();
                this.ToolName = string.Empty;
                this.OnPropertyChanged(() => this.DetailsSmartSyringeParameters);
                this.OnPropertyChanged(() => this.GeneralSmartSyringeParameters);
                this.IsOnePage = true;
                this.IsToolInHead = false;
                return;
            }

            this.smartSyringeParameters.Clear();

            this.toolGuid = tool.ObjectId;
            // Reaching here means a tool object exists, so the head is marked occupied. The header
            // reuses the arm label stored by SetHeader.
            this.IsToolInHead = true;

            this.ToolName = tool.Name;
            this.UpdateHeader(this.toolName);

            // With no children the previous IsTemperatureTool value is kept. With children it is
            // true only if one of them has the description name SyringeHeaterDescription.
            if (tool.Children.Any())
            {
                this.IsTemperatureTool = tool.Children.FirstOrDefault(x => x.DescriptionName.Equals("SyringeHeaterDescription")) != null;
            }

            string description = string.Empty;
            // Two-page mode needs both the smart object and its description. Each parameter
            // prefers the same-named description from smartObjectDescription and falls back to its
            // own, and null results from the factory are not added.
            if (smartObject != null && smartObjectDescription != null)
            {
                description = smartObject.DescriptionName;
                this.IsOnePage = false;
                this.isSmart = true;
                foreach (IParameter parameter in smartObject.Parameters)
                {
                    var cDesc = smartObjectDescription.ParameterDescriptions.FirstOrDefault(x => x.Name.Equals(parameter.Name));
                    ISmartSyringeParameter controlParameter;
                    if (cDesc != null)
                    {
                        controlParameter = new SmartSyringeParameterViewModelFactory().Create(description, parameter, cDesc, SmartSyringeGroupEnumeration.Details);
                    }
                    else
                    {
                        controlParameter = new SmartSyringeParameterViewModelFactory().Create(description, parameter, parameter.ParameterDescription, SmartSyringeGroupEnumeration.Details);
                    }

                    if (controlParameter != null)
                    {
                        this.smartSyringeParameters.Add(controlParameter);
                    }
                }

                this.HandleDateParameters(this.smartSyringeParameters);
            }
            else
            {
                this.IsOnePage = true;
                this.isSmart = false;
            }

            // Without a tool description no tool parameters are processed, so only the smart
            // entries are finalised and announced.
            if (toolDescription == null)
            {
                this.HandlingParameterVisibility(this.smartSyringeParameters);

                this.OnPropertyChanged(() => this.DetailsSmartSyringeParameters);
                this.OnPropertyChanged(() => this.GeneralSmartSyringeParameters);
                this.OnPropertyChanged(() => this.IsOnePage);
                return;
            }

            foreach (IParameter parameter in tool.Parameters)
            {
                if (parameter != null)
                {
                    IParameterDescription pDesc = null;
                    pDesc = toolDescription.ParameterDescriptions.FirstOrDefault(x => x.Name.Equals(parameter.Name));
                    // Tool parameters with no matching description in toolDescription are skipped
                    // entirely.
                    if (pDesc != null)
                    {
                        if (!this.isSmart || this.isGeneric || !this.toolParameterNamesNotToShow.Contains(pDesc.Name))
                        {
                            var controlGeneralParameter = this.smartSyringeParameters.FirstOrDefault(x => x.ParameterDescription.Name.Equals(parameter.Name));
                            // This overrides the exact-name match: product number parameters
                            // attach to the first entry whose name contains "ProductNumber". If
                            // none is found the variable is null, and a new general entry is made
                            // below.
                            if (parameter.Name.Equals("SmartSpmeProductNumber") || parameter.Name.Equals("SmartSyringeProductNumber"))
                            {
                                controlGeneralParameter = this.smartSyringeParameters.FirstOrDefault(x => x.ParameterDescription.Name.Contains("ProductNumber"));
                                if (controlGeneralParameter != null)
                                {
                                    controlGeneralParameter.GeneralIndex = pDesc.Sort;
                                    controlGeneralParameter.IsVisibleOnGeneral = true;
                                    controlGeneralParameter.Group = SmartSyringeGroupEnumeration.All;
                                    continue;
                                }
                            }

                            if (controlGeneralParameter != null)
                            {
                                // ReadOnly parameter must be published also in general tab.
                                if (!controlGeneralParameter.IsReadOnly)
                                {
                                    controlGeneralParameter.IsReadOnlyOnGeneral = false;
                                }

                                if (SmartSyringeParameterViewModelFactory.IsVisible(pDesc))
                                {
                                    controlGeneralParameter.GeneralIndex = pDesc.Sort;
                                    controlGeneralParameter.Group = SmartSyringeGroupEnumeration.All;
                                    controlGeneralParameter.IsVisibleOnGeneral = true;
                                }
                            }
                            else
                            {
                                var viewModel = new SmartSyringeParameterViewModelFactory().Create(description, parameter, pDesc, SmartSyringeGroupEnumeration.General);
                                // Here visibility on the general tab follows the created entry's
                                // own IsVisible, not the static description check used in the
                                // load.
                                viewModel.IsVisibleOnGeneral = viewModel.IsVisible;
                                this.smartSyringeParameters.Add(viewModel);
                            }
                        }
                    }
                }
            }

            this.HandlingParameterVisibility(this.smartSyringeParameters);

            this.OnPropertyChanged(()=> this.DetailsSmartSyringeParameters);
            this.OnPropertyChanged(()=> this.GeneralSmartSyringeParameters);
            this.OnPropertyChanged(() => this.IsOnePage);
        }

        /// <summary>
        /// Updates the tool states.
        /// </summary>
        /// <param name="clientPackage">The client package.</param>
        public void Update(ControlCollectorDataPackage clientPackage)
        {
            // The processor received this instance at construction, and the package is passed on
            // unchanged.
            this.toolStatusControlCollectorProcessor.Process(clientPackage);
        }

        /// <summary>
        /// Updates the tool.
        /// </summary>
        /// <param name="tool">The tool.</param>
        /// <param name="smartObject">The smart object.</param>
        /// <param name="description">The description.</param>
        /// <param name="toolDescription">The tool description.</param>
        public void UpdateTool(MachineObjectData tool, MachineObjectData smartObject, IMachineObjectDescriptionData description, IMachineObjectDescriptionData toolDescription)
        {
            // A null tool clears the view without checking which tool controller sent it. The
            // header becomes the stored arm label followed by an empty name, for example "Robot
            // Arm Left - ".
            if (tool == null)
            {
                this.smartSyringeParameters.Clear();
                this.ToolName = string.Empty;
                this.UpdateHeader(this.ToolName);
                this.OnPropertyChanged(() => this.DetailsSmartSyringeParameters);
                this.OnPropertyChanged(() => this.GeneralSmartSyringeParameters);
                this.IsOnePage = true;
                this.IsToolInHead = false;
                return;
            }

            // Tools whose parent is not the recorded tool controller are ignored, which keeps this
            // view on its own robot arm.
            if (!tool.Parent.ObjectId.Equals(this.toolControlGuid))
            {
                return;
            }

            this.UpdateToolParameters(tool, smartObject, description, toolDescription);
        }

        /// <summary>
        /// The header falls back to the plain tool name unless the Location parameter is
        /// RobotArmLeft or RobotArmRight. Example: name "Syringe1" at RobotArmRight gives "Robot
        /// Arm Right - Syringe1". A null location converts to an empty string and matches neither.
        /// </summary>
        private void SetHeader(IMachineObjectData toolMachineObject)
        {
            var toolName = toolMachineObject.Name;
            var locationParam = toolMachineObject.Parameters.FirstOrDefault(
                x => x.ParameterDescription.Name.Equals("Location"));

            this.Header = toolMachineObject.Name;
            if (locationParam != null)
            {
                var toolLocation = Convert.ToString(locationParam.Value);
                if (toolLocation.Equals("RobotArmLeft"))
                {
                    this.locationString = "Robot Arm Left";
                    this.Header = $"Robot Arm Left - {toolName}";
                    return;
                }

                if (toolLocation.Equals("RobotArmRight"))
                {
                    this.locationString = "Robot Arm Right";
                    this.Header = $"Robot Arm Right - {toolName}";
                }
            }
        }

        /// <summary>
        /// Example: locationString "Robot Arm Left" and name "X" give "Robot Arm Left - X"; with no
        /// stored location the result is " - X".
        /// </summary>
        private void UpdateHeader(string toolName)
        {
            this.Header = string.Format("{0} - {1}", this.locationString, toolName);
        }

        private void ShowDetails(object obj)
        {
            // Switches the bound tab flag to the details tab.
            this.IsShowingGeneral = false;
        }

        private void ShowGeneral(object obj)
        {
            // Switches the bound tab flag back to the general tab.
            this.IsShowingGeneral = true;
        }
    }
}
