/*
 * J1 and J2 of ../shared/JOBS.md: loading the locations file and building serving URLs locally,
 * which need no server.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Bratevik.Resources.MediaLocator.Tests
{
    public class LocalTests
    {
        /// <summary>
        /// Passed by ref to every GetServingURL call in a test; the J2 built-locally test asserts
        /// it is still empty afterwards.
        /// </summary>
        string _sMsg = "";

        [Fact]
        public void J1_LoadsLocations_NamedLocationFirst()
        {
            string sFolder = Settings.Write(Settings.Location("ONE", "http://127.0.0.1:1/"), Settings.Location("TWO", "http://127.0.0.1:2/"));
            // The lowercase "two" still selects the TWO entry, so the named location is matched
            // regardless of case and is served ahead of ONE.
            MediaLocator oML = new MediaLocator(Settings.InstallationCode, "", "", "two", sFolder);

            Assert.StartsWith("http://127.0.0.1:2/Media.aspx?ic=TEST&", oML.GetServingURL("FR", "PI", "1", "", "", "", null, ref _sMsg));
            // An installation code that is not in the locations file makes the constructor throw
            // instead of building a locator.
            Exception oEx = Assert.Throws<Exception>(() => new MediaLocator("MISSING", "", "", "ONE", sFolder));
            Assert.StartsWith("Unable to load MediaLocationService values from locations file: ", oEx.Message);
        }

        [Fact]
        public void J1_LeavesOutOfflineAndSitelessLocations_AndThrowsWithNoneOnline()
        {
            // The OFF entry has online set to "0" and the SITELESS entry has no site, so only ON
            // is left to serve, even though SITELESS is the named location.
            MediaLocator oML = Settings.Open("SITELESS", Settings.Location("OFF", "http://127.0.0.1:1/", sOnline: "0"), Settings.Location("SITELESS", null), Settings.Location("ON", "http://127.0.0.1:3/"));
            Assert.StartsWith("http://127.0.0.1:3/", oML.GetServingURL("FR", "PI", "1", "", "", "", null, ref _sMsg));

            // With the only entry offline, no location remains and construction fails with the
            // same load message as a missing installation code.
            Exception oEx = Assert.Throws<Exception>(() => Settings.Open("OFF", Settings.Location("OFF", "http://127.0.0.1:1/", sOnline: "0")));
            Assert.StartsWith("Unable to load MediaLocationService values from locations file: ", oEx.Message);
        }

        [Fact]
        public void J1_ReloadsWhenReloadAtUTCHasPassed()
        {
            string sFolder = Settings.Write(Settings.Location("ONE", "http://127.0.0.1:1/"));
            // TWO is named but not yet in the file, so the URL falls back to ONE.
            MediaLocator oML = new MediaLocator(Settings.InstallationCode, "", "", "TWO", sFolder);
            Assert.StartsWith("http://127.0.0.1:1/", oML.GetServingURL("FR", "PI", "1", "", "", "", null, ref _sMsg));

            Settings.Rewrite(sFolder, Settings.Location("ONE", "http://127.0.0.1:1/"), Settings.Location("TWO", "http://127.0.0.1:2/"));
            // The file now holds TWO, but the locator keeps its loaded values until ReloadAtUTC
            // passes.
            Assert.StartsWith("http://127.0.0.1:1/", oML.GetServingURL("FR", "PI", "1", "", "", "", null, ref _sMsg));
            // Moving the reload time into the past makes the next call reread the file and pick up
            // TWO; the locator then schedules its next reload more than nine minutes ahead.
            oML.ReloadAtUTC = DateTime.UtcNow.AddSeconds(-1);
            Assert.StartsWith("http://127.0.0.1:2/", oML.GetServingURL("FR", "PI", "1", "", "", "", null, ref _sMsg));
            Assert.True(oML.ReloadAtUTC > DateTime.UtcNow.AddMinutes(9));
        }

        [Fact]
        public void J2_ServingUrlBuiltLocally()
        {
            MediaLocator oML = Settings.Open("", Settings.Location("ONE", "http://127.0.0.1:1/"));
            // ResizeDetails(2, 10, 20, 300, 60) comes out as sc=2, h=10, w=20, res=300 and cto=60,
            // with width written before height; the list is joined with "||" and escaped as
            // %7c%7c.
            string sURL = oML.GetServingURL("FR", "PI", "ID1", "p", "s", "jpg", new List<string> { "a", "b" }, new ResizeDetails(2, 10, 20, 300, 60), ref _sMsg);
            Assert.Matches("^http://127.0.0.1:1/Media.aspx[?]ic=TEST&ig=G&sy=FR&ty=PI&i=ID1&up=p&us=s&e=jpg&k=[0-9A-Za-z]{8}&sb=a%7c%7cb&sc=2&w=20&h=10&res=300&cto=60$", sURL);
            // The overload with the extra bool gives the identical URL, including k, so the
            // checksum depends only on the inputs.
            Assert.Equal(sURL, oML.GetServingURL("FR", "PI", "ID1", "p", "s", "jpg", new List<string> { "a", "b" }, new ResizeDetails(2, 10, 20, 300, 60), false, ref _sMsg));
            Assert.Equal("", _sMsg);
        }

        [Fact]
        public void J2_QueryValuesOnlyWhenGiven_ResolutionAndExtensionRules_CheckSum()
        {
            MediaLocator oML = Settings.Open("", Settings.Location("ONE", "http://127.0.0.1:1/"));
            // Empty optional values leave their keys out, except ig, which is always written. A
            // resolution of 200 with nothing else set writes no res, and an empty extension adds
            // ie=.fix at the end.
            string sBare = oML.GetServingURL("IC", "", "", "FR", "PI", "ID1", "", "", "", null, new ResizeDetails(0, 0, 0, 200, 0), false, ref _sMsg);
            Assert.Matches("^http://127.0.0.1:1/Media.aspx[?]ic=IC&ig=&sy=FR&ty=PI&i=ID1&k=[0-9A-Za-z]{8}&ie=.fix$", sBare);
            string sFull = oML.GetServingURL("IC", "IG", "AM", "FR", "PI", "ID1", "p", "s", "zip", new List<string> { "x" }, new ResizeDetails(0, 0, 0, 0, 0), false, ref _sMsg);
            Assert.Matches("^http://127.0.0.1:1/Media.aspx[?]ic=IC&ig=IG&sy=FR&ty=PI&i=ID1&up=p&us=s&e=zip&k=[0-9A-Za-z]{8}&sb=x&am=AM&ie=.fix$", sFull);

            // The ".TXT" extension ends the URL with sc=1, while an empty extension ends it with
            // ie=.fix.
            Assert.EndsWith("&sc=1", oML.GetServingURL("FR", "PI", "ID1", "", "", ".TXT", null, ref _sMsg));
            Assert.EndsWith("&ie=.fix", oML.GetServingURL("FR", "PI", "ID1", "", "", "", null, ref _sMsg));

            string sK1 = Regex.Match(sBare, "&k=([^&]*)").Groups[1].Value;
            // Changing only the id from ID1 to ID2 changes k; a null ResizeDetails is accepted
            // here.
            string sK2 = Regex.Match(oML.GetServingURL("IC", "", "", "FR", "PI", "ID2", "", "", "", null, null, false, ref _sMsg), "&k=([^&]*)").Groups[1].Value;
            Assert.NotEqual(sK1, sK2);
        }
    }
}
