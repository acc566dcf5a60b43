/*
 * Models one step of the syringe exchange wizard. Steps link to each other through NextPage and
 * PreviousPage and share a SyringeExchangeSourceViewModel that holds the current step, busy and
 * finished state and a message. The Next and Previous commands move the shared model's CurrentStep
 * and are disabled while the model is busy. BeginActivatePage runs the step's activation work on a
 * thread pool thread and reports failures through the model's message and a message box. It
 * signals a wait handle and a callback when done. A final step marks the model finished once it
 * activates without error.
 */
using System;
using System.Threading;
using Telbezo.Palplus.Base.Units;
using Telbezo.Palplus.Integration.Driver.Controls;
using NLog;
using System.Waf.Applications;
using System.Windows;
using Telbezo.Palplus.Integration.Driver.Controls.ToolConfigurations;
using Telbezo.Palplus.Resources;

namespace Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel
{
    public class SyringeExchangeStepViewModel : ViewModelBase
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private readonly SyringeExchangeSourceViewModel model;
        private bool canGoNextPage;
        /// <summary>
        /// This is a public backing field; writing it directly bypasses the IsActive change
        /// notification.
        /// </summary>
        public bool isActive;
        private string _text;

        public bool IsFinalStep { get; set; }

        public bool IsSmartToolConfiguration { get; set; }

        /// <summary>
        /// Holds the last activation failure; a later successful activation does not clear it.
        /// </summary>
        public Exception ExceptionOccured { get; set; }

        /// <summary>
        /// Returns at once with an unsignalled ManualResetEvent while the work runs on the thread
        /// pool. The finally block sets the event and runs the callback on every path, including
        /// the early return after an error. Example: ActivatePageAction throws, so ExceptionOccured
        /// is set and a message box is shown on the pool thread. IsActive stays false, and the
        /// event is set only after the user dismisses the box.
        /// </summary>
        public WaitHandle BeginActivatePage(Action callback)
        {
            var syncToken = new ManualResetEvent(false);
            ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        if (ActivatePageAction != null)
                        {
                            try
                            {
                                logger.Debug("ActivatePageAction");
                                ActivatePageAction();
                            }
                            catch (Exception ex)
                            {
                                ExceptionOccured = ex;
                                logger.Debug("ActivatePageAction Error {0}", ex.Message);
                                // The no-tool case is recognised by comparing the exception
                                // message with the shared constant. It gets a localised text and
                                // header instead of the raw message.
                                if (ex.Message == ToolUpdateConfiguration.ERROR_NOTOOL)
                                {
                                    model.MessageState = ControlsResources.ToolConfiguration_Error_NoTool;
                                    System.Windows.Forms.MessageBox.Show(ControlsResources.ToolConfiguration_Error_NoTool, ControlsResources.ToolConfiguration_Error_NoTool_Header, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                }
                                else
                                {
                                    model.MessageState = ex.Message;
                                    System.Windows.Forms.MessageBox.Show(ex.Message, "Page Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                }
                                // Returning here skips IsActive and the finished flag, so a failed
                                // activation leaves the step inactive.
                                return;
                            }
                        }
                        IsActive = true;
                        // Only a step flagged as final sets the model's finished state; GoNextPage
                        // and GoPreviousPage clear it again.
                        if (IsFinalStep)
                        {
                            model.HasFinished = true;
                        }
                    }
                    finally
                    {
                        syncToken.Set();

                        if (callback != null)
                        {
                            callback();
                        }
                    }
                });
            return syncToken;
        }
        /// <summary>
        /// Optional work run when the page is activated. When it is null, activation only marks the
        /// step active.
        /// </summary>
        internal Action ActivatePageAction { get; set; }

        public SyringeExchangeStepViewModel(SyringeExchangeSourceViewModel model)
        {
            IsSmartToolConfiguration = false;
            IsFinalStep = false;
            IsActive = false;
            this.model = model;
            // The can-execute lambdas read the properties afresh each time the command is queried,
            // so they reflect the current busy state and links.
            this.NextCommand = new DelegateCommand(GoNextPage, _ => this.CanGoNextPage);
            this.PreviousCommand = new DelegateCommand(GoPreviousPage, _ => this.CanGoPreviousPage);
        }
        
        public SyringeExchangeStepViewModel NextPage { get; internal set; }

        public DelegateCommand NextCommand { get; private set; }

        /// <summary>
        /// Normal steps derive this from their link text and next page. The value given to the setter only counts
        /// while IsSmartToolConfiguration is true.
        /// </summary>
        public bool CanGoNextPage
        {
            get
            {
                if (model.IsBusy)
                    return false;
                // Example: a normal step with NextLinkText "Next" and a NextPage set can advance.
                // Empty link text or a null NextPage disables Next whatever value was stored.
                if (!IsSmartToolConfiguration)
                {
                    return !string.IsNullOrEmpty(NextLinkText) && NextPage != null;
                }
                return canGoNextPage;
            }
            set { canGoNextPage = value; }
        }

        /// <summary>
        /// Busy is checked again at execution time as well as in CanGoNextPage. After the switch,
        /// an empty property name is raised on the new step so bindings refresh all of its
        /// properties.
        /// </summary>
        private void GoNextPage(object arg2)
        {
            if (model.IsBusy)
                return;
            // Moving to another step clears the finished flag; BeginActivatePage sets it again for
            // a final step.
            model.HasFinished = false;
            model.CurrentStep = NextPage;
            logger.Debug("Next Page called.");
            model.CurrentStep.OnPropertyChanged(string.Empty);
        }

        public bool CanGoPreviousPage
        {
            get
            {
                if (model.IsBusy)
                    return false;
                return !string.IsNullOrEmpty(PreviousLinkText) && PreviousPage != null;
            }
        }
        
        /// <summary>
        /// Unlike GoNextPage, no property refresh is raised on the step being moved to.
        /// </summary>
        private void GoPreviousPage(object arg2)
        {
            if (model.IsBusy)
                return;
            model.HasFinished = false;
            model.CurrentStep = PreviousPage;
        }

        public SyringeExchangeStepViewModel PreviousPage { get; set; }
        public DelegateCommand PreviousCommand { get; private set; }
                
        public int StepNo { get; set; }
        
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                this.OnPropertyChanged(() => this.Text);
            }
        }
        
        public object Data { get; set; }
        
        public string NextLinkText{ get; set;}

        public string PreviousLinkText{ get; set;}
        
        /// <summary>
        /// The setter raises a change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                this.isActive = value;
                this.OnPropertyChanged(() => IsActive);
            }
        }


      
    }
}
