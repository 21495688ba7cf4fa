using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Web;
using System.Security.Cryptography;
using Bratevik.Resources.MediaLocator.MediaLocatorService;
using System.ServiceModel;
using System.Net;
using System.Xml.Linq;

namespace Bratevik.Resources.MediaLocator
{
    /// <summary>
    /// Main class to call the Media Location Web Service
    /// </summary>
    public class MediaLocator
    {

        #region Private Variables

        /// <summary>
        /// List endpoints as per the locations XML, that are sorted so that the "Location" specified in the constructor will appear first.
        /// If the "Location" name passed is not found, then it will use the first available.
        /// Should no location be specified, for example from a WAP call, then the endpoint list will be used as they are, i.e. same order as the locations XML files
        /// </summary>
        List<EndpointDetails> _oEndpoints = new List<EndpointDetails>();

        /// <summary>
        /// Remembers endpoints that appear to be down, with the time they were blacklisted
        /// </summary>
        private static Hashtable _oBlackListedEndpoints = new Hashtable();
        
        /// <summary>
        /// Error that stipulate more error messages from the media locator service
        /// </summary>
        List<string> _sErrorsThatTriggerRedirect = new List<string>();

        /// <summary>
        /// Message found in the optional redirect part of the error message
        /// </summary>
        private const string NO_SERVERS_LEFT_TO_CHECK = "There are no \"Media Location Services\" left to check";
        /// <summary>
        /// This is the message expected if the media definition is not found with this, as there may be another in the Shared Locations File
        /// </summary>
        private const string TRY_NEXT_ML_SERVER = "Try next Media Location Server";

        // ALL IMPLEMENTATION SHOULD SET THE constructor's Location name so that this MediaLocator knows the order for calling
        // Media Location Services.
        string _sLocation = "";
        string _sInstallationCode = "";
        string _sInstallationGroup = "";
        string _sApplicationMode = "";
        string _sSettingsPath = "";

        // How often the locations should be reloaded
        int _iMinsToBlacklistFor = 5;
        int _iMinsToReload = 10;
        public DateTime ReloadAtUTC = DateTime.MaxValue;

        /// <summary>
        /// The name of the Locations file when more than one Installation is configured
        /// </summary>
        private const string LocationsFileName = "MediaLocations_Locations_$$.xml";


        #endregion

        #region Public Constructors

        public MediaLocator()
            : base()
        {
        }

        /// <summary>
        /// Same as the public constructor, here for EM historical reasons
        /// </summary>
        /// <param name="sInstallationCode"></param>
        /// <param name="sInstallationGroup"></param>
        /// <param name="sApplicationMode"></param>
        /// <param name="sLocation"></param>
        /// <param name="sSettingsPath"></param>
        public MediaLocator(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sLocation, string sSettingsPath)
        {
            Init(sInstallationCode, sInstallationGroup, sApplicationMode, sLocation, sSettingsPath);
        }

        public void Init(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sLocation, string sSettingsPath)
        {

            _sLocation = sLocation ?? "";
            _sInstallationCode = sInstallationCode ?? "";


            _sInstallationGroup = sInstallationGroup ?? "";
            _sApplicationMode = sApplicationMode ?? "";

            _sSettingsPath = sSettingsPath ?? "";

            Reload();
        }

        /// <summary>
        /// Allows for the recall of values in the locations.xml files losing any endpoint values that were not loaded from the xml
        /// </summary>
        public void Reload()
        {
            try
            {
                XDocument oDoc = XDocument.Load(_sSettingsPath + LocationsFileName.Replace("$$", _sInstallationCode));

                foreach (XElement oDescendant in oDoc.Descendants("MediaLocationService").Descendants())
                {
                    switch (oDescendant.Name.LocalName.ToLower()) 
                    {

                        case "minstoreload":
                            if (!int.TryParse(oDescendant.Value, out _iMinsToReload))
                                _iMinsToReload = 10;
                            break;

                        case "minstoblacklistmedialocationservers":
                            if (!int.TryParse(oDescendant.Value, out _iMinsToBlacklistFor))
                                _iMinsToBlacklistFor = 10;
                            break;
                         case "errorsthattriggerredirect":
                            List<string> sErrorsThatTriggerRedirect = new List<string>();
                            foreach (XElement oMessage in oDescendant.Descendants())
                            {
                                if (oMessage.Name.LocalName.ToLower() == "message")
                                {
                                    if (!string.IsNullOrEmpty(oMessage.Value))
                                        sErrorsThatTriggerRedirect.Add(oMessage.Value);
                                }
                            }
                            _sErrorsThatTriggerRedirect = sErrorsThatTriggerRedirect;
                            break;
                    }
                }
                if (_sErrorsThatTriggerRedirect == null)
                    _sErrorsThatTriggerRedirect = new List<string>();

                    var info = from oLocationRef in (oDoc
                                                     .Descendants("LocationList")
                                                     .Descendants("Location"))
                               where ((oLocationRef.Element("WebSiteTcp") != null && oLocationRef.Element("WebSiteTcp").Value != "") ||
                                     (oLocationRef.Element("WebSite") != null && oLocationRef.Element("WebSite").Value != "")) &&
                                     oLocationRef.Attribute("Online").Value == "1"
                               select new
                               {
                                   Name = oLocationRef.Attribute("Name").Value,
                                   MediaLocationServiceHttp = (string)oLocationRef.Element("WebSite") ?? "",
                                   MediaLocationServiceTcp = (string)oLocationRef.Element("WebSiteTcp") ?? "",
                                   MediaLocationServiceSvc = (string)oLocationRef.Element("WebSiteSvc") ?? "",
                                   MediaServingPage = (string)oLocationRef.Element("MediaPage") ?? ""
                               };

                        string sTemp = "";
                        string sHttpTemp = "";
                        bool bFound = false;

                        _oEndpoints.Clear();

                            foreach (var result in info)
                            {
                                    if (result.MediaLocationServiceTcp.Length > 0)
                                        sTemp = result.MediaLocationServiceTcp;
                                    else
                                        sTemp = result.MediaLocationServiceHttp;

                                    sHttpTemp = result.MediaLocationServiceHttp; 

                                    if (!sTemp.EndsWith("/"))
                                        sTemp += "/";
                                    if (!sHttpTemp.EndsWith("/"))
                                        sHttpTemp += "/";

                                    _oEndpoints.Add(new EndpointDetails(result.Name.ToUpper(),
                                                                        sTemp + result.MediaLocationServiceSvc,
                                                                        sHttpTemp + result.MediaServingPage));

                                    bFound = bFound || result.Name.ToUpper() == _sLocation.ToUpper();
                            }
                            if (_oEndpoints.Count == 0)
                            {
                                throw new Exception("No \"MediaLocationService\" values found.");
                            }
                            if (bFound)
                            {
                                int j = _oEndpoints.Count;
                                for (int i = 0; i < j; i++)
                                {
                                    if (_oEndpoints[i].Location.ToUpper() == _sLocation.ToUpper())
                                    {
                                        while (_oEndpoints.Count > j)
                                        {
                                            _oEndpoints.RemoveAt(0);
                                        }
                                        break;
                                    }
                                    else
                                        _oEndpoints.Add(_oEndpoints[i]);
                                }
                                if (j != _oEndpoints.Count)
                                    throw new Exception("Endpoints have been lost or duplicated during the reordering process");
                            }
                            ReloadAtUTC = DateTime.UtcNow.AddMinutes(_iMinsToReload);
            }
            catch (Exception oEx)
            {
                throw new Exception("Unable to load MediaLocationService values from locations file: " + oEx.Message, oEx);
            }
        }

