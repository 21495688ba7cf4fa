/*
 * J1 and J2 of ../shared/JOBS.md: loading the locations file and building serving URLs locally,
 * which need no server.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Bratevik.Resources.MediaLocator.Tests
{
    public class LocalTests
    {
        string _sMsg = "";

        [Fact]
        public void J1_LoadsLocations_NamedLocationFirst()
        {
            string sFolder = Settings.Write(5, Settings.Location("ONE", "http://127.0.0.1:1/"), Settings.Location("TWO", "http://127.0.0.1:2/"));
            MediaLocator oML = new MediaLocator(Settings.InstallationCode, "", "", "two", sFolder);

            Assert.StartsWith("http://127.0.0.1:2/Media.aspx?ic=TEST&", oML.GetServingURL("FR", "PI", "1", "", "", "", null, ref _sMsg));
            Exception oEx = Assert.Throws<Exception>(() => new MediaLocator("MISSING", "", "", "ONE", sFolder));
            Assert.StartsWith("Unable to load MediaLocationService values from locations file: ", oEx.Message);
        }
    }
}
