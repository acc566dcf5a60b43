// Stand-in for the maker's SDK (Telbezo.Palplus.Base): a reference to an object of the instrument model.
using System;

namespace Telbezo.Palplus.Base
{
  public class MachineObjectReference
  {
    public MachineObjectReference(Guid objectId, string objectName, string address = null)
    {
      this.ObjectId = objectId;
      this.ObjectName = objectName;
      this.Address = address ?? "/" + objectName;
    }

    public Guid ObjectId { get; private set; }

    public string ObjectName { get; private set; }

    /// <summary>
    /// The object's path in the instrument model, its ancestors' names and its own joined by '/'.
    /// </summary>
    public string Address { get; private set; }

    public override bool Equals(object obj)
    {
      var other = obj as MachineObjectReference;
      return other != null && other.ObjectId == this.ObjectId;
    }

    public override int GetHashCode()
    {
      return this.ObjectId.GetHashCode();
    }

    public override string ToString()
    {
      return this.Address;
    }
  }
}