        #endregion


        #region Endpoint selection and redirect logic

        private Bratevik.Resources.MediaLocator.MediaLocatorService.LocatorClient GetLocatorClient(ref Hashtable oEndpointsChecked, ref EndpointDetails oEndpointUsed)
        {
            return GetLocatorClient(ref oEndpointsChecked, ref oEndpointUsed, false);
        }
        private Bratevik.Resources.MediaLocator.MediaLocatorService.LocatorClient GetLocatorClient(ref Hashtable oEndpointsChecked, ref EndpointDetails oEndpointUsed, bool bUseStreamingTransferMode)
        {
            //Attempt to determine which endpoint can be called
            EndpointAddress oEA;
            WSHttpBinding oHttpBinding;
            NetTcpBinding oTcpBinding;

            ClearBlackListedEndpoints();

            if (oEndpointsChecked == null)
                oEndpointsChecked = new Hashtable();

            // Call them in the order that they appear in the defined list - i.e. assume there is an order that wants to be respected
            foreach (EndpointDetails oE in _oEndpoints)
            {
                if (!oEndpointsChecked.ContainsKey(oE.URI) &&
                    !_oBlackListedEndpoints.ContainsKey(oE.URI.AbsoluteUri))
                {
                    oEndpointUsed = oE;
                    break;
                }
            }
            if (oEndpointUsed == null)
            {
                string sTemp = "";
                IDictionaryEnumerator oEnum = oEndpointsChecked.GetEnumerator();
                while (oEnum.MoveNext())
                {
                    if (sTemp.Length > 0)
                        sTemp += ", ";
                    sTemp += oEnum.Value.ToString();
                }
                throw new Exception(NO_SERVERS_LEFT_TO_CHECK + " (tried " + sTemp + ")");
            }


            if (!oEndpointsChecked.ContainsKey(oEndpointUsed.URI))
                oEndpointsChecked.Add(oEndpointUsed.URI, oEndpointUsed.Location);

            SpnEndpointIdentity oIdentity = new SpnEndpointIdentity("");


            if (oEndpointUsed.URI.Scheme.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
            {
                oHttpBinding = new WSHttpBinding();
                oEA = new EndpointAddress(oEndpointUsed.URI, oIdentity);

                oHttpBinding.Name = oEndpointUsed.Location;
                oHttpBinding.Security.Mode = SecurityMode.None;
                oHttpBinding.Security.Message.NegotiateServiceCredential = true;
                oHttpBinding.OpenTimeout = new TimeSpan(0, 0, 10);
                oHttpBinding.ReceiveTimeout = new TimeSpan(0, 5, 0);
                oHttpBinding.SendTimeout = new TimeSpan(0, 5, 0);
                oHttpBinding.MaxReceivedMessageSize = int.MaxValue;
                oHttpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                return new LocatorClient(oHttpBinding, oEA);
            }
            else
            {
                oTcpBinding = new NetTcpBinding();
                oEA = new EndpointAddress(oEndpointUsed.URI, oIdentity);

                oTcpBinding.Name = oEndpointUsed.Location;
                oTcpBinding.Security.Mode = SecurityMode.None;
                oTcpBinding.OpenTimeout = new TimeSpan(0, 0, 10);
                oTcpBinding.ReceiveTimeout = new TimeSpan(0, 5, 0);
                oTcpBinding.SendTimeout = new TimeSpan(0, 5, 0);
                oTcpBinding.MaxReceivedMessageSize = int.MaxValue;
                oTcpBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;

                return new LocatorClient(oTcpBinding, oEA);
            }
        }

        /// <summary>
        /// Determine whether we should continue with the call to the next media location service
        /// </summary>
        /// <param name="oEndpoint"></param>
        /// <param name="oException"></param>
        /// <param name="sReturnedMsg"></param>
        /// <returns></returns>
        private bool RedirectToNextMediaServer(EndpointDetails oEndpoint, Exception oException, ref string sReturnedMsg)
        {
            bool bReturnVal = false;
            try
            {
                //Re Throws the exception, but classifies it
                throw oException;
            }
            catch (EndpointNotFoundException)
            {
                //Black list it
                AddEndpointToBlacklist(oEndpoint);

                //Have another go with the next created list
                bReturnVal = true;
            }
            catch (Exception oEx)
            {
                //check all possible bad messages as stated in the toubleshooting guide

                bool bErrorsFound = false;
                foreach (string sErr in _sErrorsThatTriggerRedirect)
                {
                    if (oEx.Message.IndexOf(sErr, StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        bErrorsFound = true;
                        break;
                    }
                }
                if (bErrorsFound)
                {
                    //Black list it
                    AddEndpointToBlacklist(oEndpoint);

                    //Have another go with the next created list
                    bReturnVal = true;
                }
                else if (oEx.Message.IndexOf("Media definition not known by this media server", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                    oEx.Message.IndexOf(TRY_NEXT_ML_SERVER, StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    //Have another go with the next created list
                    bReturnVal = true;
                    ProcessRedirectRecommendations(oEx.Message);
                }
                else
                {
                    sReturnedMsg += oEx.Message;
                }
            }
            return bReturnVal;
        }

        private void ProcessRedirectRecommendations(string sMessage)
        {
            if (sMessage.IndexOf("Redirect:", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                string[] sLocations = sMessage.Split('|');
                foreach (string sLocation in sLocations)
                {
                    if (sLocation.StartsWith("Redirect:not", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string sTemp = sLocation.Substring("Redirect:not".Length).ToUpper();
                        EndpointDetails oTempEP = _oEndpoints.Find(e => e.Location == sTemp);
                        if (oTempEP != null)
                            AddEndpointToBlacklist(oTempEP);
                    }
                }
            }
        }

        private void ClearBlackListedEndpoints()
        {
            if (_oBlackListedEndpoints.Count > 0)
            {
                IDictionaryEnumerator oBlackListedEndpoint;
                lock (_oBlackListedEndpoints)
                    oBlackListedEndpoint = new Hashtable(_oBlackListedEndpoints).GetEnumerator();
                while (oBlackListedEndpoint.MoveNext())
                {

                    if (((EndpointDetails)oBlackListedEndpoint.Value).LastBlacklistedAt.AddMinutes(_iMinsToBlacklistFor) < DateTime.UtcNow)
                        RemoveEndpointFromBlacklist((EndpointDetails)oBlackListedEndpoint.Value);
                }
            }
        }

        private void RemoveEndpointFromBlacklist(EndpointDetails oEndpoint)
        {
            lock (_oBlackListedEndpoints)
            {
                if (oEndpoint != null && _oBlackListedEndpoints.ContainsKey(oEndpoint.URI.AbsoluteUri))
                {
                    _oBlackListedEndpoints.Remove(oEndpoint.URI.AbsoluteUri);
                }
            }
        }
        private void AddEndpointToBlacklist(EndpointDetails oEndpoint)
        {
            lock (_oBlackListedEndpoints)
            {
                if (oEndpoint != null && !_oBlackListedEndpoints.ContainsKey(oEndpoint.URI.AbsoluteUri))
                {
                    oEndpoint.LastBlacklistedAt = DateTime.UtcNow;
                    _oBlackListedEndpoints.Add(oEndpoint.URI.AbsoluteUri, oEndpoint);
                }
            }
        }

        #endregion Endpoint selection and redirect logic


        #region Media Locator Service wrappers


        /// <summary>
        /// This function will be used to call the GetSavePath Media Locator Service Function and is here to allow Non UI clients write
        /// things back to the server - Thumbnails, Media from URLs etc.
        /// This function is equivalent to GetSavePath() without the 3 options
        /// </summary>
        /// <param name="sSystem">Ususally FR, used to define the location the media should be found</param>
        /// <param name="sType">Type of media we are looking for, e.g. PI, PIA</param>
        /// <param name="sID">e.g. ActivityID like 5434EFEB2D894DF09AC2294EB795FFC3</param>
        /// <param name="sReturnedMsg">If this persists the is an error to display</param>
        /// <returns></returns>
        [Obsolete("Use SaveFileContents.")]
        public string GetSavePath(string sSystem, string sType, string sID, ref string sReturnedMsg)
        {
            return GetSavePath(sSystem, sType, sID, string.Empty, string.Empty, string.Empty, null, ref sReturnedMsg);
        }

        /// <summary>
        /// This function will be used to call the GetSavePath Media Locator Service Function and is here to allow Non UI clients write
        /// things back to the server - Thumbnails, Media from URLs etc.
        /// </summary>
        /// <param name="sSystem">Ususally FR, used to define the location the media should be found</param>
        /// <param name="sType">Type of media we are looking for, e.g. PI, PIA</param>
        /// <param name="sID">e.g. ActivityID like 5434EFEB2D894DF09AC2294EB795FFC3</param>
        /// <param name="sReturnedMsg">If this persists the is an error to display</param>
        /// <returns></returns>
        [Obsolete("Use SaveFileContents.")]
        public string GetSavePath(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ref string sReturnedMsg)
        {

            return CallMediaWebService("GetSavePath", sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, ref sReturnedMsg, true);
        }


        /// <summary>
        /// Will retrieve the "Physical Path" for the media passed. If sOverrideExtension is used for types that have no registered extension or where the media type is multi-extensional then the full path of the
        /// file is returned and note to the caller that it must truncate if they want the original physical path value
        /// </summary>
        /// <param name="sSystem"></param>
        /// <param name="sType"></param>
        /// <param name="sID"></param>
        /// <param name="sReturnedMsg"></param>
        /// <returns></returns>
        public string GetPhysicalPath(string sSystem, string sType, string sID, ref string sReturnedMsg)
        {
            return GetPhysicalPath(sSystem, sType, sID, string.Empty, string.Empty, string.Empty, null, ref sReturnedMsg);
        }

        /// <summary>
        /// This function will be used to call the GetPhysicalPath Media Locator Service Function.
        /// </summary>
        /// <param name="sSystem">Ususally FR, used to define the location the media should be found</param>
        /// <param name="sType">Type of media we are looking for, e.g. PI, PIA</param>
        /// <param name="sID">e.g. ActivityID like 5434EFEB2D894DF09AC2294EB795FFC3</param>
        /// <param name="sReturnedMsg">If this persists the is an error to display</param>
        /// <returns></returns>
        public string GetPhysicalPath(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ref string sReturnedMsg)
        {

            return CallMediaWebService("GetPhysicalPath", sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, ref sReturnedMsg, true);
        }

        public string GetPhysicalPath(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ref string sReturnedMsg)
        {
            return CallMediaWebService(sInstallationCode, sInstallationGroup, sApplicationMode, "GetPhysicalPath", sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, ref sReturnedMsg, null, null, true);
        }



        /// <summary>
        /// using the Location.GetUri() function defined in the locations for this Media Locator instance will return the URL that you would need to obtain a view of this piece of media.
        /// </summary>
        /// <param name="sSystem">ALRS/FR etc</param>
        /// <param name="sType">PI, WI etc</param>
        /// <param name="sID">623E97023FE5CF1363D821EBB9D448B5</param>
        /// <param name="sUserPrefix">Modifies the filename with a prefix specified</param>
        /// <param name="sUserSuffix">Modifies the filename with a suffix specified</param>
        /// <param name="sOverrideExtension">Should be attempted before using the standard short extension for a given type, where the type is multi-extension this may help</param>
        /// <param name="sReturnedMsg">String containing error if occured</param>
        /// <returns>URI</returns>
        public string GetServingURL(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ref string sReturnedMsg)
        {
            return CallMediaWebService("GetServingURL", sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, ref sReturnedMsg, true);
        }
        /// <summary>Using the Location.GetUri() function defined in the locations for this Media Locator service will return the URL that you would 
        /// need to obtain a view of this piece of media.</summary>
        /// <param name="sSystem">ALRS/FR etc</param>
        /// <param name="sType">PI, WI etc</param>
        /// <param name="sID">623E97023FE5CF1363D821EBB9D448B5</param>
        /// <param name="sUserPrefix">Modifies the filename with a prefix specified</param>
        /// <param name="sUserSuffix">Modifies the filename with a suffix specified</param>
        /// <param name="sOverrideExtension">Should be attempted before using the standard short extension for a given type, where the type is multi-extension this may help</param>
        /// <param name="oRD">Resize paramenters that can used to manipulate the image before it is served</param>
        /// <param name="sReturnedMsg">String containing error if occured</param>
        /// <returns>URI</returns>
        public string GetServingURL(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, ref string sReturnedMsg)
        {
            return CallMediaWebService(_sInstallationCode, _sInstallationGroup, _sApplicationMode, "GetServingURL", sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, ref sReturnedMsg, oRD, null, false);
        }

        /// <summary>Using the Location.GetUri() function defined in the locations for this Media Locator service will return the URL that you would 
        /// need to obtain a view of this piece of media.</summary>
        /// <param name="sSystem">ALRS/FR etc</param>
        /// <param name="sType">PI, WI etc</param>
        /// <param name="sID">623E97023FE5CF1363D821EBB9D448B5</param>
        /// <param name="sUserPrefix">Modifies the filename with a prefix specified</param>
        /// <param name="sUserSuffix">Modifies the filename with a suffix specified</param>
        /// <param name="sOverrideExtension">Should be attempted before using the standard short extension for a given type, where the type is multi-extension this may help</param>
        /// <param name="oRD">Resize paramenters that can used to manipulate the image before it is served</param>
        /// <param name="bBuildURLOnMLServer"></param>
        /// <param name="sReturnedMsg">String containing error if occured</param>
        /// <returns>URI</returns>
        public string GetServingURL(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, bool bBuildURLOnMLServer, ref string sReturnedMsg)
        {
            return CallMediaWebService(_sInstallationCode, _sInstallationGroup, _sApplicationMode, "GetServingURL", sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, ref sReturnedMsg, oRD, null, bBuildURLOnMLServer);
        }

        /// <summary>Using the Location.GetUri() function defined in the locations for this Media Locator service will return the URL that you would 
        /// need to obtain a view of this piece of media.</summary>
        /// <param name="sSystem">ALRS/FR etc</param>
        /// <param name="sType">PI, WI etc</param>
        /// <param name="sID">623E97023FE5CF1363D821EBB9D448B5</param>
        /// <param name="sUserPrefix">Modifies the filename with a prefix specified</param>
        /// <param name="sUserSuffix">Modifies the filename with a suffix specified</param>
        /// <param name="sOverrideExtension">Should be attempted before using the standard short extension for a given type, where the type is multi-extension this may help</param>
        /// <param name="oRD">Resize paramenters that can used to manipulate the image before it is served</param>
        /// <param name="bBuildURLOnMLServer"></param>
        /// <param name="sReturnedMsg">String containing error if occured</param>
        /// <returns>URI</returns>
        public string GetServingURL(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, bool bBuildURLOnMLServer, ref string sReturnedMsg)
        {
            return CallMediaWebService(sInstallationCode, sInstallationGroup, sApplicationMode, "GetServingURL", sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, ref sReturnedMsg, oRD, null, bBuildURLOnMLServer);
        }


        private string CallMediaWebService(string sAction, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ref string sReturnedMsg, bool bCheck)
        {
            return CallMediaWebService(_sInstallationCode, _sInstallationGroup, _sApplicationMode, sAction, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, ref sReturnedMsg, new ResizeDetails(), null, false);
        }

        private string CallMediaWebService(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sAction, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ref string sReturnedMsg, ResizeDetails oRD, Hashtable oEndpointsChecked, bool bBuildURLOnMLServer)
        {
            sReturnedMsg = "";

            //Before doing any work - are the locations due for a refresh?
            if (DateTime.UtcNow > ReloadAtUTC)
            {
                try { Reload(); }
                catch { }
            }

            string sCS = CheckSum(sInstallationCode, sSystem, sType, sID);
            string sSubList = "";
            if (sSubstitutions != null)
                sSubList = String.Join("||", sSubstitutions.ToArray());
            string sReturnValue = "";

            //Special Case - The call to this code is for a serving URL, the client has specified that it wishes to build the URL without calling the webservice
            if (sAction.ToLower() == "getservingurl" && !bBuildURLOnMLServer)
            {
                try
                {
                    sReturnValue = BuildServingURLLocally(sInstallationCode, sInstallationGroup, sApplicationMode, sAction, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubList, oRD, sCS);
                    return sReturnValue;
                }
                catch (Exception oEx)
                {
                    sReturnedMsg = "Error in " + sAction + " call: " + oEx.Message + (oEx.InnerException == null ? "" : " InnerException:" + oEx.InnerException.Message);
                    return "";
                }
            }
            //General Case - The Media Location Service is designed to resolve retrieve the path to media / etc
            else
            {
                //Checkout WCF object
                LocatorClient oClient = null;
                EndpointDetails oEndpointUsed = null;
                try
                {
                    //Create client
                    oClient = GetLocatorClient(ref oEndpointsChecked, ref oEndpointUsed);

                    //Call client
                    switch (sAction.ToLower())
                    {

                        case "getservingurl":
                            sReturnValue = oClient.GetServingURL2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubList, sCS, oRD == null ? null : oRD.ToMediaLocatorServiceResizeDetails());
                            break;
                        case "getphysicalpath":
                            sReturnValue = oClient.GetPhysicalPath2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubList, sCS, oRD == null ? null : oRD.ToMediaLocatorServiceResizeDetails());
                            break;
                        case "getsavepath":
                            sReturnValue = oClient.GetSavePath(sInstallationCode, sInstallationGroup, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubList, sCS);
                            break;
                    }

                    oClient.Close();

                    return sReturnValue;
                }
                catch (Exception oEx)
                {
                    if (RedirectToNextMediaServer(oEndpointUsed, oEx, ref sReturnedMsg))
                    {
                        //Call this function again with new list of endpoints
                        return CallMediaWebService(sInstallationCode, sInstallationGroup, sApplicationMode, sAction, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, ref sReturnedMsg, oRD, oEndpointsChecked, bBuildURLOnMLServer);
                    }
                    else
                    {
                        sReturnedMsg = "Error in " + sAction + " call: " + oEx.Message + (oEx.InnerException == null ? "" : " InnerException:" + oEx.InnerException.Message);
                    }
                }
                finally
                {
                    if (oClient != null)
                    {
                        oClient.Abort();
                        oClient = null;
                    }
                }
                return "";
            }
        }

        private string BuildServingURLLocally(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sAction, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, string sSubList, ResizeDetails oRD, string sCheckSum)
        {

            StringBuilder sbRV = new StringBuilder();
            string sActualEndpoints = "";
            foreach (EndpointDetails oEp in _oEndpoints)
            {
                if (sActualEndpoints.Length > 0)
                    sActualEndpoints += ", ";
                sActualEndpoints += oEp.Location;
                if (!_oBlackListedEndpoints.ContainsKey(oEp.URI.AbsoluteUri) && oEp.HttpURI.ToString().Length > 0)
                {
                    sbRV.Append(oEp.HttpURI.AbsoluteUri + "?");
                    break;
                }
            }
            if (sbRV.Length == 0)
                throw new Exception(NO_SERVERS_LEFT_TO_CHECK + " (tried " + sActualEndpoints + ")");

            sbRV.Append("ic=" + HttpUtility.UrlEncode(sInstallationCode));
            sbRV.Append("&ig=" + HttpUtility.UrlEncode(sInstallationGroup));
            sbRV.Append("&sy=" + HttpUtility.UrlEncode(sSystem));
            sbRV.Append("&ty=" + HttpUtility.UrlEncode(sType));
            sbRV.Append("&i=" + HttpUtility.UrlEncode(sID));
            if (sUserPrefix.Length > 0)
                sbRV.Append("&up=" + HttpUtility.UrlEncode(sUserPrefix));
            if (sUserSuffix.Length > 0)
                sbRV.Append("&us=" + HttpUtility.UrlEncode(sUserSuffix));
            if (sOverrideExtension.Length > 0)
                sbRV.Append("&e=" + HttpUtility.UrlEncode(sOverrideExtension));
            if (sCheckSum.Length > 0)
                sbRV.Append("&k=" + HttpUtility.UrlEncode(sCheckSum));
            if (sSubList.Length > 0)
                sbRV.Append("&sb=" + HttpUtility.UrlEncode(sSubList));
            if (sApplicationMode.Length > 0)
                sbRV.Append("&am=" + HttpUtility.UrlEncode(sApplicationMode));

            if (oRD != null)
            {
                if (oRD.Scale != 0) sbRV.Append("&sc=" + HttpUtility.UrlEncode(oRD.Scale.ToString()));
                if (oRD.Width != 0) sbRV.Append("&w=" + HttpUtility.UrlEncode(oRD.Width.ToString()));
                if (oRD.Height != 0) sbRV.Append("&h=" + HttpUtility.UrlEncode(oRD.Height.ToString()));
                if (oRD.Resolution != 0 && oRD.Resolution != 200) sbRV.Append("&res=" + HttpUtility.UrlEncode(oRD.Resolution.ToString()));
                if (oRD.CacheTimeout != 0) sbRV.Append("&cto=" + HttpUtility.UrlEncode(oRD.CacheTimeout.ToString()));

            }
            if (sOverrideExtension.Length == 0 || !(new string[] {"jpg", "gif", "bmp", "wma", "mpg", "wav", "bin", "txt", "xml", "tif"}).Contains(sOverrideExtension.Replace(".", "").ToLower()))
                sbRV.Append("&ie=.fix");

            return sbRV.ToString();


        }

        #endregion




        /// <summary>
        /// This function will attempt to save a file from the web to a location on the server
        /// </summary>
        /// <param name="sURL">URL of the file to download</param>
        /// <param name="sFile">Save path of the file</param>
        /// <param name="sReturnedMsg">Error messages</param>
        /// <returns></returns>
        public bool SaveWebFile(string sURL, string sFile, ref string sReturnedMsg)
        {
            sReturnedMsg = "";
            WebClient oClient = null;
            try
            {
                oClient = new WebClient();
                oClient.DownloadFile(sURL, sFile);

                if (File.Exists(sFile))
                {
                    return true;
                }
                else
                {
                    sReturnedMsg = "Error in Download: File not Found";
                }
            }
            catch (Exception oEx)
            {
                sReturnedMsg = "Error in Download: " + oEx.Message;
            }
            finally
            {
                if (oClient != null)
                {
                    oClient.Dispose();
                    oClient = null;
                }
            }
            if (sReturnedMsg.Length == 0)
                sReturnedMsg = "Error in Download: Failed";
            return false;
        }

        public string GetTextFileContents(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ref string sReturnedMsg)
        {
            return GetTextFileContents(_sInstallationCode, _sInstallationGroup, _sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, ref sReturnedMsg);
        }

        public string GetTextFileContents(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ref string sReturnedMsg)
        {
            sReturnedMsg = "";
            byte[] btData = GetFileContents(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, null, null, ref sReturnedMsg);
            if (sReturnedMsg.Length > 0)
                throw new Exception(sReturnedMsg);

            Encoding oEncoding = DetectEncoding(btData);

            if (oEncoding != null)
                return oEncoding.GetString(btData, oEncoding.GetPreamble().Length, btData.Length - oEncoding.GetPreamble().Length);
            else
                return Encoding.GetEncoding("windows-1252").GetString(btData);
        }

        public byte[] GetFileContents(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, ref string sReturnedMsg)
        {
            return GetFileContents(_sInstallationCode, _sInstallationGroup, _sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, null, ref sReturnedMsg);

        }

        public byte[] GetFileContents(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, ref string sReturnedMsg)
        {
            return GetFileContents(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, null, ref sReturnedMsg);
        }
        private byte[] GetFileContents(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, Hashtable oEndpointsChecked, ref string sReturnedMsg)
        {
            sReturnedMsg = "";

            string sCS = CheckSum(sInstallationCode, sSystem, sType, sID);
            string sSubList = "";
            if (sSubstitutions != null)
                sSubList = String.Join("||", sSubstitutions.ToArray());

            byte[] btReturnValue = null;

            LocatorClient oClient = null;
            EndpointDetails oEndpointUsed = null;
            try
            {

                //Create client
                oClient = GetLocatorClient(ref oEndpointsChecked, ref oEndpointUsed);

                //Call the method on the client
                btReturnValue = oClient.GetFileContents2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubList, sCS, oRD == null ? null : oRD.ToMediaLocatorServiceResizeDetails());

                //Close the connection
                oClient.Close();

            }
            catch (Exception oEx)
            {
                if (RedirectToNextMediaServer(oEndpointUsed, oEx, ref sReturnedMsg))
                {
                    //Call this function again with new list of endpoints
                    return GetFileContents(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, oEndpointsChecked, ref sReturnedMsg);
                }
                else
                {
                    sReturnedMsg = "Error in GetFileContents call: " + oEx.Message + (oEx.InnerException == null ? "" : " InnerException: " + oEx.InnerException.Message);
                }
            }
            finally
            {
                if (oClient != null)
                {
                    oClient.Abort();
                    oClient = null;
                }
            }



            return btReturnValue;

        }

        public Stream GetFileContentStream(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, ref string sReturnedMsg)
        {
            return GetFileContentStream(_sInstallationCode, _sInstallationGroup, _sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, null, ref sReturnedMsg);

        }

        public Stream GetFileContentStream(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, ref string sReturnedMsg)
        {
            return GetFileContentStream(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, null, ref sReturnedMsg);
        }
        
        private Stream GetFileContentStream(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, Hashtable oEndpointsChecked, ref string sReturnedMsg)
        {
            sReturnedMsg = "";

            string sCS = CheckSum(sInstallationCode, sSystem, sType, sID);
            string sSubList = "";
            if (sSubstitutions != null)
                sSubList = String.Join("||", sSubstitutions.ToArray());

            Stream oReturnValue = null;

            LocatorClient oClient = null;
            EndpointDetails oEndpointUsed = null;
            try
            {

                //Create client
                oClient = GetLocatorClient(ref oEndpointsChecked, ref oEndpointUsed, true);

                //Call the method on the client
                oReturnValue = oClient.GetFileContentStream2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubList, sCS, oRD == null ? null : oRD.ToMediaLocatorServiceResizeDetails());
                

                //Close the connection
                oClient.Close();

            }
            catch (Exception oEx)
            {
                if (RedirectToNextMediaServer(oEndpointUsed, oEx, ref sReturnedMsg))
                {
                    //Call this function again with new list of endpoints
                    return GetFileContentStream(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, oEndpointsChecked, ref sReturnedMsg);
                }
                else
                {
                    sReturnedMsg = "Error in GetFileContentStream call: " + oEx.Message + (oEx.InnerException == null ? "" : " InnerException: " + oEx.InnerException.Message);
                }
            }
            finally
            {
                if (oClient != null)
                {
                    oClient.Abort();
                    oClient = null;
                }
            }



            return oReturnValue;

        }

        /// <summary>
        /// Saves the binary data that has been passed as the media asset specified, with the options on the server as specified.
        /// </summary>
        /// <param name="strData">Media Data</param>
        /// <param name="sSystem">System of the Media</param>
        /// <param name="sType">Type of the Media</param>
        /// <param name="sID">ID of the Media</param>
        /// <param name="sUserPrefix">Any File name prefix (used sparingly)</param>
        /// <param name="sUserSuffix">Any File name suffix</param>
        /// <param name="sOverrideExtension">An Extension for the file. Should be passed if you want to ensure there is always an extension</param>
        /// <param name="sSubstitutions">special substitutions</param>
        /// <param name="oRD">Settings for resizing the media</param>
        /// <param name="lstoSRDL">If you want to save the media in multiple locations</param>
        /// <param name="sReturnedMsg"></param>
        /// <returns></returns>
        public bool SaveFileContents(Stream strData, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, SaveResizeDetailsList lstoSRDL, ref string sReturnedMsg)
        {
            int iStreamLength = Convert.ToInt32(strData.Length);
            Byte[] btData = new byte[iStreamLength];
            int iTotalRead = 0;
            while (iTotalRead < iStreamLength)
            {
                int iRead = strData.Read(btData, iTotalRead, iStreamLength - iTotalRead);
                if (iRead <= 0)
                    break;
                iTotalRead += iRead;
            }
            strData.Close();

            return SaveFileContents(btData, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, lstoSRDL, null, ref sReturnedMsg);
        }

        /// <summary>
        /// Saves the binary data that has been passed as the media asset specified, with the options on the server as specified.
        /// </summary>
        /// <param name="bteData">Media Data</param>
        /// <param name="sSystem">System of the Media</param>
        /// <param name="sType">Type of the Media</param>
        /// <param name="sID">ID of the Media</param>
        /// <param name="sUserPrefix">Any File name prefix (used sparingly)</param>
        /// <param name="sUserSuffix">Any File name suffix</param>
        /// <param name="sOverrideExtension">An Extension for the file. Should be passed if you want to ensure there is always an extension</param>
        /// <param name="sSubstitutions">special substitutions</param>
        /// <param name="oRD">Settings for resizing the media</param>
        /// <param name="lstoSRDL">If you want to save the media in multiple locations</param>
        /// <param name="sReturnedMsg"></param>
        /// <returns></returns>
        public bool SaveFileContents(byte[] bteData, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, SaveResizeDetailsList lstoSRDL, ref string sReturnedMsg)
        {
            return SaveFileContents(bteData, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, lstoSRDL, null, ref sReturnedMsg);
        }

        private bool SaveFileContents(byte[] bteData, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, SaveResizeDetailsList lstoSRDL, Hashtable oEndpointsChecked, ref string sReturnedMsg)
        {
            bool bSaved = false;
            LocatorClient oClient = null;
            EndpointDetails oUsedEndpoint = null;
            string sSubList = "";

            string sCheckSum = CheckSum(_sInstallationCode, sSystem, sType, sID);

            sReturnedMsg = "";
            if (sSubstitutions != null)
                sSubList = String.Join("||", sSubstitutions.ToArray());

            try
            {
                //Create client
                oClient = GetLocatorClient(ref oEndpointsChecked, ref oUsedEndpoint);

                //Call the method on the client
                bSaved = oClient.SaveFileContents(bteData, _sInstallationCode, _sInstallationGroup, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubList, sCheckSum, oRD == null ? null : oRD.ToMediaLocatorServiceResizeDetails(), lstoSRDL == null ? null : lstoSRDL.ToMediaLocatorServiceSaveResizeDetailsList());

                //Close the connection
                oClient.Close();

            }
            catch (Exception oEx)
            {
                if (RedirectToNextMediaServer(oUsedEndpoint, oEx, ref sReturnedMsg))
                {
                    //Call this function again with new list of endpoints
                    return SaveFileContents(bteData, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, lstoSRDL, oEndpointsChecked, ref sReturnedMsg);
                }
                else
                {
                    sReturnedMsg = oEx.Message + (oEx.InnerException == null ? "" : " InnerException: " + oEx.InnerException.Message);
                }
            }
            finally
            {
                if (oClient != null)
                {
                    oClient.Abort();
                    oClient = null;
                }
            }


            return bSaved;
        }

        /// <summary>
        /// OBSELETE - Use  GetFileContents() Or GetTextFileContents() instead
        /// For non Media Locator use it has now exteneded via Bratevik.Resources.Extensions the Uri class, use GetWebFileAsText()
        /// </summary>
        [Obsolete("Use GetFileContents() Or GetTextFileContents() instead\nFor non Media Locator use it has now exteneded via Bratevik.Resources.Extensions the Uri class, use GetWebFileAsText()")]
        public string GetWebFileContents(string sURL, Encoding oTextEncoding, ref string sReturnedMsg)
        {
            sReturnedMsg = "";

            Stream oFlow = null;
            StreamReader oF = null;
            string sTemp = "";
            Encoding oBOCEncoding = null;

            try
            {
                oFlow = GetWebFileContents(sURL, ref sReturnedMsg, ref oBOCEncoding);

                if (oFlow == null)
                    throw new ApplicationException(sReturnedMsg);
                if (oTextEncoding == null)
                {
                    if (oBOCEncoding != null)
                        oF = new StreamReader(oFlow, oBOCEncoding);
                    else
                        oF = new StreamReader(oFlow,Encoding.GetEncoding("windows-1252") );
                }
                else
                    oF = new StreamReader(oFlow,oTextEncoding);

                sTemp = oF.ReadToEnd();
            }
            catch (Exception oEx)
            {
                sReturnedMsg = "Download Error: " + oEx.Message;
            }
            finally
            {
                if (oFlow != null)
                    oFlow.Close();
                if (oF != null)
                    oF.Close();
            }
            return sTemp;
        }

        /// <summary>
        /// OBSELETE - Use  GetFileContents() Or GetTextFileContents() instead
        /// For non Media Locator use it has now exteneded via Bratevik.Resources.Extensions the Uri class, use GetWebFileAsStream()
        /// </summary>
        /// <param name="sURL"></param>
        /// <param name="sReturnedMsg"></param>
        /// <param name="oBOCEncoding"></param>
        /// <returns></returns>
        [Obsolete("Use GetFileContents() Or GetTextFileContents() instead\nFor non Media Locator use it has now exteneded via Bratevik.Resources.Extensions the Uri class, use GetWebFileAsStream()")]
        public Stream GetWebFileContents(string sURL, ref string sReturnedMsg, ref Encoding oBOCEncoding)
        {
            //returns error message and out parameter memory stream
            MemoryStream oMs = null;
            WebRequest req = null;
            WebResponse resp = null;
            int iTotalBytesRead = 0;

            sReturnedMsg = "";
            try
            {
                req = WebRequest.Create(sURL);
                resp = req.GetResponse();

                oBOCEncoding = null;
                bool bFirstTime = true;


                    oMs = new MemoryStream();
                    byte[] d = new byte[65537];
                    using (Stream oDownloadStream = resp.GetResponseStream())
                    {
                        iTotalBytesRead = 1;
                        do
                        {
                            iTotalBytesRead = oDownloadStream.Read(d, 0, 65536);
                            oMs.Write(d, 0, iTotalBytesRead);

                            if (bFirstTime && iTotalBytesRead > 3)
                            {
                                bFirstTime = false;
                                oBOCEncoding = DetectEncoding(d);
                            }
                        } while (iTotalBytesRead > 0);
                        oDownloadStream.Close();
                    }
                    oMs.Seek(0, SeekOrigin.Begin);

                resp.Close();
                

            }
            catch (Exception oEx)
            {
                sReturnedMsg = "Error in Download: " + oEx.Message;
            }
            finally
            {
                resp = null;
                req = null;
            }
            return oMs;
        }



        private Encoding DetectEncoding(byte[] btData)
        {
            Encoding oEncoding = null;
            //Detect UTF-8
            if (btData != null && btData.Length > 3)
            {
                if (btData[0] == 0xef && btData[1] == 0xbb && btData[2] == 0xbf) //239 187 191
                    oEncoding = Encoding.UTF8;
                else if (btData[0] == 0xff && btData[1] == 0xfe) // 255 254
                    oEncoding = Encoding.Unicode;
                else if (btData[0] == 0xfe && btData[1] == 0xff) // 254 255
                    oEncoding = Encoding.BigEndianUnicode;
                else if (btData[0] == 0x00 && btData[1] == 0x00 && btData[2] == 0xfe && btData[3] == 0xff) //0 0 254 255
                    oEncoding = new UTF32Encoding(true, true);
                else if (btData[0] == 0x2b && btData[1] == 0x2f && btData[2] == 0x76) //43 47 118
                    oEncoding = Encoding.UTF7;
            }
            return oEncoding;


        }

        public bool FileExists(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ref string sReturnedMsg)
        {
            return FileExists(_sInstallationCode, _sInstallationGroup, _sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, false, null, ref sReturnedMsg);
        }

        public bool FileExists(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, bool bOnlyCheckFirstMediaServer, ref string sReturnedMsg)
        {
            return FileExists(_sInstallationCode, _sInstallationGroup, _sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, bOnlyCheckFirstMediaServer, null, ref sReturnedMsg);
        }

        public bool FileExists(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, bool bOnlyCheckFirstMediaServer, ref string sReturnedMsg)
        {
            return FileExists(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, bOnlyCheckFirstMediaServer, null, ref sReturnedMsg);
        }

        private bool FileExists(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, bool bOnlyCheckFirstMediaServer, Hashtable oEndpointsChecked, ref string sReturnedMsg)
        {
            sReturnedMsg = "";
            LocatorClient oClient = null;
            bool bExists = false;
            EndpointDetails oEndpointUsed = null;

            try
            {
                string sCheckSum = CheckSum(sInstallationCode, sSystem, sType, sID);
                string sSubList = "";
                if (sSubstitutions != null)
                    sSubList = String.Join("||", sSubstitutions.ToArray());

                //Create client
                oClient = GetLocatorClient(ref oEndpointsChecked, ref oEndpointUsed);

                // Need to retry only if we've got more endpoints to check!
                if (oEndpointsChecked.Count <= _oEndpoints.Count)
                {
                    //Call the method on the client
                    bExists = oClient.FileExists2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubList, sCheckSum);
                }

                // If not found, then try again against any other Media Locator services configured in case they can resolve it
                if (!bExists && oEndpointsChecked.Count < _oEndpoints.Count)
                {
                    throw new Exception(TRY_NEXT_ML_SERVER);
                } 
 

                //Close the connection
                oClient.Close();


            }
            catch (Exception oEx)
            {
                bool redirect = true;

                if (oEx.Message.IndexOf("Media definition not known by this media server", StringComparison.InvariantCultureIgnoreCase) == -1)
                {
                    redirect = !bOnlyCheckFirstMediaServer;
                }
                if (redirect && RedirectToNextMediaServer(oEndpointUsed, oEx, ref sReturnedMsg))
                {
                    //Call this function again with new list of endpoints
                    return FileExists(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, bOnlyCheckFirstMediaServer, oEndpointsChecked, ref sReturnedMsg);
                }
                else
                {
                    if ((oEx.Message.IndexOf(NO_SERVERS_LEFT_TO_CHECK, StringComparison.InvariantCultureIgnoreCase) >= 0 && _oBlackListedEndpoints.Count < _oEndpoints.Count) ||
                        (oEx.Message.IndexOf(TRY_NEXT_ML_SERVER, StringComparison.InvariantCultureIgnoreCase) >= 0)
                        )
                    {
                        sReturnedMsg = "";
                        bExists = false;
                    }
                    else
                    {
 
                        sReturnedMsg = "Error in FileExists call: " + oEx.Message + (oEx.InnerException == null ? "" : " InnerException: " + oEx.InnerException.Message);
                    }
                }

            }
            finally
            {
                if (oClient != null)
                {
                    //Close the connection
                    oClient.Abort();
                    oClient = null;
                }
            }


            return bExists;
        }

        [Obsolete("Use FileExists() with specific arguments")]
        public bool FileExists(string sURL)
        {
            return FileExists(sURL, false);
        }
        /// <summary>
        /// Extracts the value of a parameter from the query string of a URL
        /// </summary>
        /// <param name="sQueryString">The URL to search the item for</param>
        /// <param name="sQueryStringSuffix">The name of the parameter to find</param>
        /// <returns></returns>
        private string ExtractParamFromURL(string sQueryString, string sQueryStringSuffix)
        {
            string sLowerQueryString = sQueryString.ToLower();
            sQueryStringSuffix = sQueryStringSuffix.ToLower();

            int iStart = sLowerQueryString.IndexOf("?" + sQueryStringSuffix + "=");
            if (iStart < 0)
                iStart = sLowerQueryString.IndexOf("&" + sQueryStringSuffix + "=");
            if (iStart > 0)
            {
                string sTemp = sQueryString.Substring(iStart + sQueryStringSuffix.Length + 2);
                if (sTemp.IndexOf("&") >= 0)
                    sTemp = sTemp.Substring(0, sTemp.IndexOf("&"));
                return HttpUtility.UrlDecode(sTemp);
            }
            else
                return "";
        }

        /// <summary>
        /// Breaks a Media Locator Service URL up into its constituent parts, then calls FileExists() using the media locator service.
        /// </summary>
        /// <param name="sURL">Must be a valid URL generated by the Media Locator Service - this is know not by calling FileExix() but is used else ware</param>
        /// <param name="bOnlyCheckFirstMediaServer">Flag should be set to false to ensure that the media is not mistakably checked against the wrong media server in 
        /// those cases where the media definition is only know in some media locations</param>
        /// <returns></returns>
        [Obsolete("Use FileExists() with specific arguments")]
        public bool FileExists(string sURL, bool bOnlyCheckFirstMediaServer)
        {
            string sReturnedMsg = "";
            string sArgumentList = ExtractParamFromURL(sURL, "sb");

            List<string> sSubstitutions = new List<string>();

            string[] sArguments = new string[1] { "||" };

            //split the substitutions and put into  list object                       
            foreach (string sArg in sArgumentList.Split(sArguments, StringSplitOptions.RemoveEmptyEntries))
            {
                sSubstitutions.Add(sArg);
            }

            return FileExists(_sInstallationCode, _sInstallationGroup, "", ExtractParamFromURL(sURL, "sy"), ExtractParamFromURL(sURL, "ty"), ExtractParamFromURL(sURL, "i"), ExtractParamFromURL(sURL, "up"), ExtractParamFromURL(sURL, "us"), ExtractParamFromURL(sURL, "e"), sSubstitutions, bOnlyCheckFirstMediaServer, null, ref sReturnedMsg);

        }



        public string GetCloudServingURL(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ref string sReturnedMsg)
        {
            return GetCloudURL(_sInstallationCode, _sInstallationGroup, _sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, DateTime.MinValue, null, ref sReturnedMsg);
        }

        public string GetCloudServingURL(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ref string sReturnedMsg)
        {
            return GetCloudURL(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, DateTime.MinValue, null, ref sReturnedMsg);
        }

        public string GetCloudURL(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, DateTime dtExpiry, Hashtable oEndpointsChecked, ref string sReturnedMsg)
        {
            sReturnedMsg = "";
            LocatorClient oClient = null;
            string sReturnValue = "";
            EndpointDetails oEndpointUsed = null;


            try
            {
                string sCheckSum = CheckSum(sInstallationCode, sSystem, sType, sID);
                string sSubList = "";
                if (sSubstitutions != null)
                    sSubList = String.Join("||", sSubstitutions.ToArray());

                //Create client
                oClient = GetLocatorClient(ref oEndpointsChecked, ref oEndpointUsed);

                
                sReturnValue = oClient.GetCloudURL2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubList, sCheckSum, null, dtExpiry);


                //Close the connection
                oClient.Close();


            }
            catch (Exception oEx)
            {
                if (RedirectToNextMediaServer(oEndpointUsed, oEx, ref sReturnedMsg))
                {
                    //Call this function again with new list of endpoints
                    return GetCloudURL(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, dtExpiry, oEndpointsChecked, ref sReturnedMsg);
                }
                else
                {
                    sReturnedMsg = "Error in GetCloudURL call: " + oEx.Message + (oEx.InnerException == null ? "" : " InnerException: " + oEx.InnerException.Message);
                }

            }
            finally
            {
                if (oClient != null)
                {
                    //Close the connection
                    oClient.Abort();
                    oClient = null;
                }
            }


            return sReturnValue;
        }

