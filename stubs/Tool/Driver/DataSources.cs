// Stand-in for the maker's SDK (Telbezo.Palplus.Integration.Driver.Controls, .Implementation.Controls): the
// connections to an instrument, to its server at a host address or, in offline simulation, to the instrument model the
// host handed over; and the stand-in of the instrument's server: the instruments served under a host address, found
// without any network.
using System.Collections.Concurrent;
using Telbezo.Palplus.Base.Exceptions;
using Telbezo.Palplus.PalPlusApi;

namespace Telbezo.Palplus.Integration.Driver.Controls
{
  public enum TransportProtocol
  {
    Tcp
  }

  public class HostAddress
  {
    public HostAddress(TransportProtocol transportProtocol, string host, int port)
    {
      this.TransportProtocol = transportProtocol;
      this.Host = host;
      this.Port = port;
    }

    public TransportProtocol TransportProtocol { get; private set; }

    public string Host { get; private set; }

    public int Port { get; private set; }

    public override string ToString()
    {
      return this.TransportProtocol + "://" + this.Host + ":" + this.Port;
    }
  }

  public interface IControlDataSource
  {
    bool IsConnected { get; }

    void Connect();

    void Disconnect();

    /// <summary>
    /// Throws PalInvalidOperationException while not connected.
    /// </summary>
    ServiceFactory GetServices();
  }

  public abstract class ControlDataSource : IControlDataSource
  {
    private ServiceFactory services;

    public bool IsConnected
    {
      get { return this.services != null; }
    }

    public void Connect()
    {
      this.services = new ServiceFactory(this.OpenInstrument());
    }

    public void Disconnect()
    {
      this.services = null;
    }

    public ServiceFactory GetServices()
    {
      if (this.services == null)
      {
        throw new PalInvalidOperationException("The data source is not connected.");
      }

      return this.services;
    }

    protected abstract MachineObjectData OpenInstrument();
  }

  public static class InstrumentServer
  {
    private static readonly ConcurrentDictionary<string, MachineObjectData> Served = new ConcurrentDictionary<string, MachineObjectData>();

    public static void Serve(HostAddress address, MachineObjectData instrument)
    {
      Served[address.ToString()] = instrument;
    }

    internal static MachineObjectData Find(HostAddress address)
    {
      MachineObjectData instrument;
      if (!Served.TryGetValue(address.ToString(), out instrument))
      {
        throw new PalException("No instrument server answers at " + address + ".");
      }

      return instrument;
    }
  }
}

namespace Telbezo.Palplus.Integration.Driver.Implementation.Controls
{
  using Telbezo.Palplus.Integration.Driver.Controls;

  public class RemoteConnectionDataSource : ControlDataSource
  {
    private readonly TransportProtocol transportProtocol;

    public RemoteConnectionDataSource(TransportProtocol transportProtocol)
    {
      this.transportProtocol = transportProtocol;
    }

    public string Host { get; set; }

    public int Port { get; set; }

    protected override MachineObjectData OpenInstrument()
    {
      return InstrumentServer.Find(new HostAddress(this.transportProtocol, this.Host, this.Port));
    }
  }

  public class OfflineDataSource : ControlDataSource
  {
    private readonly MachineObjectData instrument;

    public OfflineDataSource(MachineObjectData instrument)
    {
      this.instrument = instrument;
    }

    protected override MachineObjectData OpenInstrument()
    {
      return this.instrument;
    }
  }
}
