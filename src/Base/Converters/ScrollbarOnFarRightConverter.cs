/*
 * Multi-value converter over three numbers that returns true while the sum of the first two is
 * less than the third, both sides rounded to two decimals. A missing or NaN input gives false.
 */
using System;
using System.Windows.Data;

namespace Telbezo.Palplus.Integration.Controls.Base.Converters
{
  public class ScrollbarOnFarRightConverter : System.Windows.Data.IMultiValueConverter
  {

    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (values == null)
      {
        return false;
      }
      
      if (values[0] == null || values[1] == null || values[2] == null)
      {
        return false;
      }
      
      // Equals on a boxed NaN double is true, so NaN is caught here although NaN == NaN is false.
      if (values[0].Equals(double.NaN) || values[1].Equals(double.NaN) || values[2].Equals(double.NaN))
      {
        return false;
      }

      double value_0 = 0;
      double value_1 = 0;
      double value_2 = 0;

      // ToString and TryParse both use the current culture; a value that fails to parse stays 0.
      double.TryParse(values[0].ToString(), out value_0);
      double.TryParse(values[1].ToString(), out value_1);
      double.TryParse(values[2].ToString(), out value_2);
      
      // Example: 100.004 + 200 rounds to 300.00, and 300.001 also rounds to 300.00, so the result
      // is false.
      return Math.Round(value_0 + value_1, 2) < Math.Round(value_2 , 2);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