        public FileDetails GetFileDetails(string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, ref string sReturnedMsg)
        {
            return GetFileDetails(_sInstallationCode, _sInstallationGroup, _sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, null, ref sReturnedMsg);
        }

        public FileDetails GetFileDetails(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, ref string sReturnedMsg)
        {
            return GetFileDetails(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, null, ref sReturnedMsg);
        }
        private FileDetails GetFileDetails(string sInstallationCode, string sInstallationGroup, string sApplicationMode, string sSystem, string sType, string sID, string sUserPrefix, string sUserSuffix, string sOverrideExtension, List<string> sSubstitutions, ResizeDetails oRD, Hashtable oEndpointsChecked, ref string sReturnedMsg)
        {
            sReturnedMsg = "";

            string sCS = CheckSum(sInstallationCode, sSystem, sType, sID);
            string sSubList = "";
            if (sSubstitutions != null)
                sSubList = String.Join("||", sSubstitutions.ToArray());

            FileDetails oReturnValue = null;

            LocatorClient oClient = null;
            MediaLocatorService.FileDetails oFD = null;
            EndpointDetails oEndpointUsed = null;
            try
            {

                //Create client
                oClient = GetLocatorClient(ref oEndpointsChecked, ref oEndpointUsed, true);

                //Call the method on the client
                oFD = oClient.GetFileDetails2(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubList, sCS, oRD == null ? null : oRD.ToMediaLocatorServiceResizeDetails());
                oReturnValue = new FileDetails(oFD.ServingURL, oFD.PhysicalPath, oFD.Exists, oFD.FileSize, oFD.Height, oFD.Width);

                //Close the connection
                oClient.Close();

            }
            catch (Exception oEx)
            {
                if (RedirectToNextMediaServer(oEndpointUsed, oEx, ref sReturnedMsg))
                {
                    //Call this function again with new list of endpoints
                    return GetFileDetails(sInstallationCode, sInstallationGroup, sApplicationMode, sSystem, sType, sID, sUserPrefix, sUserSuffix, sOverrideExtension, sSubstitutions, oRD, oEndpointsChecked, ref sReturnedMsg);
                }
                else
                {
                    sReturnedMsg = "Error in GetFileDetails call: " + oEx.Message + (oEx.InnerException == null ? "" : " InnerException: " + oEx.InnerException.Message);
                }
            }
            finally
            {
                if (oClient != null)
                {
                    oClient.Abort();
                    oClient = null;
                }
            }

            return oReturnValue;

        }


