using System;
using System.Globalization;
using System.Windows.Data;

namespace Telbezo.Palplus.Integration.Controls.Base.Converters
{
  /// <summary>
  /// Shows a number as text and hands typed text back as a double, for entries that take only a double. Text that is
  /// no number is not handed back.
  /// </summary>
  public class TextToNumberConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return System.Convert.ToString(value, culture);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      double number;
      return double.TryParse((string)value, NumberStyles.Float, culture, out number) ? (object)number : Binding.DoNothing;
    }
  }
}
