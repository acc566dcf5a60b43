// Stand-in for the maker's SDK (Telbezo.Palplus.Base.ParameterFramework): a parameter description of the instrument model.
using System;
using Telbezo.Palplus.Base.Units;

namespace Telbezo.Palplus.Base.ParameterFramework
{
  public class ParameterDescription : IParameterDescription
  {
    public ParameterDescription(string name, Type valueType)
    {
      this.Name = name;
      this.ValueType = valueType;
      this.Visibility = ParameterVisibility.Basic;
      this.AccessLevel = ParameterAccessLevel.ReadWrite;
    }

    public string Name { get; private set; }
    public Type ValueType { get; private set; }
    public EnumerationValues EnumValues { get; set; }
    public Unit Unit { get; set; }
    public object DefaultValue { get; set; }
    public object MinValue { get; set; }
    public object MaxValue { get; set; }
    public int Sort { get; set; }
    public ParameterVisibility Visibility { get; set; }
    public ParameterAccessLevel AccessLevel { get; set; }
    public bool IsMandatory { get; set; }

    public bool IsEnumeration
    {
      get { return this.EnumValues != null; }
    }

    public bool HasUnit
    {
      get { return this.Unit != null; }
    }

    public bool HasDefault
    {
      get { return this.DefaultValue != null; }
    }

    public bool HasBounds
    {
      get { return this.MinValue != null && this.MaxValue != null; }
    }

    public bool IsReadOnly
    {
      get { return (this.AccessLevel & ParameterAccessLevel.ReadWrite) == 0; }
    }
  }
}
