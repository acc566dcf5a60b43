/*
 * Chooses the WPF data template for a tool's type view from a ToolUpdateSourceViewModel item. Like
 * ToolInformationTemplateSelector, it returns the fallback for null or foreign items. It also
 * returns the fallback when the item's Syringes is null, before any tool flag is read. The flags
 * are then tested in the order fiber, syringe, dilutor, generic, pipette, gripper, and the first
 * true one decides.
 */
namespace Telbezo.Palplus.Integration.Controls.ToolControls.WPF.Template
{
    using System.Windows;
    using System.Windows.Controls;
    using Telbezo.Palplus.Integration.Controls.ToolControls.ViewModel;

    using NLog;

    public class ToolTypeTemplateSelector : DataTemplateSelector
    {
        private static readonly Logger logger = LogManager.GetLogger(typeof(ToolTypeTemplateSelector).FullName);

        public DataTemplate NeedleTypeTemplate
        {
            get;
            set;
        }

        public DataTemplate SyringeTypeTemplate
        {
            get;
            set;
        }

        public DataTemplate FiberTypeTemplate
        {
            get;
            set;
        }

        public DataTemplate GenericToolTypeTemplate
        {
            get;
            set;
        }

        public DataTemplate PipetteToolTemplate
        {
            get;
            set;
        }

        public DataTemplate GripperToolTemplate
        {
            get;
            set;
        }

        public DataTemplate FallbackToolTemplate
        {
            get;
            set;
        }


        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            //empty item
            if (item == null)
            {
                return this.FallbackToolTemplate;
            }

            // collection item
            var toolItem = item as ToolUpdateSourceViewModel;
            if (toolItem == null)
            {
                return this.FallbackToolTemplate;
            }

            // we have no syringe information, so no values...
            if (toolItem.Syringes == null)
            {
                return this.FallbackToolTemplate;
            }

            // The order differs from ToolInformationTemplateSelector, where dilutor comes first.
            // An item flagged both IsFiber and IsDilutorTool gets FiberTypeTemplate here but
            // NeedleTypeLabelTemplate there.
            if (toolItem.IsFiber)
            {
                logger.Debug("Fiber Template selected");
                return this.FiberTypeTemplate;
            }
            if (toolItem.IsSyringeTool)
            {
                logger.Debug("Syringe Template selected");
                return this.SyringeTypeTemplate;
            }
            // A dilutor tool is shown with the needle template, because this selector has no
            // template of its own for dilutors.
            if (toolItem.IsDilutorTool)
            {
                logger.Debug("Dilutor Template selected");
                return this.NeedleTypeTemplate;
            }
            if (toolItem.IsGenericTool)
            {
                logger.Debug("Generic Template selected");
                return this.GenericToolTypeTemplate;
            }
            if (toolItem.IsPipetteTool)
            {
                logger.Debug("Pipette Template selected");
                return this.PipetteToolTemplate;
            }
            if (toolItem.IsGripperTool)
            {
                logger.Debug("Gripper Template selected");
                return this.GripperToolTemplate;
            }

            // Reached only when all six flags are false, for example a view model of an
            // unrecognised tool kind.
            logger.Debug("No Template found");
            return this.FallbackToolTemplate;

        }
    }
}
