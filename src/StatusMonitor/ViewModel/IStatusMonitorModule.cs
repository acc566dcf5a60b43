namespace Telbezo.Palplus.Integration.Controls.StatusMonitor.ViewModel
{
  using Telbezo.Palplus.PalPlusApi;

  /// <summary>
  /// Interface IStatusMonitorModule
  /// </summary>
  internal interface IStatusMonitorModule
  {
    /// <summary>
    /// Initilaizes the specified factory.
    /// </summary>
    /// <param name="factory">The factory.</param>
    void Initilaize(IServiceFactory factory);

    /// <summary>
    /// Gets a value indicating whether this instance is available.
    /// </summary>
    /// <value><c>true</c> if this instance is available; otherwise, <c>false</c>.</value>
    bool IsAvailable { get; }

    /// <summary>
    /// Connects this instance to the server.
    /// </summary>
    void Connect();

    /// <summary>
    /// Disconnects from the server.
    /// </summary>
    void Disconnect();
  }
}
