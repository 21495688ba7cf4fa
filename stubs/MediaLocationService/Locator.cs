/*
 * STAND-IN for the Media Location Service, the outside server that MediaLocator calls and that
 * can't be had here. A small console program that implements the library's own ILocator contract
 * over a folder store, hosted on WSHttpBinding and NetTcpBinding, with a media page that serves
 * the stored files over HTTP. The file of (system, type, id, prefix, suffix, extension) is
 * <store>/<system>/<type>/<prefix><id><suffix>[.<extension>], all below the store in lower case.
 * Installation code, group, application mode, substitutions and resize values are taken and not
 * used: resizing is a renderer's work and is not rebuilt.
 *
 * Usage: MediaLocationService.exe <store folder> <http port> <tcp port> SYSTEM/TYPE [SYSTEM/TYPE ...]
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Web;
using Bratevik.Resources.MediaLocator.MediaLocatorService;

namespace Bratevik.MediaLocationService
{
    // Mono sends a fault's own reason only with IncludeExceptionDetailInFaults
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class Locator : ILocator, IDisposable
    {
        /// <summary>
        /// The WebSiteSvc and MediaPage values of a locations file that names this service
        /// </summary>
        public const string ServicePage = "MediaLocationService.svc";
        public const string MediaPage = "Media.aspx";

        private const string NOT_KNOWN = "Media definition not known by this media server";

        string _sStore;
        int _iHttpPort;
        List<string> _sDefinitions;
        ServiceHost _oHost;
        HttpListener _oMediaPage;

        public static void Main(string[] args)
        {
            Start(args[0], int.Parse(args[1]), int.Parse(args[2]), args.Skip(3));
            Console.WriteLine("Media Location Service stand-in: http port " + args[1] + ", tcp port " + args[2] + ", store " + Path.GetFullPath(args[0]) + ", media definitions " + string.Join(" ", args.Skip(3)));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Opens the service on both ports and the media page on the http port
        /// </summary>
        public static Locator Start(string sStore, int iHttpPort, int iTcpPort, IEnumerable<string> sDefinitions)
        {
            Locator oLocator = new Locator();
            oLocator._sStore = sStore;
            oLocator._iHttpPort = iHttpPort;
            oLocator._sDefinitions = sDefinitions.Select(s => s.ToUpper()).ToList();

            WSHttpBinding oHttpBinding = new WSHttpBinding(SecurityMode.None);
            oHttpBinding.MaxReceivedMessageSize = int.MaxValue;
            oHttpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            NetTcpBinding oTcpBinding = new NetTcpBinding(SecurityMode.None);
            oTcpBinding.MaxReceivedMessageSize = int.MaxValue;
            oTcpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;

            oLocator._oHost = new ServiceHost(oLocator);
            // Mono's net.tcp service loses a connection that comes while it still closes the one before: one session at a time
            oLocator._oHost.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentSessions = 1 });
            oLocator._oHost.AddServiceEndpoint(typeof(ILocator), oHttpBinding, "http://localhost:" + iHttpPort + "/" + ServicePage);
            oLocator._oHost.AddServiceEndpoint(typeof(ILocator), oTcpBinding, "net.tcp://localhost:" + iTcpPort + "/" + ServicePage);
            oLocator._oHost.Open();

            oLocator._oMediaPage = new HttpListener();
            oLocator._oMediaPage.Prefixes.Add("http://+:" + iHttpPort + "/" + MediaPage + "/");
            oLocator._oMediaPage.Start();
            oLocator._oMediaPage.BeginGetContext(oLocator.ServeMedia, null);
            return oLocator;
        }

        public void Dispose()
        {
            _oMediaPage.Close();
            _oHost.Abort();
        }

        /// <summary>
        /// The media page: answers GET with the file named by the query, 404 where there is none
        /// </summary>
        private void ServeMedia(IAsyncResult oResult)
        {
            HttpListenerContext oContext;
            try
            {
                oContext = _oMediaPage.EndGetContext(oResult);
                _oMediaPage.BeginGetContext(ServeMedia, null);
            }
            catch (Exception)
            {
                return; // closed
            }
            var oQuery = oContext.Request.QueryString;
            string sPath = FilePath(oQuery["sy"] ?? "", oQuery["ty"] ?? "", oQuery["i"] ?? "", oQuery["up"], oQuery["us"], oQuery["e"]);
            if (File.Exists(sPath))
            {
                byte[] btData = File.ReadAllBytes(sPath);
                oContext.Response.OutputStream.Write(btData, 0, btData.Length);
            }
            else
                oContext.Response.StatusCode = 404;
            oContext.Response.Close();
        }

        private string FilePath(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension)
        {
            string sName = sUserPrefix + sID + sUserSuffix;
            if (!string.IsNullOrEmpty(sOverrideExtension))
                sName += "." + sOverrideExtension.TrimStart('.');
            return Path.Combine(_sStore, sSystem.ToLower(), sType.ToLower(), sName.ToLower());
        }

        /// <summary>
        /// The path of a file whose media definition was named at start; a fault for any other
        /// </summary>
        private string KnownFilePath(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension)
        {
            if (!_sDefinitions.Contains((sSystem + "/" + sType).ToUpper()))
                throw new FaultException(NOT_KNOWN);
            return FilePath(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension);
        }

        private byte[] ReadFile(string sPath)
        {
            if (!File.Exists(sPath))
                throw new FaultException("File not found: " + sPath);
            return File.ReadAllBytes(sPath);
        }

        private string ServingURL(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension)
        {
            KnownFilePath(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension);
            string sHost = OperationContext.Current.IncomingMessageHeaders.To.Host;
            return "http://" + sHost + ":" + _iHttpPort + "/" + MediaPage + "?sy=" + HttpUtility.UrlEncode(sSystem) + "&ty=" + HttpUtility.UrlEncode(sType) + "&i=" + HttpUtility.UrlEncode(sID)
                + "&up=" + HttpUtility.UrlEncode(sUserPrefix) + "&us=" + HttpUtility.UrlEncode(sUserSuffix) + "&e=" + HttpUtility.UrlEncode(sOverrideExtension);
        }

        public string GetSavePath(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum)
        {
            return KnownFilePath(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension);
        }

        public string GetPhysicalPath2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD)
        {
            return KnownFilePath(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension);
        }

        public string GetServingURL2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD)
        {
            return ServingURL(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension);
        }

        public bool FileExists2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum)
        {
            return File.Exists(KnownFilePath(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension));
        }

        public byte[] GetFileContents2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD)
        {
            return ReadFile(KnownFilePath(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension));
        }

        public Stream GetFileContentStream2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD)
        {
            return new MemoryStream(ReadFile(KnownFilePath(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension)));
        }

        public string GetCloudURL2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD, DateTime dtExpiry)
        {
            // No cloud store here: its own serving URL stands in for the cloud's
            string sURL = ServingURL(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension);
            if (dtExpiry != DateTime.MinValue)
                sURL += "&expiry=" + HttpUtility.UrlEncode(dtExpiry.ToString("s"));
            return sURL;
        }

        public FileDetails GetFileDetails2(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD)
        {
            FileDetails oFD = new FileDetails();
            oFD.ServingURL = ServingURL(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension);
            string sPath = FilePath(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension);
            oFD.PhysicalPath = sPath;
            oFD.Exists = File.Exists(sPath);
            if (oFD.Exists)
            {
                oFD.FileSize = new FileInfo(sPath).Length;
                try
                {
                    using (Image oImage = Image.FromFile(sPath))
                    {
                        oFD.Height = oImage.Height;
                        oFD.Width = oImage.Width;
                    }
                }
                catch (Exception)
                {
                    // not an image: height and width stay 0
                }
            }
            return oFD;
        }

        public bool SaveFileContents(byte[] bteData, string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD, SaveResizeDetailsList lstoSRDL)
        {
            List<string> sPaths = new List<string> { KnownFilePath(sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension) };
            if (lstoSRDL != null)
                sPaths.AddRange(lstoSRDL.Select(oSRD => FilePath(sSystem, oSRD.SaveToType, sID, sUserPrefix, sUserSuffix, sOverrideExtension)));
            foreach (string sPath in sPaths)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(sPath));
                File.WriteAllBytes(sPath, bteData);
            }
            return true;
        }

        // Members that MediaLocator never calls

        public string GetPhysicalPath(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD) { throw new NotSupportedException(); }
        public string GetServingURL(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD) { throw new NotSupportedException(); }
        public bool FileExists(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum) { throw new NotSupportedException(); }
        public byte[] GetFileContents(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD) { throw new NotSupportedException(); }
        public Stream GetFileContentStream(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD) { throw new NotSupportedException(); }
        public string GetCloudURL(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD, DateTime dtExpiry) { throw new NotSupportedException(); }
        public FileDetails GetFileDetails(string sInstallationCode, string sInstallationGroup, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubstitutions, string sArgumentCheckSum, ResizeDetails oRD) { throw new NotSupportedException(); }
        public SaveFileContentsStreamResponse SaveFileContentsStream(FileUploadMessage request) { throw new NotSupportedException(); }
        public string ServiceInformation() { throw new NotSupportedException(); }
    }
}
