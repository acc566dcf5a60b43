// Stand-in for the maker's SDK (Telbezo.Palplus.Base.ParameterFramework): what a parameter holds and how it is shown.
using System;
using Telbezo.Palplus.Base.Units;

namespace Telbezo.Palplus.Base.ParameterFramework
{
  public interface IParameterDescription
  {
    string Name { get; }
    Type ValueType { get; }
    bool IsEnumeration { get; }
    EnumerationValues EnumValues { get; }
    bool HasUnit { get; }
    Unit Unit { get; }
    bool HasDefault { get; }
    object DefaultValue { get; }
    bool HasBounds { get; }
    object MinValue { get; }
    object MaxValue { get; }
    int Sort { get; }
    ParameterVisibility Visibility { get; }
    ParameterAccessLevel AccessLevel { get; }
    bool IsReadOnly { get; }
    bool IsMandatory { get; }
  }
}
