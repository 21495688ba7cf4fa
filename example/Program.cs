/*
 * Example: a caller's part, as a user's program does it. Start the stand-in Media Location Service
 * first (README.md), then run this. It reads MediaLocations_Locations_DEMO.xml from its own folder,
 * or from the folder given as its argument.
 */
using System;
using System.IO;
using System.Text;
using Bratevik.Resources.MediaLocator;

namespace Example
{
    class Program
    {
        static void Main(string[] args)
        {
            // A folder given as argument is made absolute and ends in exactly one slash, so "conf"
            // and "conf/" both become the same absolute folder with one trailing slash; without an
            // argument the program's own folder is used.
            string sSettingsPath = args.Length > 0 ? Path.GetFullPath(args[0]).TrimEnd('/') + "/" : AppDomain.CurrentDomain.BaseDirectory;
            // The first argument is the installation code that the locations file's name carries,
            // and the fourth is the location asked first, in the same order as the tests'
            // Settings.Open passes them.
            MediaLocator oLocator = new MediaLocator("DEMO", "", "", "Local", sSettingsPath);
            // Passed by ref to every call below; a call can put its error text here, and Print
            // shows it beside that call's result.
            string sMsg = "";

            // The file is saved first, so that the calls after it have a file to find, locate,
            // read and describe.
            bool bSaved = oLocator.SaveFileContents(Encoding.UTF8.GetBytes("Hello from the example"), "FR", "PI", "EXAMPLE1", "", "", "txt", null, null, null, ref sMsg);
            Print("SaveFileContents", bSaved, sMsg);

            bool bExists = oLocator.FileExists("FR", "PI", "EXAMPLE1", "", "", "txt", null, ref sMsg);
            Print("FileExists", bExists, sMsg);

            string sPath = oLocator.GetPhysicalPath("FR", "PI", "EXAMPLE1", "", "", "txt", null, ref sMsg);
            Print("GetPhysicalPath", sPath, sMsg);

            string sURL = oLocator.GetServingURL("FR", "PI", "EXAMPLE1", "", "", "txt", null, ref sMsg);
            Print("GetServingURL", sURL, sMsg);

            FileDetails oFD = oLocator.GetFileDetails("FR", "PI", "EXAMPLE1", "", "", "txt", null, null, ref sMsg);
            // The null check keeps a failed call from throwing here; height and width stay 0 when
            // the service can't read the file as an image, as with this text.
            Print("GetFileDetails", oFD == null ? "" : oFD.ServingURL + " | " + oFD.PhysicalPath + " | exists " + oFD.Exists + " | " + oFD.FileSize + " bytes | " + oFD.Height + "x" + oFD.Width, sMsg);

            string sText = oLocator.GetTextFileContents("FR", "PI", "EXAMPLE1", "", "", "txt", null, ref sMsg);
            Print("GetTextFileContents", sText, sMsg);
        }

        static void Print(string sCall, object oResult, string sReturnedMsg)
        {
            // The returned message is appended only when it is not empty; a null result prints as
            // nothing.
            Console.WriteLine(sCall + ": " + oResult + (sReturnedMsg.Length > 0 ? "  (sReturnedMsg: " + sReturnedMsg + ")" : ""));
        }
    }
}