        #region Other Support Functions


        static private string CheckSum(string sInstallationCode, string sSystem, string sType, string sID)
        {
            string sTemp = sInstallationCode + sID + sSystem + sType;
            string sS1;
            string sS2;
            string sS3;
            int iC1;
            int iC2;
            int iI;
            int iXX;
            if (sTemp == null || sTemp.Length == 0)
                return "";

            iC2 = 0;
            iC1 = 0;
            for (iI = 0; iI <= sTemp.Length - 1; iI++)
            {
                iC1 += Asc(sTemp[iI]);
                iC2 = (iC2 + (iI + 10) * Asc(sTemp[iI])) % 65536;
            }

            while (sTemp.Length < 64)
                sTemp += sTemp;

            sS1 = "";
            for (iI = 64; iI <= sTemp.Length - 1; iI += 64)
            {
                sS1 = sTemp.Substring(0, 64);
                sS2 = "";
                for (iXX = 0; iXX <= 63; iXX++)
                {
                    if (iI + iXX < sTemp.Length)
                        sS2 = sS2 + Chr((byte)(Asc(sS1[iXX]) ^ Asc(sTemp.ToCharArray()[iI + iXX])));
                    else
                        sS2 = sS2 + sS1.ToCharArray()[iXX];
                }
                sTemp = sS2 + sTemp.Substring(64);
            }


            sS1 = "";
            for (iI = 0; iI <= sTemp.Length - 1; iI++, iC1 += 10, iC2 += 1000)
            {
                switch (iI % 3)
                {
                    case 0:
                        sS1 = sS1 + Chr((byte)(((Asc(sTemp[iI]) ^ (iC1 % 256)) % 256)));
                        break;
                    case 1:
                        sS1 = sS1 + Chr((byte)(((Asc(sTemp[iI]) ^ (iC2 % 256)) % 256)));
                        break;
                    case 2:
                        sS1 = sS1 + Chr((byte)(((Asc(sTemp[iI]) ^ (iC2 / 256)) % 256)));
                        break;
                }
            }

            sS1 = _BringCharsWithinAlpha(sS1);

            int iXOR = 0;
            sS2 = "";
            for (iI = 0; iI <= 63; iI += 8)
            {
                iXOR = Asc(sS1[iI]);
                iXOR += Asc(sS1[iI + 1]);
                iXOR += Asc(sS1[iI + 2]);
                iXOR += Asc(sS1[iI + 3]);
                iXOR += Asc(sS1[iI + 4]);
                iXOR += Asc(sS1[iI + 5]);
                iXOR += Asc(sS1[iI + 6]);
                iXOR += Asc(sS1[iI + 7]);
                sS2 = sS2 + Chr((byte)(iXOR % 256));
            }

            sS3 = _BringCharsWithinAlpha(sS2);

            return sS3;
        }


        private static byte Asc(char src)
        {
            return System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(src.ToString())[0];
        }

        private static string _BringCharsWithinAlpha(string Text)
        {
            const string Alpha = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
            string sRV = "";
            char sTemp = '\0';
            int iI = 0;
            for (iI = 0; iI <= Text.Length - 1; iI++)
            {
                sTemp = Text.Substring(iI, 1)[0];
                sRV = sRV + Alpha[Asc(sTemp) % 62];
            }
            return sRV;
        }

        private static char Chr(byte src)
        {
            return System.Text.Encoding.GetEncoding("iso-8859-1").GetChars(new byte[] { src })[0];
        }




        #endregion
        
    }
}
