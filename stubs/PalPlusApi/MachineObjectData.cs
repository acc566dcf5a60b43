// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusApi): an object of the in-memory instrument model. Its
// parameters follow its description and start at their defaults. The typed model objects (PalPlusObjects) derive from
// it and are views of the same object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.Exceptions;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.Base.Units;

namespace Telbezo.Palplus.PalPlusApi
{
  public partial class MachineObjectData : IMachineObjectData
  {
    private readonly List<Parameter> parameters;
    private readonly List<MachineObjectData> children;

    public MachineObjectData(string name, IMachineObjectDescriptionData description)
    {
      this.ObjectId = Guid.NewGuid();
      this.Name = name;
      this.MachineObjectDescription = description;
      this.parameters = description.ParameterDescriptions.Select(d => new Parameter(d, d.DefaultValue)).ToList();
      this.children = new List<MachineObjectData>();
    }

    /// <summary>
    /// A typed view of the same object: it shares the parameters and children.
    /// </summary>
    protected MachineObjectData(MachineObjectData source)
    {
      this.ObjectId = source.ObjectId;
      this.Name = source.Name;
      this.MachineObjectDescription = source.MachineObjectDescription;
      this.parameters = source.parameters;
      this.children = source.children;
      this.Parent = source.Parent;
    }

    public Guid ObjectId { get; private set; }

    public string Name { get; private set; }

    public string DescriptionName
    {
      get { return this.MachineObjectDescription.Name; }
    }

    public IMachineObjectDescriptionData MachineObjectDescription { get; private set; }

    public IMachineObjectDescriptionData DescriptionContainer
    {
      get { return this.MachineObjectDescription; }
    }

    public IEnumerable<IParameter> Parameters
    {
      get { return this.parameters; }
    }

    public IMachineObjectData Parent { get; private set; }

    public IEnumerable<IMachineObjectData> Children
    {
      get { return this.children; }
    }

    public MachineObjectData AddChild(MachineObjectData child)
    {
      child.Parent = this;
      this.children.Add(child);
      return child;
    }

    internal IEnumerable<MachineObjectData> SelfAndDescendants()
    {
      return new[] { this }.Concat(this.children.SelectMany(c => c.SelfAndDescendants()));
    }

    /// <summary>
    /// This object or the one below it with that id; null when there is none.
    /// </summary>
    internal MachineObjectData Find(Guid objectId)
    {
      return this.SelfAndDescendants().FirstOrDefault(o => o.ObjectId == objectId);
    }

    /// <summary>
    /// The typed views T of this object and those below it whose description is T's.
    /// </summary>
    internal IEnumerable<T> ModelObjects<T>() where T : MachineObjectData
    {
      return this.SelfAndDescendants().Select(o => o.ToModelObject<T>()).Where(o => o != null);
    }

    /// <summary>
    /// Throws PalException for a parameter the object does not hold.
    /// </summary>
    public IParameter GetParameter(string parameterName)
    {
      var parameter = this.parameters.FirstOrDefault(p => p.Name == parameterName);
      if (parameter == null)
      {
        throw new PalException(this.Name + " has no parameter " + parameterName);
      }

      return parameter;
    }

    public void SetValue(string parameterName, object value)
    {
      ((Parameter)this.GetParameter(parameterName)).Value = value;
    }

    public T GetValue<T>(string parameterName)
    {
      return (T)this.GetParameter(parameterName).Value;
    }

    /// <summary>
    /// False when the parameter is missing or its value is not a T.
    /// </summary>
    public bool TryGetValue<T>(string parameterName, out T value)
    {
      var parameter = this.parameters.FirstOrDefault(p => p.Name == parameterName);
      if (parameter != null && parameter.Value is T)
      {
        value = (T)parameter.Value;
        return true;
      }

      value = default(T);
      return false;
    }

    public Quantity GetQuantity(string parameterName)
    {
      return this.GetParameter(parameterName).QuantityValue;
    }

    public bool TryGetQuantity(string parameterName, out Quantity value)
    {
      var parameter = this.parameters.FirstOrDefault(p => p.Name == parameterName);
      value = parameter != null && parameter.Value != null && parameter.ParameterDescription.HasUnit ? parameter.QuantityValue : null;
      return value != null;
    }

    public MachineObjectReference GetReference()
    {
      var names = new List<string>();
      for (IMachineObjectData o = this; o != null; o = o.Parent)
      {
        names.Insert(0, o.Name);
      }

      return new MachineObjectReference(this.ObjectId, this.Name, "/" + string.Join("/", names));
    }

    /// <summary>
    /// The typed view T of this object, or null when its description is not T's ("RackTypeCustom" takes
    /// "RackTypeCustomDescription").
    /// </summary>
    public T ToModelObject<T>() where T : MachineObjectData
    {
      if (this.DescriptionName != typeof(T).Name + "Description")
      {
        return null;
      }

      return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this }, null);
    }

    public override string ToString()
    {
      return this.Name;
    }
  }
}
