// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusApi): the description of an instrument model object.
using System.Collections.Generic;
using System.Linq;
using Telbezo.Palplus.Base.Exceptions;
using Telbezo.Palplus.Base.ParameterFramework;

namespace Telbezo.Palplus.PalPlusApi
{
  public partial class MachineObjectDescriptionData : IMachineObjectDescriptionData
  {
    private readonly List<IParameterDescription> parameterDescriptions;
    private readonly HashSet<string> capabilities;

    public MachineObjectDescriptionData(string name, IEnumerable<IParameterDescription> parameterDescriptions, params string[] capabilities)
    {
      this.Name = name;
      this.parameterDescriptions = parameterDescriptions.ToList();
      this.capabilities = new HashSet<string>(capabilities);
    }

    public string Name { get; private set; }

    public string DescriptionName
    {
      get { return this.Name; }
    }

    public IEnumerable<IParameterDescription> ParameterDescriptions
    {
      get { return this.parameterDescriptions; }
    }

    public bool HasParameter(string parameterName)
    {
      return this.parameterDescriptions.Any(d => d.Name == parameterName);
    }

    public bool HasCapability(string capability)
    {
      return this.capabilities.Contains(capability);
    }

    /// <summary>
    /// Throws PalException for a parameter the description does not hold.
    /// </summary>
    public IParameterDescription GetParameterDescription(string parameterName)
    {
      var description = this.parameterDescriptions.FirstOrDefault(d => d.Name == parameterName);
      if (description == null)
      {
        throw new PalException(this.Name + " has no parameter " + parameterName);
      }

      return description;
    }
  }
}
