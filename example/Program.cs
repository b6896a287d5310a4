/*
 * Drives the library end to end. It imports the settings of an older version and reports where
 * they came from or why that failed. It then stores a style rule and reads it back. Last, it loads
 * a communication plug-in from the program folder, sends it a caption command built as a
 * dictionary, and unloads it.
 */
using System;
using System.IO;
using Kotonoha;
using Kotonoha.Properties;
using Minovel_CommonLib;

namespace Kotonoha.Example
{
    // Uses the library as the captioning program does.
    internal static class Program
    {
        private static void Main()
        {
            // As at the program's start: carry over the settings of an older version.
            LegacySettingsImporter.ImportIfNeeded();
            Console.WriteLine("Settings imported from: " + (LegacySettingsImporter.ImportedFrom ?? "(nothing)"));
            if (LegacySettingsImporter.FailureMessage != null)
            {
                Console.WriteLine(LegacySettingsImporter.FailureMessage);
            }

            var sheet = new StyleSheet();
            sheet.SetStyle("#title", "color: white; font-size: 18pt");
            Console.WriteLine("Style of #title: " + sheet.GetStyle("caption.htm", "p", "#title"));

            var comm = new CommDLL();
            // The plug-in is named by its DLL path and the full name of the type whose Send method
            // the later call reaches.
            comm.Load_CommLib(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommPlugin.dll"), "CommPlugin.Receiver");
            var command = new JsonConverter();
            command["command"] = "caption";
            command["text"] = "こんにちは";
            comm.Call_CommLib_Function("Send", command);
            comm.UnLoad_CommLib();
        }
    }
}
