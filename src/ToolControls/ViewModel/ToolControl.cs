/*
 * Wraps machine object data as view models for grippers, syringes, needles and generic tools,
 * reading named parameters and formatting quantities in display units. It also drives a
 * tool-exchange wizard. The wizard builds a data source from the configuration and picks the
 * tool-handling behavior of the arm that holds the configured tool. It then builds up to three
 * steps plus a hidden terminal step and links them. For Manual and Adapter handling, it connects
 * on a pool thread, and a wait handle holds back the step links until that attempt ends. IsBusy
 * and connecting block step changes and closing, and Invoke marshals work onto the dispatcher
 * captured at construction.
 */
using System;
using System.Linq;
using System.Threading;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;

using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.Exceptions;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Base.Units;
using Telbezo.Palplus.Integration.Controls;
using Telbezo.Palplus.Integration.Driver.Controls;
using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;
using Telbezo.Palplus.Integration.Driver.Implementation.Controls;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects;
using Telbezo.Palplus.PalPlusObjects.Activities;
using Telbezo.Palplus.PalPlusObjects.Specialized.PalSystem;

using NLog;

using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel
{
    /// <summary>
    /// General Type Class for MachineObject based Parameter Representation
    /// </summary>

    public abstract class SyringeType : Driver.Controls.ViewModelBase
    {
        /// <summary>
        /// MachineObject Representation
        /// </summary>
        IMachineObjectData machineObject;

        /// <summary>
        /// Every derived constructor assigns this, and the base Name reads through it, so it must
        /// be set before Name is used.
        /// </summary>
        internal IMachineObjectData MachineObject
        {
            get { return this.machineObject; }
            set { this.machineObject = value; }
        }

        /// <summary>
        /// Only Syringe overrides this with a settable property; setting it on any other kind
        /// throws NotImplementedException.
        /// </summary>
        public virtual bool IsFiber { get { return false; } set { throw new NotImplementedException(); } }

        /// <summary>
        /// The Is* flags let one binding tell the kinds apart; each subclass overrides the one that
        /// fits it.
        /// </summary>
        public virtual bool IsSyringe { get { return false; } }

        public virtual bool IsNeedle { get { return false; } }

        public virtual bool IsGenericTool { get { return false; } }

        public virtual string Name { get { return MachineObject.Name; } }

        /// <summary>
        /// These defaults (NaN and empty strings) let a view bind the same properties on every
        /// kind, even where a kind has no such parameter.
        /// </summary>
        public virtual double SyringeVolumeSI { get { return Double.NaN; } }

        public virtual string SyringeVolume { get { return String.Empty; } }

        public virtual string NeedleLength { get { return String.Empty; } }

        public virtual string ScaleLength { get { return String.Empty; } }

        public virtual string PointStyle { get { return String.Empty; } }

        public virtual string Gauge { get { return String.Empty; } }

        public virtual string FiberType { get { return String.Empty; } }
    }

    /// <summary>
    /// Exposes gripper parameters; none of its getters catch exceptions, so a missing parameter
    /// surfaces to whoever reads the property.
    /// </summary>
    public class GripperTool : SyringeType
    {
        public GripperTool(IMachineObjectData machineObject)
        {
            this.MachineObject = machineObject;
            this.IsCurrent = false;
        }

        public bool IsCurrent { get; set; }

        public override string Name { get { return MachineObject.Name; } }

        public bool MagnetAttachment
        {
            get
            {
                return this.MachineObject.GetValue<bool>("MagneticAttachment");
            }
        }

        public string DefaultGripForce
        {
            get
            {
                // The quantity is held in SI units and is converted to newtons for display; a
                // converted value of 12.5 is shown as "12.5 N".
                var grip = this.MachineObject.GetQuantity("DefaultGripForce");
                return $"{UnitPool.GetUnit("N").ConvertFromSI(grip.ValueSI)} N";
            }
        }

        public string DefaultGripDirection
        {
            get
            {
                var dir = this.MachineObject.GetParameter("DefaultGripDirection");
                // The parameter is an enumeration, so its raw value is turned into the option's
                // display name rather than returned directly.
                return GetEnumOptionName(dir);
            }
        }

        public bool TeachingAllowed
        {
            get
            {
                return this.MachineObject.GetValue<bool>("TeachingAllowed");
            }
        }

        private string GetEnumOptionName(IParameter parameter)
        {
            // The current value is located by its position among the allowed enum values, and that
            // position is then used to look up the option name.
            var enumIndex = parameter.ParameterDescription.EnumValues.IndexOf(parameter.Value);
            return parameter.ParameterDescription.EnumValues.GetEnumOptionName(enumIndex);
        }

        public bool IsSelected { get; set; }

        public override string ToString()
        {
            return $"GripperTool:{Name}";
        }
    }

    public class Syringe : SyringeType
    {
        public Syringe(IMachineObjectData machineObject)
        {
            this.MachineObject = machineObject;
            this.IsCurrent = false;
        }

        /// <summary>
        /// Derived from the settable IsFiber, which starts false, so a Syringe always reports
        /// exactly one of IsSyringe and IsFiber.
        /// </summary>
        public override bool IsSyringe { get { return !IsFiber; } }

        public override bool IsFiber { get; set; }

        public bool IsCurrent { get; set; }

        /// <summary>
        /// Reads the "Name" parameter, which is separate from the inherited Name that comes from
        /// MachineObject.Name. Only a PalException is mapped to an empty string; any other
        /// exception propagates.
        /// </summary>
        public string SyringeType
        {
            get
            {
                try
                {
                    return this.MachineObject.GetValue<string>("Name");
                }
                catch (PalException)
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Converted from SI to microlitres for display. Each Syringe getter catches only
        /// PalException and falls back to the type's neutral value, so one missing parameter does
        /// not break the others.
        /// </summary>
        public override string SyringeVolume
        {
            get
            {
                try
                {
                    var val = this.MachineObject.GetQuantity("SyringeVolume");
                    return $"{UnitPool.GetUnit("µL").ConvertFromSI(val.ValueSI)} µL";
                }
                catch (PalException)
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the raw SI value with no unit conversion. Because the fallback is NaN and NaN
        /// never equals itself, callers must test it with double.IsNaN.
        /// </summary>
        public override double SyringeVolumeSI
        {
            get
            {
                try
                {
                    var val = this.MachineObject.GetQuantity("SyringeVolume");
                    return val.ValueSI;
                }
                catch (PalException)
                {
                    return Double.NaN;
                }
            }
        }

        /// <summary>
        /// Converted from SI to millimetres, the same way as ScaleLength below.
        /// </summary>
        public override string NeedleLength
        {
            get
            {
                try
                {
                    var val = this.MachineObject.GetQuantity("NeedleLength");
                    return $"{UnitPool.GetUnit("mm").ConvertFromSI(val.ValueSI)} mm";
                }
                catch (PalException)
                {
                    return String.Empty;
                }
            }
        }

        public override string ScaleLength
        {
            get
            {
                try
                {
                    var val = this.MachineObject.GetQuantity("ScaleLength");
                    return $"{UnitPool.GetUnit("mm").ConvertFromSI(val.ValueSI)} mm";
                }
                catch (PalException)
                {
                    return String.Empty;
                }
            }
        }

        public override string PointStyle
        {
            get
            {
                try
                {
                    return this.MachineObject.GetValue<string>("PointStyle");
                }
                catch (PalException)
                {
                    return String.Empty;
                }
            }
        }

        public override string Gauge
        {
            get
            {
                try
                {
                    return this.MachineObject.GetValue<string>("Gauge");
                }
                catch (PalException)
                {
                    return string.Empty;
                }
            }
        }

        public override string FiberType
        {
            get
            {
                try
                {
                    return this.MachineObject.GetValue<string>("FiberType");
                }
                catch (PalException)
                {
                    return string.Empty;
                }
            }
        }

        public override string ToString()
        {
            return $"Syringe:{Name}";
        }

        public bool IsSelected { get; set; }
    }

    /// <summary>
    /// Unlike Syringe, the Needle getters have no try/catch, so a missing parameter surfaces as an
    /// exception during binding.
    /// </summary>
    public class Needle : SyringeType
    {
        public Needle(IMachineObjectData machineObject)
        {
            this.MachineObject = machineObject;
            this.IsCurrent = false;
        }

        public override bool IsNeedle { get { return true; } }

        public bool IsCurrent { get; set; }

        /// <summary>
        /// Reads the "Name" parameter, not the inherited MachineObject.Name.
        /// </summary>
        public string NeedleType
        {
            get
            {
                return this.MachineObject.GetValue<string>("Name");
            }
        }

        public override string NeedleLength
        {
            get
            {
                var val = this.MachineObject.GetQuantity("NeedleLength");
                return $"{UnitPool.GetUnit("mm").ConvertFromSI(val.ValueSI)} mm";
            }
        }

        public override string PointStyle
        {
            get
            {
                return this.MachineObject.GetValue<string>("PointStyle");
            }
        }

        public override string Gauge
        {
            get
            {
                return this.MachineObject.GetValue<string>("Gauge");
            }
        }

        public override string ToString()
        {
            return $"Needle:{Name}";
        }
    }

    /// <summary>
    /// Exposes a generic tool's enumeration parameters as option display names.
    /// </summary>
    public class GenericTool : SyringeType
    {
        public GenericTool(IMachineObjectData machineObject)
        {
            this.MachineObject = machineObject;
            this.IsCurrent = false;
        }

        public override bool IsGenericTool { get { return true; } }


        public bool IsCurrent { get; set; }

        /// <summary>
        /// This is an enumeration parameter, so it is returned as the selected option's label, not
        /// as a boolean.
        /// </summary>
        public string PlungerPresent
        {
            get
            {
                var plungerPresent =
                    this.MachineObject.GetParameter("PlungerPresent");
                return GetEnumOptionName(plungerPresent);
            }
        }

        public string DriveWHomingDirection
        {
            get
            {
                var driveWHoming =
                    this.MachineObject.GetParameter("DriveWHomingDirection");
                return GetEnumOptionName(driveWHoming);
            }
        }

        public string GenericToolType
        {
            get
            {
                return this.MachineObject.GetValue<string>("Name");
            }
        }

        public override string ToString()
        {
            return $"GenericTool:{Name}";
        }

        /// <summary>
        /// Same lookup as GripperTool's helper: finds the position of the current value among the
        /// enum values, then returns that option's name.
        /// </summary>
        private string GetEnumOptionName(IParameter parameter)
        {
            var enumIndex = parameter.ParameterDescription.EnumValues.IndexOf(parameter.Value);
            return parameter.ParameterDescription.EnumValues.GetEnumOptionName(enumIndex);
        }

    }


    /// <summary>
    /// Control viewmodel 
    /// </summary>
    public class SyringeExchangeSourceViewModel : ControlViewModelBase<SyringeExchangeConfiguration>
    {

        /// <summary>
        /// Stays null until LoadModelFromControlConfiguration runs. IsConnected guards against
        /// null, but Connect and Disconnect use it directly, so loading must come first.
        /// </summary>
        private IControlDataSource dataSource;

        public event EventHandler ToolInfoUpdatedHandler;
     
        /// <summary>
        /// Copying the delegate to a local means an unsubscribe between the null check and the call
        /// cannot leave a null to invoke.
        /// </summary>
        protected virtual void OnToolInfoUpdatedHandler(EventArgs e)
        {
            var handler = ToolInfoUpdatedHandler;
            if (handler != null) { handler(this, e); }
        }

        public bool IsConnected => this.dataSource != null && this.dataSource.IsConnected;

        /// <summary>
        /// Called on a pool thread from StartConnect; the exception for an existing connection is
        /// caught there and turned into a status message.
        /// </summary>
        public void Connect()
        {
            if (IsConnected)
            {
                throw new PalInvalidOperationException("Already connected");
            }
            this.dataSource.Connect();
        }

        public void Disconnect()
        {
            this.dataSource.Disconnect();
        }

        /// <summary>
        /// Captures the dispatcher of the constructing thread, and Invoke later marshals work onto
        /// that thread, so the view model has to be created on the UI thread.
        /// </summary>
        public SyringeExchangeSourceViewModel() 
        {
            this.HasFinished = false;
            CloseCommand = new DelegateCommand(CloseWizard, o => CanCloseWizard);
            dispatcher = Dispatcher.CurrentDispatcher;
        }

        public bool HasFinished { get; internal set; }

        /// <summary>
        /// Re-queried through CloseCommand.RaiseCanExecuteChanged, which runs whenever IsBusy is
        /// set.
        /// </summary>
        public bool CanCloseWizard
        {
            get { return !this.IsBusy && !this.connecting; }
        }

        /// <summary>
        /// Checks the busy and connecting state again because the command can still run after that
        /// state has changed since CanExecute was last queried.
        /// </summary>
        private void CloseWizard(object arg2)
        {
            if (this.IsBusy || this.connecting)
            {
                return;
            }
            this.BeginClose(null);
        }

        private bool _isToolEnabled = true;

        private bool isBusy;
        /// <summary>
        /// Starts signaled, so a WaitOne while no connection attempt is running returns at once.
        /// </summary>
        private readonly ManualResetEvent _connectionProcessWaitHandle = new ManualResetEvent(true);

        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }
            set
            {
                // IsBusy is set from pool threads in StartConnect, so the can-execute refresh is
                // dispatched to the UI thread rather than raised in place.
                this.isBusy = value;
                RaiseStepsCanExecuteChanged(true);
                OnPropertyChanged(() => IsBusy);
            }
        }

        /// <summary>
        /// Writing this public field directly skips the activation logic in the CurrentStep setter.
        /// </summary>
        public SyringeExchangeStepViewModel _currentStep;


        /// <summary>
        /// Current Step View Model
        /// </summary>
        public SyringeExchangeStepViewModel CurrentStep
        {
            get { return this._currentStep; }
            // While a step is active and busy, assignments are ignored. The first assignment, made
            // while no step is set yet, always goes through, even if StartConnect has already set
            // IsBusy.
            set
            {
                if (this._currentStep != null && IsBusy)
                {
                    return;
                }
                // Kept so that a failed activation can fall back to the step the user came from.
                var previouseStep = this._currentStep;
                this._currentStep = value;
                if (this._currentStep != null)
                {
                    IsBusy = true;
                    // Clears any exception left from an earlier attempt, so the check in the
                    // callback only sees this activation.
                    this._currentStep.ExceptionOccured = null;
                    // The callback runs when the step's activation finishes. It resets all three
                    // steps' IsActive flags and clears IsBusy before deciding whether to fall
                    // back.
                    this._currentStep.BeginActivatePage(() =>
                    {
                        _step1.IsActive = false;
                        _step2.IsActive = false;
                        _step3.IsActive = false;
                        IsBusy = false;

                        if (this._currentStep.ExceptionOccured != null)
                        {
                            // IsBusy is already false here, so this nested assignment passes the
                            // guard and activates the previous step again. For example, if Step2's
                            // move to the exchange position fails, the wizard goes back to Step1.
                            this.CurrentStep = previouseStep;
                        }

                        this._currentStep.IsActive = true;
                        OnPropertyChanged(() => CurrentStep);
                    });
                }
            }
        }

        public string _status;
        
        /// <summary>
        /// Set from pool threads and from step actions alike, so change notification is raised on
        /// whichever thread wrote the value.
        /// </summary>
        public string MessageState
        {
            get { return this._status; }
            set
            {
                this._status = value;
                OnPropertyChanged(() => MessageState);
            }
        }

        /// <summary>
        /// Tool enabled
        /// </summary>
        public bool IsToolEnabled
        {
            get { return this._isToolEnabled; }
            // Step3 must already exist, so this can only be disabled after loading. When disabled,
            // Step3 shows the read-only text, has no next link, and re-queries its Next command.
            set
            {
                this._isToolEnabled = value;
                if (!this._isToolEnabled)
                {
                    Step3.Text = Resources.ControlsResources.ToolConfiguration_InfoTextReadonly;
                    Step3.NextLinkText = null;
                    Step3.NextCommand.RaiseCanExecuteChanged();
                }
                OnPropertyChanged(() => IsToolEnabled);
            }
        }

        /// <summary>
        /// Public fields backing Step1 to Step3; the CurrentStep callback writes their IsActive
        /// flags through these fields.
        /// </summary>
        public SyringeExchangeStepViewModel _step1;
        public SyringeExchangeStepViewModel _step2;
        public SyringeExchangeStepViewModel _step3;
        /// <summary>
        /// A fourth step that is never exposed through a property. Its activation runs
        /// FinalStepCompleted, and BeginClose reuses it as the close path.
        /// </summary>
        private SyringeExchangeStepViewModel terminalStep;

        /// <summary>
        /// Wizard Step1 View Model
        /// </summary>
        public SyringeExchangeStepViewModel Step1
        {
            get { return this._step1; }
            set
            {
                this._step1 = value;
                OnPropertyChanged(() => Step1);
            }
        }

        /// <summary>
        /// Wizard Step2 View Model
        /// </summary>
        public SyringeExchangeStepViewModel Step2
        {
            get { return this._step2; }
            set
            {
                this._step2 = value;
                OnPropertyChanged(() => Step2);
            }
        }

        /// <summary>
        /// Wizard Step3 View Model
        /// </summary>
        public SyringeExchangeStepViewModel Step3
        {
            get { return this._step3; }
            set
            {
                this._step3 = value;
                OnPropertyChanged(() => Step3);
            }
        }

        /// <summary>
        /// Wizard Close Command to stop all processes
        /// </summary>
        public DelegateCommand CloseCommand
        {
            get;
            private set;
        }


        private readonly Dispatcher dispatcher;
        internal bool connecting;

        protected internal override void SaveModelIntoControlConfiguration()
        {
        }

        /// <summary>
        /// Taken from the configuration on load, and replaced by the reloaded robot after Step3
        /// reads the tool information.
        /// </summary>
        internal Robot Robot { get; private set; }

        /// <summary>
        /// Gets if the tool is on changing position
        /// </summary>
        private bool isOnExchangePosition;

        /// <summary>
        /// Tool handling behavior of the arm the selected tool is assigned to
        /// </summary>
        internal ToolHandlingBehavior ToolHandlingForChoosenArm { get; private set; }

        /// <summary>
        /// Sets connecting and IsBusy on the caller's thread before queuing the work, so
        /// CanCloseWizard is false from this point on.
        /// </summary>
        private void StartConnect()
        {
            this.connecting = true;
            IsBusy = true;
            // The handle starts signaled. It is reset here, before any waiter is queued, and set
            // again in the finally block, so a waiting thread is released on success and on
            // failure alike.
            this._connectionProcessWaitHandle.Reset();
            ThreadPool.QueueUserWorkItem(o =>
            {
                // Runs on a pool thread, so every MessageState write in this delegate raises
                // change notification off the UI thread.
                MessageState = Resources.ControlsResources.ToolConfiguration_MessageStateConnecting;

                try
                {
                    Connect();
                    MessageState = Resources.ControlsResources.ToolConfiguration_MessageStateConnected;
                }
                catch (Exception ex)
                {
                    // The failure is not rethrown. Later step actions check IsConnected and show
                    // the not-connected message instead.
                    MessageState = Resources.ControlsResources.ToolConfiguration_MessageStateConnectionFailed + ex.Message;
                }
                finally
                {
                    this.connecting = false;
                    IsBusy = false;
                    this._connectionProcessWaitHandle.Set();
                }
            });
        }

        /// <summary>
        /// Set once OnFinalStateDone has fired, so the callback fires at most once and BeginClose
        /// does not run the terminal activation again.
        /// </summary>
        bool closed;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// In offline simulation, ToolConfiguration is cast to OfflineControlConfiguration, so any
        /// other type throws InvalidCastException. Otherwise a remote data source is built from the
        /// configured host address.
        /// </summary>
        protected internal override void LoadModelFromControlConfiguration()
        {
            if (ControlConfiguration.IsOfflineSimulation)
            {
                this.dataSource = ((OfflineControlConfiguration)ControlConfiguration.ToolConfiguration).GetControlOfflineDataSource();
            }
            else
            {
                this.dataSource = new RemoteConnectionDataSource(ControlConfiguration.HostAddress.TransportProtocol)
                {
                    Host = ControlConfiguration.HostAddress.Host,
                    Port = ControlConfiguration.HostAddress.Port
                };
            }

            Robot = ControlConfiguration.ToolConfiguration.Robot;
            // Defaults to the left arm's behavior. The right arm's behavior is used only when the
            // right arm has a tool reference whose address equals the configured tool.
            ToolHandlingForChoosenArm = Robot.ToolHandlingLeft;

            if (Robot.RightArm != null && Robot.RightArm.ToolReference != null)
            {
                // Object.Equals tolerates null on either side, so an address or tool that is null
                // simply fails to match.
                if (Object.Equals(Robot.RightArm.ToolReference.Address, ControlConfiguration.ToolConfiguration.Tool))
                {
                    ToolHandlingForChoosenArm = Robot.ToolHandlingRight;
                }
            }


            // Builds the steps for each behavior. Automatic gets two bare steps and no connection.
            // Manual gets three steps with actions. Adapter gets two steps with syringe texts and
            // images. Any other value builds nothing here and is rejected by the second switch.
            switch (ToolHandlingForChoosenArm)
            {
                case ToolHandlingBehavior.Automatic:
                    logger.Debug("ToolHandlingBehavior.Automatic");
                    Step1 = new SyringeExchangeStepViewModel(this);
                    Step2 = new SyringeExchangeStepViewModel(this);
                    break;
                case ToolHandlingBehavior.Manual:
                    logger.Debug("ToolHandlingBehavior.Manual");
                    Step1 = new SyringeExchangeStepViewModel(this)
                    {
                        StepNo = 1,
                        IsActive = false,
                        Text = Resources.TerminalResources.InfoText_ChangeToolManually,
                        NextLinkText = Resources.ControlsResources.ToolConfiguration_ButtonTextMove,
                        Data = Resources.ResourcesWpfMapper.MoveExchangePosition_Large
                    };

                    Step2 = new SyringeExchangeStepViewModel(this)
                    {
                        StepNo = 2,
                        IsActive = false,
                        Text = Resources.TerminalResources.InfoText_ChangeToolManuallyBasic,
                        NextLinkText = Resources.ControlsResources.ToolConfiguration_ButtonTextNext,
                        PreviousLinkText = Resources.ControlsResources.ToolConfiguration_ButtonTextPrevious,
                        Data = Resources.ResourcesWpfMapper.ChangeToolRsi_Large,
                        ActivatePageAction = () => MoveToExchangePosition()
                    };


                    Step3 = new SyringeExchangeStepViewModel(this)
                    {
                        StepNo = 3,
                        IsActive = false,
                        Text = Resources.ControlsResources.ToolConfiguration_InfoText,
                        NextLinkText = Resources.ControlsResources.ToolConfiguration_ButtonTextOk,
                        PreviousLinkText = Resources.ControlsResources.ToolConfiguration_ButtonTextPrevious,
                        ActivatePageAction = () => HomeRSIRobotAndReadToolInformation()
                    };
                    // A connection is started only for Manual and Adapter; Automatic never calls
                    // StartConnect here.
                    StartConnect();
                    break;
                case ToolHandlingBehavior.Adapter:
                    logger.Debug("ToolHandlingBehavior.Adapter");
                    Step1 = new SyringeExchangeStepViewModel(this)
                    {
                        StepNo = 1,
                        IsActive = false,
                        Text = Resources.TerminalResources.InfoText_ChangeToolManually,
                        NextLinkText = Resources.ControlsResources.ToolConfiguration_ButtonTextMove,
                        Data = Resources.ResourcesWpfMapper.MoveExchangePosition_Large
                    };

                    Step2 = new SyringeExchangeStepViewModel(this)
                    {
                        StepNo = 2,
                        IsActive = false,
                        Text = Resources.TerminalResources.InfoText_ChangeSyringeSimple,
                        NextLinkText = Resources.ControlsResources.ToolConfiguration_ButtonTextNext,
                        PreviousLinkText = Resources.ControlsResources.ToolConfiguration_ButtonTextPrevious,
                        Data = Resources.ResourcesWpfMapper.ChangeSyringeLsi_Large,
                        ActivatePageAction = () => MoveToExchangePosition()
                    };
                    StartConnect();
                    break;
            }

            // Step3 is only built above for Manual, so Automatic and Adapter get this plain
            // version with no activation action, which means no homing and no tool reload.
            if (Step3 == null)
            {
                Step3 = new SyringeExchangeStepViewModel(this)
                {
                    StepNo = 3,
                    IsActive = false,
                    Text = Resources.ControlsResources.ToolConfiguration_InfoText,
                    NextLinkText = Resources.ControlsResources.ToolConfiguration_ButtonTextOk,
                    PreviousLinkText = Resources.ControlsResources.ToolConfiguration_ButtonTextPrevious,
                        
                };
            }

            // Marked as the final step; activating it runs FinalStepCompleted.
            terminalStep = new SyringeExchangeStepViewModel(this)
            {
                    StepNo = 4,
                    IsFinalStep = true,
                    IsActive = false,
                    ActivatePageAction = () => FinalStepCompleted()
             };

            switch (ToolHandlingForChoosenArm)
            {
                case ToolHandlingBehavior.Automatic:
                    // Automatic skips the move steps: Step3 is activated at once and leads
                    // straight to the terminal step.
                    CurrentStep = Step3;
                    CurrentStep.NextPage = terminalStep;
                    break;
                case ToolHandlingBehavior.Manual:
                case ToolHandlingBehavior.Adapter:
                    // Until the connection attempt ends, Step1 has no next link or next page, so
                    // the user cannot move on to the exchange position.
                    Step1.NextLinkText = "";
                    Step1.NextPage = null;
                    OnPropertyChanged(() => Step1);
                    // This worker blocks on the handle, then links all the pages. The handle is
                    // also set after a failed connect, so the pages are linked either way, and the
                    // step actions then report that the robot is not connected.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        _connectionProcessWaitHandle.WaitOne();
                        Step1.NextLinkText = Resources.ControlsResources.ToolConfiguration_ButtonTextMove;
                        Step1.NextPage = Step2;
                        OnPropertyChanged(() => Step1);

                        Step2.NextPage = Step3;
                        Step2.PreviousPage = Step1;
                        OnPropertyChanged(() => Step2);

                        Step3.PreviousPage = Step2;
                        Step3.NextPage = terminalStep;
                        OnPropertyChanged(() => Step3);
                        RaiseStepsCanExecuteChanged(true);
                    });
                    // Raised directly on the current thread; the worker above dispatches its own
                    // refresh once linking is done.
                    RaiseStepsCanExecuteChanged(false);
                    terminalStep.NextCommand.RaiseCanExecuteChanged();
                    terminalStep.PreviousCommand.RaiseCanExecuteChanged();
                    CurrentStep = Step1;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Step3's action in Manual mode. It homes the robot, then reloads the tool configuration
        /// through the connected machine data service and announces that the tool information
        /// changed.
        /// </summary>
        private void HomeRSIRobotAndReadToolInformation()
        {
            if (!IsConnected)
            {
                MessageState = Resources.ControlsResources.ToolConfiguration_MessageStateNotConnected;
                return;
            }
            HomeRobot();
            var dataService = this.dataSource.GetServices().GetService<IMachineDataService>();
            var arm = Robot.GetArmFromControllerOrMountedTool(ControlConfiguration.ToolConfiguration.ToolData.ObjectId);

            Exception theException = null;
            // The reload runs on the dispatcher thread. Its exception is captured inside the
            // delegate and rethrown after Invoke returns, so the failure surfaces on the thread
            // running the step action.
            this.Invoke(() =>
            {
                try
                {
                    Robot = ControlConfiguration.ToolConfiguration.ReloadWithGivenDatasource(arm, dataService);
                }
                catch (Exception e)
                {
                    theException = e;
                }
            });
            if (theException != null)
            {
                throw theException;
            }
            OnToolInfoUpdatedHandler(EventArgs.Empty);
        }

        /// <summary>
        /// With dispatch true the refresh goes through Invoke; with false it runs in place. The
        /// null checks matter because Adapter calls StartConnect, which sets IsBusy, before Step3
        /// has been created.
        /// </summary>
        internal void RaiseStepsCanExecuteChanged(bool dispatch)
        {
            var raise = new Action(() =>
            {
                if (Step1 != null)
                {
                    Step1.NextCommand.RaiseCanExecuteChanged();
                    Step1.PreviousCommand.RaiseCanExecuteChanged();
                }
                if (Step2 != null)
                {
                    Step2.NextCommand.RaiseCanExecuteChanged();
                    Step2.PreviousCommand.RaiseCanExecuteChanged();
                }
                if (Step3 != null)
                {
                    Step3.NextCommand.RaiseCanExecuteChanged();
                    Step3.PreviousCommand.RaiseCanExecuteChanged();
                }
                CloseCommand.RaiseCanExecuteChanged();
            });
            if (!dispatch)
            {
                raise();
                return;
            }
            this.Invoke(raise);
        }

        /// <summary>
        /// From a foreign thread this blocks until the action has run on the dispatcher thread; on
        /// the dispatcher thread itself it runs inline.
        /// </summary>
        internal void Invoke(Action raise)
        {
            if (this.dispatcher != null && !this.dispatcher.CheckAccess())
            {
                this.dispatcher.Invoke(DispatcherPriority.Normal, raise); return;
            }
            raise();
        }

        /// <summary>
        /// Used by Step3 in Manual mode and by the terminal step in Manual and Adapter modes. If
        /// the arm was left at the exchange position, the W drive axis is homed first, then the arm
        /// moves home, then plausibility checks run.
        /// </summary>
        private void HomeRobot()
        {
            if (!IsConnected)
            {
                MessageState = Resources.ControlsResources.ToolConfiguration_MessageStateNotConnected;
                return;
            }
            try
            {
                var helper = new ActivityExecutorHelper(this.dataSource.GetServices());
                var arm = Robot.GetArmFromControllerOrMountedTool(ControlConfiguration.ToolConfiguration.ToolData.ObjectId);

                HomeAxisUtility homeActivity = helper.Create<HomeAxisUtility>();
                // Targets the first child whose description name starts with "DriveW"; when no
                // child matches, null is assigned.
                homeActivity.MachineObject.Value = arm.Arm.Children.FirstOrDefault(c => c.DescriptionName.StartsWith("DriveW"));

                MoveToHomeUtility homeRobot = helper.Create<MoveToHomeUtility>();
                homeRobot.MachineObject.Value = arm.Arm.GetReference();

                // Both activities run in one session opened for the arm's orientation.
                using (var session = helper.BeginSession(arm.Orientation, "Syringe Exchange Wizard"))
                {
                    if (this.isOnExchangePosition)
                    {
                        MessageState = Resources.ControlsResources.ToolConfiguration_MessageStateHomingAxis;
                        // Calling End right after Begin makes each activity finish before the next
                        // one starts.
                        session.EndExecuteActivity(session.BeginExecuteActivity(homeActivity, null));
                        // Cleared only after the axis homing completes; if it throws, the flag
                        // stays true and the next HomeRobot call homes the axis again.
                        this.isOnExchangePosition = false;
                    }

                    MessageState = Resources.ControlsResources.ToolConfiguration_MessageStateMovingHome;
                    session.EndExecuteActivity(session.BeginExecuteActivity(homeRobot, null));
                }
                this.dataSource.GetServices().GetService<IMachineExecutionService>().ExecutePlausibilityChecks();
            }
            finally
            {
                // Written even when an exception propagates, replacing the progress message with
                // the homed message.
                MessageState = Resources.ControlsResources.ToolConfiguration_MessageStateHomedRobot;
            }
        }

        /// <summary>
        /// Step2's action in Manual and Adapter modes. It moves the arm that holds the tool to the
        /// eject position and clears the status text afterwards.
        /// </summary>
        private void MoveToExchangePosition()
        {
            if (!IsConnected)
            {
                MessageState = Resources.ControlsResources.ToolConfiguration_MessageStateNotConnected;
                return;
            }
            var helper = new ActivityExecutorHelper(this.dataSource.GetServices());
            var arm = Robot.GetArmFromControllerOrMountedTool(ControlConfiguration.ToolConfiguration.ToolData.ObjectId);
            MoveToEjectPositionUtility activity = helper.Create<MoveToEjectPositionUtility>();
            activity.MachineObject.Value = arm.Arm.GetReference();
            try
            {
                MessageState = Resources.ControlsResources.ToolConfiguration_MessageStateMovingExchangePosition;
                helper.ExecuteActivity(activity, arm.Orientation, "Syringe Exchange Wizard");
            }
            finally
            {
                MessageState = "";
            }
            // Reached only when the move succeeds; an exception skips it, so HomeRobot will not
            // try to home the W drive axis.
            this.isOnExchangePosition = true;
        }

        /// <summary>
        /// Sets IsClosing first, so any later BeginClose returns at once.
        /// </summary>
        private void FinalStepCompleted()
        {
            this.IsClosing = true;

            // Automatic mode moved nothing, so only Manual and Adapter send the robot home before
            // finishing.
            switch (ToolHandlingForChoosenArm)
            {
                case ToolHandlingBehavior.Automatic:
                    break;
                case ToolHandlingBehavior.Manual:
                case ToolHandlingBehavior.Adapter:
                    HomeRobot();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Passes HasFinished, which the constructor sets to false and which only internal code
            // can change.
            if (!closed && OnFinalStateDone != null)
            {
                this.closed = true;
                OnFinalStateDone(HasFinished);
            }
        }

        public bool IsClosing { get; set; }
        public Action<bool> OnFinalStateDone { get; set; }

        /// <summary>
        /// Close window
        /// </summary>
        /// <param name="closedAction"></param>
        internal void BeginClose(Action closedAction)
        {
            // Closing is refused while busy. Otherwise the wizard marks itself closing and busy,
            // and then runs the terminal step's activation, which homes the robot where needed.
            // The callback, disconnect and IsBusy reset run in the completion action handed to
            // BeginActivatePage, as in the CurrentStep setter.
            if (IsClosing)
            {
                return;
            }

            if (this.IsBusy)
            {
                throw new InvalidOperationException("The Wizard is busy and cannot be closed!");
            }

            this.IsClosing = true;
            this.IsBusy = true;

            if (!this.closed)
            {

                var ac = new Action(() =>
                {
                    if (closedAction != null)
                    {
                        closedAction();
                    }
                    if (IsConnected)
                    {
                        Disconnect();
                    }
                    this.IsBusy = false;
                });

                if (this.terminalStep != null)
                {
                    this.terminalStep.IsFinalStep = false;
                    this.terminalStep.BeginActivatePage(ac);
                }
                else if (closedAction != null)
                {
                    // Before loading there is no terminal step, so the caller's action runs
                    // directly without any homing or disconnect.
                    closedAction();
                }
            }
        }

        /// <summary>
        /// Raises change notifications for all three step properties so that bindings re-read the
        /// steps' texts and links.
        /// </summary>
        internal void NotifyPagesChanges()
        {
            OnPropertyChanged(() => Step1);
            OnPropertyChanged(() => Step2);
            OnPropertyChanged(() => Step3);
        }
    }
}
