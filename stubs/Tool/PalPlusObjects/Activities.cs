// Stand-in for the maker's SDK (Telbezo.Palplus.PalPlusObjects): the activities the robot carries out, the helper that
// creates and runs them, and the sessions on an arm that run them.
using System;
using System.Threading.Tasks;
using Telbezo.Palplus.Base;
using Telbezo.Palplus.Base.ParameterFramework;
using Telbezo.Palplus.PalPlusApi;
using Telbezo.Palplus.PalPlusObjects.Activities;
using Telbezo.Palplus.PalPlusObjects.Specialized.PalSystem;

namespace Telbezo.Palplus.PalPlusObjects.Activities
{
  /// <summary>
  /// Moves the object named by MachineObject (the object or its reference) to Position.
  /// </summary>
  public abstract class Activity
  {
    protected Activity(string position)
    {
      this.MachineObject = new Parameter(new ParameterDescription("MachineObject", typeof(MachineObjectReference)), null);
      this.Position = position;
    }

    public Parameter MachineObject { get; private set; }

    internal string Position { get; private set; }
  }

  public class HomeAxisUtility : Activity
  {
    public HomeAxisUtility()
      : base("Home")
    {
    }
  }

  public class MoveToHomeUtility : Activity
  {
    public MoveToHomeUtility()
      : base("Home")
    {
    }
  }

  public class MoveToEjectPositionUtility : Activity
  {
    public MoveToEjectPositionUtility()
      : base("EjectPosition")
    {
    }
  }
}

namespace Telbezo.Palplus.PalPlusObjects
{
  public class ActivityExecutorHelper
  {
    private readonly ServiceFactory services;

    public ActivityExecutorHelper(ServiceFactory services)
    {
      this.services = services;
    }

    public T Create<T>() where T : Activity, new()
    {
      return new T();
    }

    public ActivitySession BeginSession(ArmOrientation orientation, string name)
    {
      return this.services.GetService<IMachineExecutionService>().BeginSession(orientation, name);
    }

    /// <summary>
    /// Runs the activity in a session of its own and waits for it.
    /// </summary>
    public void ExecuteActivity(Activity activity, ArmOrientation orientation, string name)
    {
      using (var session = this.BeginSession(orientation, name))
      {
        session.EndExecuteActivity(session.BeginExecuteActivity(activity, null));
      }
    }
  }

  /// <summary>
  /// Activities on one arm, in a using block.
  /// </summary>
  public class ActivitySession : IDisposable
  {
    private readonly InstrumentServices instrument;
    private readonly ArmOrientation orientation;

    internal ActivitySession(InstrumentServices instrument, ArmOrientation orientation)
    {
      this.instrument = instrument;
      this.orientation = orientation;
    }

    public IAsyncResult BeginExecuteActivity(Activity activity, object state)
    {
      return Task.Factory.StartNew(s => this.instrument.Execute(activity, this.orientation), state);
    }

    /// <summary>
    /// Waits for the activity and throws what it threw.
    /// </summary>
    public void EndExecuteActivity(IAsyncResult result)
    {
      ((Task)result).GetAwaiter().GetResult();
    }

    /// <summary>
    /// The in-memory instrument keeps no state for a session, so ending one releases nothing.
    /// </summary>
    public void Dispose()
    {
    }
  }
}
