namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{
    /// <summary>
    /// One entry of a position's history: the vial state it reported, with the batch and sample it belongs to and its
    /// texts.
    /// </summary>
    public class SamplePositionHistory
    {
        private SamplePositionHistory(VialStates status, string batchId, string id, string info, string error, string log)
        {
            this.Status = status;
            this.BatchId = batchId;
            this.Id = id;
            this.Info = info;
            this.Error = error;
            this.Log = log;
        }

        public static SamplePositionHistory Create(VialStates status, string batchId, string id, string info, string error, string log)
        {
            return new SamplePositionHistory(status, batchId, id, info, error, log);
        }

        public VialStates Status { get; private set; }

        public string BatchId { get; private set; }

        public string Id { get; private set; }

        public string Info { get; private set; }

        public string Error { get; private set; }

        public string Log { get; private set; }
    }
}
