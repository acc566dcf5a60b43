namespace Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel
{
    /// <summary>
    /// What has happened to the vial at a position. None is a position with no news.
    /// </summary>
    public enum VialStates
    {
        None,
        Waiting,
        Processing,
        Processed,
        Failed
    }
}
