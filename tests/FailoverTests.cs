/*
 * J16 of ../shared/JOBS.md, failing over between Media Location Services, with the order of J1 and
 * J7's asking of the next server that it rests on; one job over net.tcp. Every test that blacklists
 * does so on ports of its own.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Bratevik.MediaLocationService;
using Xunit;

namespace Bratevik.Resources.MediaLocator.Tests
{
    public class FailoverTests : IClassFixture<StandIns>
    {
        readonly StandIns _oS;
        string _sMsg = "";

        public FailoverTests(StandIns oStandIns)
        {
            _oS = oStandIns;
        }

        MediaLocator FirstThenSecond()
        {
            // SECOND comes first in the file, but FIRST is the named location, so FIRST is asked
            // first and SECOND next.
            return Settings.Open("FIRST", Settings.Location("SECOND", _oS.Second.Http), Settings.Location("FIRST", _oS.First.Http));
        }

        [Fact]
        public void J1_J16_NamedLocationFirst_WhereNothingListensItIsBlacklisted_RestKeepTheirOrder()
        {
            // A and B share one server, so their distinct media pages show which location a
            // serving URL came from; C, the named location, points at an address where nothing
            // listens.
            MediaLocator oML = Settings.Open("C", Settings.Location("A", _oS.First.Http, sMediaPage: "A.aspx"), Settings.Location("B", _oS.First.Http, sMediaPage: "B.aspx"), Settings.Location("C", Settings.Dead(), sMediaPage: "C.aspx"));
            Assert.Contains("/C.aspx?", oML.GetServingURL("FR", "PI", "1", "", "", "", null, ref _sMsg));

            // The call to C finds nothing listening, so C is blacklisted and the call goes on to
            // A, the first of the rest in file order.
            string sPath = oML.GetPhysicalPath("FR", "PI", "J16", ref _sMsg);
            Assert.Equal("", _sMsg);
            Assert.Equal(_oS.First.PathOf("PI", "J16"), sPath);
            // With C blacklisted, serving URLs now come from A, not B.
            Assert.Contains("/A.aspx?", oML.GetServingURL("FR", "PI", "1", "", "", "", null, ref _sMsg));
        }

        [Fact]
        public void J7_NotFoundOnFirst_IsAskedOfSecond_UnlessOnlyTheFirstIsChecked()
        {
            // Makes the fr/pi folder of the second store and writes the file there directly, so
            // only the second server has it.
            Directory.CreateDirectory(Path.GetDirectoryName(_oS.Second.PathOf("PI", "J7")));
            File.WriteAllText(_oS.Second.PathOf("PI", "J7-SECOND.txt"), "on the second");
            MediaLocator oML = FirstThenSecond();

            // With false, a not-found on FIRST goes on to SECOND; with true, the check stays with
            // FIRST alone.
            Assert.True(oML.FileExists("FR", "PI", "J7-SECOND", "", "", "txt", null, false, ref _sMsg));
            Assert.False(oML.FileExists("FR", "PI", "J7-SECOND", "", "", "txt", null, true, ref _sMsg));
            Assert.False(oML.FileExists("FR", "PI", "J7-NOWHERE", "", "", "txt", null, false, ref _sMsg));
            // Not finding a file is an answer, not an error, so no message is left.
            Assert.Equal("", _sMsg);
        }

        [Fact]
        public void J16_UnknownDefinitionIsAnsweredBySecond_WithoutBlacklisting_UntilNoneIsLeft()
        {
            MediaLocator oML = FirstThenSecond();
            // FIRST doesn't know FR/PIA and faults, so SECOND answers.
            Assert.Equal(_oS.Second.PathOf("PIA", "J16"), oML.GetPhysicalPath("FR", "PIA", "J16", ref _sMsg));
            // That fault did not blacklist FIRST, because serving URLs still come from it.
            Assert.StartsWith(_oS.First.Http, oML.GetServingURL("FR", "PIA", "J16", "", "", "", null, ref _sMsg));

            // No server knows FR/XX, so the call runs out of locations and returns an empty path;
            // the message names every location tried.
            Assert.Equal("", oML.GetPhysicalPath("FR", "XX", "J16", ref _sMsg));
            Assert.StartsWith("Error in GetPhysicalPath call: There are no \"Media Location Services\" left to check (tried ", _sMsg);
            Assert.Contains("FIRST", _sMsg);
            Assert.Contains("SECOND", _sMsg);
        }

        [Fact]
        public void J16_RedirectPartsAndListedErrorsBlacklist()
        {
            // THIRD knows FR/PI and comes next in the file, yet the path below is SECOND's, so
            // after this fault the call does not go to THIRD.
            using (Faulting oRedirect = new Faulting("Media definition not known by this media server|Redirect:notTHIRD"))
            using (Faulting oBusy = new Faulting("Server Too Busy"))
            using (Server oThird = new Server("FR/PI"))
            {
                MediaLocator oML = Settings.Open("REDIRECT", Settings.Location("REDIRECT", oRedirect.Http), Settings.Location("THIRD", oThird.Http), Settings.Location("SECOND", _oS.Second.Http));
                Assert.Equal(_oS.Second.PathOf("PI", "J16"), oML.GetPhysicalPath("FR", "PI", "J16", ref _sMsg));
                Assert.Equal("", _sMsg);

                oML = Settings.Open("BUSY", Settings.Location("BUSY", oBusy.Http), Settings.Location("SECOND", _oS.Second.Http));
                Assert.Equal(_oS.Second.PathOf("PI", "J16"), oML.GetPhysicalPath("FR", "PI", "J16", ref _sMsg));
                // The busy fault blacklisted BUSY, so serving URLs now come from SECOND.
                Assert.StartsWith(_oS.Second.Http, oML.GetServingURL("FR", "PI", "J16", "", "", "", null, ref _sMsg));
            }
        }

        [Fact]
        public void J16_OverNetTcp()
        {
            MediaLocator oML = Settings.Open("TCP", Settings.Location("TCP", _oS.First.Http, _oS.First.Tcp));
            Assert.True(oML.SaveFileContents(new byte[] { 6, 1 }, "FR", "PIT", "J16-TCP", "", "", "bin", null, null, null, ref _sMsg), _sMsg);
            Assert.Equal(new byte[] { 6, 1 }, oML.GetFileContents("FR", "PIT", "J16-TCP", "", "", "bin", null, null, ref _sMsg));
            Assert.Equal(_oS.First.PathOf("PIT", "J16-TCP.bin"), oML.GetFileDetails("FR", "PIT", "J16-TCP", "", "", "bin", null, null, ref _sMsg).PhysicalPath);
        }
    }

    [ServiceContract]
    public interface IAnyCall
    {
        /// <summary>
        /// Action and ReplyAction "*" let this one operation take every incoming message, so a
        /// Faulting host answers each ILocator operation without implementing that contract.
        /// </summary>
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message Call(Message oRequest);
    }

    /// <summary>A Media Location Service that answers every call with a fault of the given reason and keeps the last call's body</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class Faulting : IAnyCall, IDisposable
    {
        /// <summary>
        /// A free port with nothing on it yet; the constructor then opens the host there.
        /// </summary>
        public readonly string Http = Settings.Dead();
        public string Request = "";
        readonly string _sReason;
        readonly ServiceHost _oHost;

        public Faulting(string sReason)
        {
            _sReason = sReason;
            _oHost = new ServiceHost(this);
            // This is the address that a location written by Settings.Location with this Http
            // names: WebSite followed by WebSiteSvc.
            _oHost.AddServiceEndpoint(typeof(IAnyCall), new WSHttpBinding(SecurityMode.None), Http + Locator.ServicePage);
            _oHost.Open();
        }

        public Message Call(Message oRequest)
        {
            // The body is kept before faulting, so that a test can check the arguments sent, as
            // JobTests' Sent does.
            Request = oRequest.GetReaderAtBodyContents().ReadOuterXml();
            throw new FaultException(_sReason);
        }

        public void Dispose()
        {
            _oHost.Abort();
        }
    }
}
