namespace Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel
{
    using Telbezo.Palplus.Integration.Driver.Controls;

    /// <summary>
    ///     The NeedleGuideTypeOption
    /// </summary>
    public class NeedleGuideTypeOption : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NeedleGuideTypeOption"/> class.
        /// </summary>
        /// <param name="name"> The name. </param>
        /// <param name="value">
        /// The value.
        /// </param>
        public NeedleGuideTypeOption(string name, int value)
        {
            // Both values can be reassigned later. As auto-properties they raise no change notice
            // from this class.
            this.Name = name;
            this.OptionValue = value;
        }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Gets or sets the Option value.
        /// </summary>
        public int OptionValue { get; set; }

        /// <summary>
        /// get tostring
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // For example, name "Short" and value 2 give "NeedleGuideTypeOption:Short [2]".
            return string.Format("NeedleGuideTypeOption:{0} [{1}]", this.Name, this.OptionValue);
        }
    }
}
