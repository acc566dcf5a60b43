// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusObjects): the base of the typed model objects. A typed object is
// a view of a MachineObjectData: it reads the same parameters through typed properties and lists its children as
// references.
using System;
using System.Collections.Generic;
using System.Linq;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.Mathematics;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.PalPlusApi;

namespace Telbezo.Palplus.PalPlusObjects
{
  public abstract class ModelObject : MachineObjectData
  {
    protected ModelObject(MachineObjectData source)
      : base(source)
    {
    }

    public new IEnumerable<MachineObjectReference> Children
    {
      get { return base.Children.Select(c => c.GetReference()); }
    }

    protected TypedParameter<T> Parameter<T>(string parameterName)
    {
      return new TypedParameter<T>(this.GetParameter(parameterName));
    }

    /// <summary>
    /// The description "NameDescription" with the given parameters. They start at 0, a zero vector or null.
    /// </summary>
    protected static MachineObjectDescriptionData Describe(string name, params (string Name, Type Type)[] parameters)
    {
      return new MachineObjectDescriptionData(
        name + "Description",
        parameters.Select(p => new ParameterDescription(p.Name, p.Type)
        {
          DefaultValue = p.Type == typeof(Vector) ? new Vector(0, 0) : p.Type.IsValueType ? Activator.CreateInstance(p.Type) : null
        }));
    }
  }
}
