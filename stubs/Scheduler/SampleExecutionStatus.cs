// Stand-in for the maker's SDK (Telbezo.Palplus.SampleLibrary): how far the execution of a sample has come.
namespace Telbezo.Palplus.SampleLibrary
{
  public enum SampleExecutionStatus
  {
    Waiting,

    Running,

    Finished,

    Aborted,

    Failed
  }
}
