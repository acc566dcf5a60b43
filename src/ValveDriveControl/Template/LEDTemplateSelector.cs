/*
 * Picks the WPF data template for an LED from its colour value: each LEDColors member maps to the
 * template property of the same colour, and null, unnamed values and items that fail the cast all
 * fall back to the off template. The five template properties must be assigned before selection;
 * any left unset makes this return null for its colour.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telbezo.Palplus.Integration.Controls.ValveDriveControl.Template
{
    /// <summary>
    /// TemplateSelector for LEDs contained in ValveDrives UserControl
    /// </summary>
    public class LEDTemplateSelector : DataTemplateSelector
    {
        public DataTemplate LEDGreenTemplate { get; set; }

        public DataTemplate LEDOffTemplate { get; set; }

        public DataTemplate LEDBlueTemplate { get; set; }

        public DataTemplate LEDYellowTemplate { get; set; }

        public DataTemplate LEDRedTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return this.LEDOffTemplate;
            }
            else
            {
                try
                {
                    // Unboxing throws InvalidCastException when the item isn't a boxed LEDColors,
                    // and the catch below turns that into the off template.
                    LEDColors LedColor = (LEDColors)item;

                    switch (LedColor)
                    {
                        case LEDColors.Blue:
                            return this.LEDBlueTemplate;
                        case LEDColors.Green:
                            return this.LEDGreenTemplate;
                        case LEDColors.Yellow:
                            return this.LEDYellowTemplate;
                        case LEDColors.Red:
                            return this.LEDRedTemplate;
                        case LEDColors.Off:
                            return this.LEDOffTemplate;
                        // Reached for integer values cast to LEDColors that match no named member.
                        default:
                            return this.LEDOffTemplate;
                    }
                }
                catch (Exception)
                {
                    //// info: instead of displaying user control exception template we show template with off color
                    return this.LEDOffTemplate;
                }
            }
        }
    }
}
