// Stand-in for the maker's SDK (Telbezo.Palplus.Base): a reference to an object of the instrument model.
using System;

namespace Telbezo.Palplus.Base
{
  public class MachineObjectReference
  {
    public MachineObjectReference(Guid objectId, string objectName)
    {
      this.ObjectId = objectId;
      this.ObjectName = objectName;
    }

    public Guid ObjectId { get; private set; }

    public string ObjectName { get; private set; }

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
      return this.ObjectName;
    }
  }
}
