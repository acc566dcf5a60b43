namespace Telbezo.Palplus.Integration.Controls.ToolControls
{
    using System;

    /// <summary>
    /// implements <see cref="EventArgs"/> for dialog results on success or on cancel)
    /// </summary>
    public class WPFDialogResultEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// to store the result of the wpfdialog
        /// </summary>
        private bool? result;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// constructor public <see cref="WPFDialogResultEventArgs"/> class.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        public WPFDialogResultEventArgs(bool result)
        {
            // The constructor accepts only true or false. Result becomes null only if a handler
            // sets it.
            this.result = result;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// gets or sets the dialog results
        /// </summary>
        public bool? Result
        {
            get
            {
                return this.result;
            }

            // Writable, so a handler can override the result it was given.
            set
            {
                this.result = value;
            }
        }

        #endregion
    }
}
