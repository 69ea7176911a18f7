/*
 * Reads one value of a running CPSim over .NET Remoting, after first writing it when a value is
 * given. The port comes from the user's config or from a leading -port pair, and the service name
 * comes from the config with the same keys and defaults that Form1.RegisterRemoteServer uses, so
 * both sides agree. A call to IsOnLine probes the connection before any data call, so a missing
 * server gives exit code 1; wrong usage gives 2. The value is always read back and printed, so
 * after a write the output is what the target now holds.
 */
using System;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using CPDev.ConfigManager;
using CPDev.Public;
using CPSim;

namespace RemoteClient
{
    /// <summary>
    /// Reads or writes one value of a running CPSim through its remote data access:
    /// RemoteClient [-port N] address type [value]
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            int port = ConfigManager.DefaultUsr.ReadConfigInt("CPSim.Remote.Port", 8090);
            // The -port pair is recognized only as the first two arguments; it is then dropped so
            // that address and type start at index 0, e.g. "-port 9000 16 INT 5" leaves port 9000
            // and "16 INT 5".
            if (args.Length > 1 && args[0] == "-port")
            {
                port = int.Parse(args[1]);
                args = args.Skip(2).ToArray();
            }
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: RemoteClient [-port N] address type [value]");
                return 2;
            }
            string url = string.Format("tcp://localhost:{0}/{1}", port, ConfigManager.DefaultUsr.ReadConfigString("CPSim.Remote.Name", "CPSimTarget"));
            ChannelServices.RegisterChannel(new TcpClientChannel(), false);
            // GetObject only builds a proxy and does not connect, so the IsOnLine call below is
            // the first real round trip.
            ICPSim_Target target = (ICPSim_Target)Activator.GetObject(typeof(ICPSim_Target), url);
            try
            {
                target.IsOnLine();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Cannot connect to {0}: {1}", url, ex.Message);
                return 1;
            }

            // The address is parsed from args[0] as a uint and the type name is taken from
            // args[1].
            Variable v = new Variable("value", args[1], uint.Parse(args[0]));
            if (args.Length > 2)
            {
                // The value to write is given as display text before SetData is called.
                v.DisplayValue = args[2];
                if (!target.SetData(v))
                {
                    Console.Error.WriteLine("Cannot write {0} as {1}", args[2], args[1]);
                    return 1;
                }
            }
            if (!target.GetData(v))
            {
                Console.Error.WriteLine("Cannot read {0}", args[1]);
                return 1;
            }
            Console.WriteLine(v.DisplayValue);
            return 0;
        }
    }
}
