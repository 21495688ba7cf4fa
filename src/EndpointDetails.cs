/*
 * Holds one service endpoint: its location name in upper case, its main and HTTP addresses, and a
 * settable last-blacklisted time. Construction throws on a null location or a malformed address.
 */
using System;

namespace Bratevik.Resources.MediaLocator
{
    internal class EndpointDetails
    {
        public Uri URI { get; private set; }
        public Uri HttpURI { get; private set; }
        public string Location { get; private set; }
        public DateTime LastBlacklistedAt { get; set; }

        public EndpointDetails(string sLocation, string sURI, string sHttpURI)
        {
            this.Location = sLocation.ToUpper();
            this.URI = new Uri(sURI);
            this.HttpURI = new Uri(sHttpURI);
        }
    }
}
