/*
 * J3 to J15 of ../shared/JOBS.md, through MediaLocator as a caller uses it, against a stand-in
 * Media Location Service over http; J10's decoding rules and an error path that reports in
 * sReturnedMsg.
 */
#pragma warning disable 618 // obsolete but public calls are jobs too
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Bratevik.Resources.MediaLocator.Tests
{
    public class JobTests : IClassFixture<StandIns>
    {
        readonly Server _oServer;
        readonly MediaLocator _oML;
        string _sMsg = "";

        public JobTests(StandIns oStandIns)
        {
            _oServer = oStandIns.First;
            // xUnit builds a new instance per test, so each test gets its own MediaLocator and its
            // own locations file in a new temp folder.
            _oML = Settings.Open("FIRST", Settings.Location("FIRST", _oServer.Http));
        }

        /// <summary>Saves the bytes as FR/PI sID.txt and returns where the stand-in keeps them</summary>
        string Save(string sID, byte[] btData)
        {
            // Asserts the save and shows the returned message if it fails; PathOf lower-cases the
            // name, so "J7" is kept as j7.txt.
            Assert.True(_oML.SaveFileContents(btData, "FR", "PI", sID, "", "", "txt", null, null, null, ref _sMsg), _sMsg);
            return _oServer.PathOf("PI", sID + ".txt");
        }

        string ServerURL(string sID)
        {
            return _oServer.Http + "Media.aspx?sy=FR&ty=PI&i=" + sID + "&up=&us=&e=txt";
        }

        /// <summary>The body of the last call that a MediaLocator sends to a recording service</summary>
        string Sent(Action<MediaLocator> oCall)
        {
            // The recorder faults on every call, so the call's own result is of no use; only the
            // body the recorder received is returned.
            using (Faulting oRecorder = new Faulting("Recorded"))
            {
                oCall(Settings.Open("REC", Settings.Location("REC", oRecorder.Http)));
                return oRecorder.Request;
            }
        }

        [Fact]
        public void J3_ServingUrlBuiltOnServer()
        {
            Assert.Equal(ServerURL("J3"), _oML.GetServingURL("FR", "PI", "J3", "", "", "txt", null, null, true, ref _sMsg));
            Assert.Equal(ServerURL("J3B"), _oML.GetServingURL("TEST", "G", "", "FR", "PI", "J3B", "", "", "txt", null, null, true, ref _sMsg));
        }

        [Fact]
        public void J4_PhysicalPath()
        {
            Assert.Equal(_oServer.PathOf("PI", "J4"), _oML.GetPhysicalPath("FR", "PI", "J4", ref _sMsg));
            // The parts join as prefix, ID, suffix, a dot, then extension: pre + J4 + suf + jpg
            // gives prej4suf.jpg in the store.
            Assert.Equal(_oServer.PathOf("PI", "preJ4suf.jpg"), _oML.GetPhysicalPath("FR", "PI", "J4", "pre", "suf", "jpg", null, ref _sMsg));
            // A leading dot on the extension is dropped, so ".txt" gives j4.txt, not j4..txt.
            Assert.Equal(_oServer.PathOf("PIT", "J4.txt"), _oML.GetPhysicalPath("TEST", "G", "", "FR", "PIT", "J4", "", "", ".txt", null, ref _sMsg));
        }

        [Fact]
        public void J5_SavePath()
        {
            Assert.Equal(_oServer.PathOf("PI", "J5"), _oML.GetSavePath("FR", "PI", "J5", ref _sMsg));
            Assert.Equal(_oServer.PathOf("PI", "J5_s.png"), _oML.GetSavePath("FR", "PI", "J5", "", "_s", "png", null, ref _sMsg));
        }

        [Fact]
        public void J6_SaveMedia()
        {
            SaveResizeDetailsList oList = new SaveResizeDetailsList();
            oList.Add(new SaveResizeDetails { SaveToType = "PIT", Width = 10 });
            oList.Add(new SaveResizeDetails { SaveToType = "PIA", Width = 20 });
            Assert.True(_oML.SaveFileContents(new byte[] { 1, 2, 3 }, "FR", "PI", "J6", "", "", "bin", null, new ResizeDetails(), oList, ref _sMsg), _sMsg);
            // The Stream overload saves in the same way.
            Assert.True(_oML.SaveFileContents(new MemoryStream(new byte[] { 4, 5 }), "FR", "PI", "J6S", "", "", "bin", null, null, null, ref _sMsg), _sMsg);

            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(_oServer.PathOf("PI", "J6.bin")));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(_oServer.PathOf("PIT", "J6.bin")));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(_oServer.PathOf("PIA", "J6.bin")));
            Assert.Equal(new byte[] { 4, 5 }, File.ReadAllBytes(_oServer.PathOf("PI", "J6S.bin")));
        }

        [Fact]
        public void J7_FileExists()
        {
            Save("J7", new byte[] { 1 });
            Assert.True(_oML.FileExists("FR", "PI", "j7", "", "", "txt", null, ref _sMsg));
            Assert.True(_oML.FileExists("FR", "PI", "J7", "", "", "txt", null, true, ref _sMsg));
            Assert.True(_oML.FileExists("TEST", "G", "", "FR", "PI", "J7", "", "", "txt", null, false, ref _sMsg));
            Assert.False(_oML.FileExists("FR", "PI", "J7-NOT", "", "", "txt", null, ref _sMsg));
            Assert.Equal("", _sMsg);
        }

        [Fact]
        public void J8_FileExistsFromServingUrl()
        {
            Save("J8", new byte[] { 1 });
            Assert.True(_oML.FileExists(_oML.GetServingURL("FR", "PI", "J8", "", "", "txt", null, ref _sMsg)));
            Assert.True(_oML.FileExists(_oML.GetServingURL("FR", "PI", "J8", "", "", "txt", null, null, true, ref _sMsg), true));
            Assert.False(_oML.FileExists(_oML.GetServingURL("FR", "PI", "J8-NOT", "", "", "txt", null, ref _sMsg)));
            // FileExists, given a URL, sends the ID taken from that URL, which shows here as the
            // sID element of the recorded request.
            Assert.Contains("sID>J8Up<", Sent(oML => oML.FileExists(oML.GetServingURL("FR", "PI", "J8Up", "", "", "txt", null, ref _sMsg))));
        }

        [Fact]
        public void J9_ReadBytes()
        {
            Save("J9", new byte[] { 9, 8, 7 });
            Assert.Equal(new byte[] { 9, 8, 7 }, _oML.GetFileContents("FR", "PI", "J9", "", "", "txt", null, null, ref _sMsg));
            Assert.Equal(new byte[] { 9, 8, 7 }, _oML.GetFileContents("TEST", "G", "", "FR", "PI", "J9", "", "", "txt", null, new ResizeDetails(), ref _sMsg));
        }

        [Fact]
        public void J10_ReadText()
        {
            Save("J10", Encoding.UTF8.GetBytes("plain text"));
            Assert.Equal("plain text", _oML.GetTextFileContents("FR", "PI", "J10", "", "", "txt", null, ref _sMsg));
            Assert.Equal("plain text", _oML.GetTextFileContents("TEST", "G", "", "FR", "PI", "J10", "", "", "txt", null, ref _sMsg));
        }

        [Fact]
        public void J10_DecodesByByteOrderMark_ElseWindows1252_AndThrowsOnError()
        {
            Save("J10-UTF8", new byte[] { 0xEF, 0xBB, 0xBF }.Concat(Encoding.UTF8.GetBytes("æøå €")));
            Save("J10-UTF16", Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes("æøå €")));
            Save("J10-UTF16BE", Encoding.BigEndianUnicode.GetPreamble().Concat(Encoding.BigEndianUnicode.GetBytes("æøå €")));
            Save("J10-UTF32BE", new UTF32Encoding(true, true).GetPreamble().Concat(new UTF32Encoding(true, true).GetBytes("æøå €")));
            // This one has no byte order mark, unlike the four above.
            Save("J10-1252", new byte[] { 0xE6, 0xF8, 0xE5, 0x20, 0x80 });

            foreach (string sID in new[] { "J10-UTF8", "J10-UTF16", "J10-UTF16BE", "J10-UTF32BE", "J10-1252" })
                Assert.Equal("æøå €", _oML.GetTextFileContents("FR", "PI", sID, "", "", "txt", null, ref _sMsg));

            // A missing file makes this throw, with the same message text that GetFileContents
            // reports in sReturnedMsg (see the last test).
            Exception oEx = Assert.Throws<Exception>(() => _oML.GetTextFileContents("FR", "PI", "J10-NOT", "", "", "txt", null, ref _sMsg));
            Assert.StartsWith("Error in GetFileContents call: ", oEx.Message);
        }

        [Fact]
        public void J11_ReadStream()
        {
            Save("J11", new byte[] { 1, 1, 2, 3, 5 });
            // The short and the long overload each give a readable stream of the whole file.
            foreach (Stream oStream in new[] { _oML.GetFileContentStream("FR", "PI", "J11", "", "", "txt", null, null, ref _sMsg),
                                               _oML.GetFileContentStream("TEST", "G", "", "FR", "PI", "J11", "", "", "txt", null, null, ref _sMsg) })
            {
                MemoryStream oRead = new MemoryStream();
                oStream.CopyTo(oRead);
                Assert.Equal(new byte[] { 1, 1, 2, 3, 5 }, oRead.ToArray());
            }
        }

        [Fact]
        public void J12_FileDetails()
        {
            MemoryStream oPng = new MemoryStream();
            // A 3 by 2 image: width 3, height 2. It is saved under a txt name, so its size comes
            // from the content, not from the extension.
            using (Bitmap oImage = new Bitmap(3, 2))
                oImage.Save(oPng, System.Drawing.Imaging.ImageFormat.Png);
            string sPath = Save("J12", oPng.ToArray());

            FileDetails oFD = _oML.GetFileDetails("FR", "PI", "J12", "", "", "txt", null, null, ref _sMsg);
            Assert.Equal(ServerURL("J12"), oFD.ServingURL);
            Assert.Equal(sPath, oFD.PhysicalPath);
            Assert.True(oFD.Exists);
            // FileSize is the PNG's byte count.
            Assert.Equal(oPng.Length, oFD.FileSize);
            Assert.Equal(2, oFD.Height);
            Assert.Equal(3, oFD.Width);

            oFD = _oML.GetFileDetails("TEST", "G", "", "FR", "PI", "J12-NOT", "", "", "txt", null, null, ref _sMsg);
            Assert.False(oFD.Exists);
            // A missing file still gives details, with Exists false and size 0.
            Assert.Equal(0, oFD.FileSize);
        }

        [Fact]
        public void J13_CloudUrl()
        {
            // Without an expiry, the cloud URL is the plain serving URL.
            Assert.Equal(ServerURL("J13"), _oML.GetCloudServingURL("FR", "PI", "J13", "", "", "txt", null, ref _sMsg));
            Assert.Equal(ServerURL("J13"), _oML.GetCloudServingURL("TEST", "G", "", "FR", "PI", "J13", "", "", "txt", null, ref _sMsg));
            // The expiry is sent in sortable format and URL-encoded; HttpUtility writes lower-case
            // hex, so each colon becomes %3a.
            Assert.Equal(ServerURL("J13") + "&expiry=2030-01-02T03%3a04%3a05", _oML.GetCloudURL("TEST", "G", "", "FR", "PI", "J13", "", "", "txt", null, new DateTime(2030, 1, 2, 3, 4, 5), null, ref _sMsg));
        }

        [Fact]
        public void J7_J9_J11_J12_J13_CallsForAnotherInstallation_AreSignedWithItsCode()
        {
            string sSigned = "sArgumentCheckSum>" + Regex.Match(_oML.GetServingURL("OTHER", "G", "", "FR", "PI", "ID", "", "", "txt", null, null, false, ref _sMsg), "&k=([^&]*)").Groups[1].Value + "<";
            Assert.Contains(sSigned, Sent(oML => oML.FileExists("OTHER", "G", "", "FR", "PI", "ID", "", "", "txt", null, true, ref _sMsg)));
            Assert.Contains(sSigned, Sent(oML => oML.GetFileContents("OTHER", "G", "", "FR", "PI", "ID", "", "", "txt", null, null, ref _sMsg)));
            Assert.Contains(sSigned, Sent(oML => oML.GetFileContentStream("OTHER", "G", "", "FR", "PI", "ID", "", "", "txt", null, null, ref _sMsg)));
            Assert.Contains(sSigned, Sent(oML => oML.GetFileDetails("OTHER", "G", "", "FR", "PI", "ID", "", "", "txt", null, null, ref _sMsg)));
            Assert.Contains(sSigned, Sent(oML => oML.GetCloudServingURL("OTHER", "G", "", "FR", "PI", "ID", "", "", "txt", null, ref _sMsg)));
        }

        [Fact]
        public void J14_DownloadUrlToFile()
        {
            Save("J14", new byte[] { 1, 4 });
            string sFile = Settings.TempFolder() + "j14.txt";
            Assert.True(_oML.SaveWebFile(_oML.GetServingURL("FR", "PI", "J14", "", "", "txt", null, ref _sMsg), sFile, ref _sMsg), _sMsg);
            Assert.Equal(new byte[] { 1, 4 }, File.ReadAllBytes(sFile));

            // The media page answers 404 for a missing file, so SaveWebFile returns false and
            // reports the error.
            Assert.False(_oML.SaveWebFile(ServerURL("J14-NOT"), sFile + ".not", ref _sMsg));
            Assert.StartsWith("Error in Download: ", _sMsg);
        }

        [Fact]
        public void J15_DownloadUrlContents()
        {
            Save("J15", new byte[] { 0xEF, 0xBB, 0xBF }.Concat(Encoding.UTF8.GetBytes("søk")));
            string sURL = _oML.GetServingURL("FR", "PI", "J15", "", "", "txt", null, ref _sMsg);
            // The byte order mark selects UTF-8 and is not part of the returned text.
            Assert.Equal("søk", _oML.GetWebFileContents(sURL, null, ref _sMsg));

            Encoding oEncoding = null;
            Stream oStream = _oML.GetWebFileContents(sURL, ref _sMsg, ref oEncoding);
            Assert.Equal(Encoding.UTF8, oEncoding);
            // The stream keeps the raw bytes: 3 for the mark, 1 for s, 2 for ø and 1 for k, 7 in
            // all.
            Assert.Equal(7, oStream.Length);
        }

        [Fact]
        public void ReadingAMissingFile_ReportsInReturnedMsg()
        {
            Assert.Null(_oML.GetFileContents("FR", "PI", "MISSING", "", "", "txt", null, null, ref _sMsg));
            Assert.Equal("Error in GetFileContents call: File not found: " + _oServer.PathOf("PI", "missing.txt"), _sMsg);
        }
    }

    static class Bytes
    {
        /// <summary>
        /// Returns a new array as long as both together, with the first array's bytes and then the
        /// second's; neither input is changed.
        /// </summary>
        public static byte[] Concat(this byte[] btFirst, byte[] btSecond)
        {
            byte[] btAll = new byte[btFirst.Length + btSecond.Length];
            btFirst.CopyTo(btAll, 0);
            btSecond.CopyTo(btAll, btFirst.Length);
            return btAll;
        }
    }
}
