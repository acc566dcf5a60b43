namespace Telbezo.Palplus.Integration.Controls.ToolControls.WPF.Template
{
    using System.Windows;
    using System.Windows.Controls;
    using Telbezo.Palplus.Integration.Controls.Base.Parameter;

    /// <summary>
    /// Chooses the editing template of a smart parameter entry: entries that offer EnumValues are chosen from them,
    /// quantities are typed as numbers, and all others as text.
    /// </summary>
    public class SmartSyringeParameterTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ChoiceTemplate
        {
            get;
            set;
        }

        public DataTemplate QuantityTemplate
        {
            get;
            set;
        }

        public DataTemplate TextTemplate
        {
            get;
            set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is EnumerationSyringeParameterViewModel || item is BooleanSyringeParameterViewModel)
            {
                return this.ChoiceTemplate;
            }

            if (item is QuantitySyringeParameterViewModel)
            {
                return this.QuantityTemplate;
            }

            return this.TextTemplate;
        }
    }
}
