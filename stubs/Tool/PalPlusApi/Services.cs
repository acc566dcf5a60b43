// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusApi): the services of a connected instrument. The stand-in
// instrument is the in-memory instrument model: its data service finds objects in it, its execution service carries
// out activities on it and checks it.
using System;
using System.Linq;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.Exceptions;
using Telbezo.Palplus.PalPlusObjects;
using Telbezo.Palplus.PalPlusObjects.Activities;
using Telbezo.Palplus.PalPlusObjects.Specialized.PalSystem;

namespace Telbezo.Palplus.PalPlusApi
{
  public interface IMachineDataService
  {
    IMachineObjectData GetMachineObject(Guid objectId);
  }

  public interface IMachineExecutionService
  {
    ActivitySession BeginSession(ArmOrientation orientation, string name);

    void ExecutePlausibilityChecks();
  }

  /// <summary>
  /// Hands out the services of one connection.
  /// </summary>
  public class ServiceFactory : IServiceFactory
  {
    private readonly InstrumentServices services;

    internal ServiceFactory(MachineObjectData instrument)
    {
      this.services = new InstrumentServices(instrument);
    }

    public T GetService<T>()
    {
      return (T)(object)this.services;
    }
  }

  internal class InstrumentServices : IMachineDataService, IMachineExecutionService
  {
    private readonly MachineObjectData instrument;

    public InstrumentServices(MachineObjectData instrument)
    {
      this.instrument = instrument;
    }

    public IMachineObjectData GetMachineObject(Guid objectId)
    {
      var found = this.instrument.Find(objectId);
      if (found == null)
      {
        throw new PalException("The instrument has no object " + objectId + ".");
      }

      return found;
    }

    public ActivitySession BeginSession(ArmOrientation orientation, string name)
    {
      return new ActivitySession(this, orientation);
    }

    /// <summary>
    /// Every reference held by a parameter must name an object of the instrument.
    /// </summary>
    public void ExecutePlausibilityChecks()
    {
      foreach (var o in this.instrument.SelfAndDescendants())
      {
        foreach (var reference in o.Parameters.Select(p => p.Value).OfType<MachineObjectReference>())
        {
          if (this.instrument.Find(reference.ObjectId) == null)
          {
            throw new PalException("Plausibility check failed: " + o.Name + " refers to the missing " + reference.Address + ".");
          }
        }
      }
    }

    /// <summary>
    /// Moves the activity's object, which must be the session's arm or belong to it, to the activity's position.
    /// </summary>
    internal void Execute(Activity activity, ArmOrientation orientation)
    {
      var value = activity.MachineObject.Value;
      if (value == null)
      {
        throw new PalInvalidOperationException(activity.GetType().Name + " names no machine object.");
      }

      var reference = value as MachineObjectReference;
      var target = (MachineObjectData)this.GetMachineObject(reference != null ? reference.ObjectId : ((IMachineObjectData)value).ObjectId);
      IMachineObjectData arm = target;
      while (arm != null && arm.Name != "RobotArm" + orientation)
      {
        arm = arm.Parent;
      }

      if (arm == null)
      {
        throw new PalInvalidOperationException(target.Name + " does not belong to the " + orientation + " arm of the session.");
      }

      target.SetValue("Position", activity.Position);
    }
  }
}
