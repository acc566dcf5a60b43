// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusApi): the description of an instrument model object, with its
// parameter descriptions and capabilities.
using System.Collections.Generic;
using Telbezo.Palplus.Base.ParameterFramework;

namespace Telbezo.Palplus.PalPlusApi
{
  public interface IMachineObjectDescriptionData
  {
    string Name { get; }
    string DescriptionName { get; }
    IEnumerable<IParameterDescription> ParameterDescriptions { get; }
    bool HasParameter(string parameterName);
    bool HasCapability(string capability);
    IParameterDescription GetParameterDescription(string parameterName);
  }
}
