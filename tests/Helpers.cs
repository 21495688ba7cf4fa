/*
 * Test helpers: locations files written to temp folders, and stand-in Media Location Services
 * (stubs/) hosted in the test process on free local ports, each with a store in a temp folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Bratevik.MediaLocationService;
using Xunit;

// Mono's WCF registers http listeners in a table that is not thread-safe: start the stand-ins one test class at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bratevik.Resources.MediaLocator.Tests
{
    public static class Settings
    {
        public const string InstallationCode = "TEST";

        public static string TempFolder()
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "ml-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sFolder);
            return sFolder + "/";
        }

        public static int FreePort()
        {
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            int iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            return iPort;
        }

        /// <summary>An http address where nothing listens</summary>
        public static string Dead()
        {
            return "http://127.0.0.1:" + FreePort() + "/";
        }

        public static string Location(string sName, string sWebSite, string sWebSiteTcp = null, string sMediaPage = Locator.MediaPage, string sOnline = "1")
        {
            return "<Location Name='" + sName + "' Online='" + sOnline + "'>"
                + (sWebSite == null ? "" : "<WebSite>" + sWebSite + "</WebSite>")
                + (sWebSiteTcp == null ? "" : "<WebSiteTcp>" + sWebSiteTcp + "</WebSiteTcp>")
                + "<WebSiteSvc>" + Locator.ServicePage + "</WebSiteSvc><MediaPage>" + sMediaPage + "</MediaPage></Location>";
        }

        /// <summary>Writes a locations file into a new temp folder and returns the folder</summary>
        public static string Write(params string[] sLocations)
        {
            string sFolder = TempFolder();
            Rewrite(sFolder, sLocations);
            return sFolder;
        }

        /// <summary>Writes the locations file in the given folder</summary>
        public static void Rewrite(string sFolder, params string[] sLocations)
        {
            File.WriteAllText(sFolder + "MediaLocations_Locations_" + InstallationCode + ".xml",
                "<MediaLocations><MediaLocationService><MinsToReload>10</MinsToReload><MinsToBlacklistMediaLocationServers>5</MinsToBlacklistMediaLocationServers>"
                + "<ErrorsThatTriggerRedirect><Message>Server Too Busy</Message></ErrorsThatTriggerRedirect></MediaLocationService><LocationList>"
                + string.Concat(sLocations) + "</LocationList></MediaLocations>");
        }

        public static MediaLocator Open(string sLocation, params string[] sLocations)
        {
            return new MediaLocator(InstallationCode, "G", "", sLocation, Write(sLocations));
        }
    }

    /// <summary>A stand-in Media Location Service on free ports</summary>
    public class Server : IDisposable
    {
        public readonly string Store = Settings.TempFolder();
        public readonly int HttpPort;
        public readonly int TcpPort;
        readonly Locator _oLocator;

        public Server(params string[] sDefinitions)
        {
            // A free port can be taken again before the stand-in binds it: then take two others
            for (int iTry = 1; _oLocator == null; iTry++)
            {
                HttpPort = Settings.FreePort();
                TcpPort = Settings.FreePort();
                try
                {
                    _oLocator = Bratevik.MediaLocationService.Locator.Start(Store, HttpPort, TcpPort, sDefinitions);
                }
                catch (SocketException) when (iTry < 3)
                {
                }
            }
        }

        public string Http { get { return "http://127.0.0.1:" + HttpPort + "/"; } }
        public string Tcp { get { return "net.tcp://127.0.0.1:" + TcpPort + "/"; } }

        /// <summary>Where the stand-in keeps a file</summary>
        public string PathOf(string sType, string sName)
        {
            return Path.Combine(Store, "fr", sType.ToLower(), sName.ToLower());
        }

        public void Dispose()
        {
            _oLocator.Dispose();
        }
    }

    /// <summary>Two stand-ins: both know FR/PI, only the first FR/PIT, only the second FR/PIA</summary>
    public class StandIns : IDisposable
    {
        public readonly Server First = new Server("FR/PI", "FR/PIT");
        public readonly Server Second = new Server("FR/PI", "FR/PIA");

        public void Dispose()
        {
            First.Dispose();
            Second.Dispose();
        }
    }
}
