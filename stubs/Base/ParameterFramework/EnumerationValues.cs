// Stand-in for the maker's SDK (Telbezo.Palplus.Base.ParameterFramework): the options of an enumeration parameter,
// each a name with its value, in the description's order.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbezo.Palplus.Base.ParameterFramework
{
  public class EnumerationValues
  {
    private readonly List<string> names = new List<string>();
    private readonly List<object> values = new List<object>();

    public void Add(string optionName, object value)
    {
      this.names.Add(optionName);
      this.values.Add(value);
    }

    public IEnumerable<string> EnumNames
    {
      get { return this.names; }
    }

    public IEnumerable<object> EnumValues
    {
      get { return this.values; }
    }

    /// <summary>
    /// Throws ArgumentException for a value that is not an option.
    /// </summary>
    public int IndexOf(object value)
    {
      int index = this.values.FindIndex(v => Equals(v, value));
      if (index < 0)
      {
        throw new ArgumentException("Value " + value + " is not an option.", "value");
      }

      return index;
    }

    public string GetEnumOptionName(int index)
    {
      return this.names[index];
    }

    /// <summary>
    /// Throws ArgumentException for an unknown name.
    /// </summary>
    public object GetValueByOptionName(string optionName)
    {
      int index = this.names.IndexOf(optionName);
      if (index < 0)
      {
        throw new ArgumentException("Option " + optionName + " is unknown.", "optionName");
      }

      return this.values[index];
    }
  }
}
