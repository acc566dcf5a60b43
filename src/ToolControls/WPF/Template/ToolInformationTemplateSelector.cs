/*
 * Picks the WPF data template for a tool's information label from the tool-kind flags of a
 * ToolUpdateSourceViewModel item. The template properties are assigned from outside, and
 * SelectTemplate returns one of them. It returns the fallback for a null item, for an item of
 * another type, or for a view model with no matching flag. Flags are tested in a fixed order and
 * the first true one wins, so an item flagged both as a dilutor and as a syringe tool gets the
 * needle label.
 */
namespace Telbezo.Palplus.Integration.Controls.ToolControls.WPF.Template
{
    using System.Windows;
    using System.Windows.Controls;
    using Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel;
    using NLog;

    public class ToolInformationTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// One logger for the class, named after its full type name, used only to trace which
        /// template was chosen.
        /// </summary>
        private static readonly Logger logger = LogManager.GetLogger(typeof(ToolInformationTemplateSelector).FullName);

        public DataTemplate SyringeTypeLabelTemplate { get; set; }

        public DataTemplate FiberTypeLabelTemplate { get; set; }

        public DataTemplate NeedleTypeLabelTemplate { get; set; }

        public DataTemplate GenericToolTypeLabelTemplate
        {
            get;
            set;
        }

        public DataTemplate PipetteToolTypeLabelTemplate
        {
            get;
            set;
        }

        public DataTemplate GripperToolTypeLabelTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// Returned whenever no tool-specific template applies; if it is left unset, SelectTemplate
        /// returns null in those cases.
        /// </summary>
        public DataTemplate FallbackToolInformationTemplate { get; set; }


        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            //empty item
            if (item == null)
            {
                return this.FallbackToolInformationTemplate;
            }

            // collection item
            var toolItem = item as ToolUpdateSourceViewModel;
            if (toolItem == null)
            {
                return this.FallbackToolInformationTemplate;
            }

            // Dilutor is tested before every other flag and maps to the needle label template,
            // since there is no dilutor template property.
            if (toolItem.IsDilutorTool)
            {
                logger.Debug("Dilutor Information Template selected");
                return this.NeedleTypeLabelTemplate;
            }
            if (toolItem.IsFiber)
            {
                logger.Debug("Fiber Information Template selected");
                return this.FiberTypeLabelTemplate;
            }
            if (toolItem.IsSyringeTool)
            {
                logger.Debug("Syringe Information Template selected");
                return this.SyringeTypeLabelTemplate;
            }
            if (toolItem.IsGenericTool)
            {
                logger.Debug("Generic Tool Information Template selected");
                return this.GenericToolTypeLabelTemplate;
            }
            if (toolItem.IsPipetteTool)
            {
                logger.Debug("Pipette Tool Information Template selected");
                return this.PipetteToolTypeLabelTemplate;
            }
            if (toolItem.IsGripperTool)
            {
                logger.Debug("Gripper Tool Information Template selected");
                return this.GripperToolTypeLabelTemplate;
            }

            logger.Debug("No Information Template selected");
            return this.FallbackToolInformationTemplate;
        }
    }
}
