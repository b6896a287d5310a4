/*
 * Unit tests for StyleSheet and StyleSheetParser lookups, CommDLL plug-in loading, GetCallback's
 * exception handler, UDPacketStack, and the legacy settings importer and Settings persistence.
 * Several tests swap Console writers, set static fields or touch the per-user config files, so
 * parallel test runs are turned off for the assembly.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Kotonoha;
using Kotonoha.Properties;
using Minovel_CommonLib;
using VelsaRia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kotonoha.Tests
{
    public class StyleSheetTests
    {
        [Fact]
        public void SetStyleThenGetPropertyGivesTheRestAfterTheFirstPair()
        {
            var sheet = new StyleSheet();
            sheet.SetStyle("#title", "color: red; size: 2; weight: bold");

            // Id "title" resolves to the "#title" rule. GetProperty returns the pairs after the
            // first one, stripped of spaces and joined with ';', so color is left out.
            Assert.Equal("size:2;weight:bold", sheet.GetProperty("a.htm", "p", "cls", "title"));
            Assert.Equal("2", sheet.GetPropertiesByKey("#title")["size"]);
        }

        [Fact]
        public void IdStyleWinsOverClassAndClassIsUsedWithoutId()
        {
            var sheet = new StyleSheet();
            sheet.SetStyle("note", "color:blue;size:1");
            sheet.SetStyle("#main", "color:red;size:3");

            // For id "main" the "#main" rule wins over class "note". With an id that has no rule
            // the class rule is used, and when neither matches the result is null.
            Assert.Equal("3", sheet.GetPropertys("a.htm", "p", "note", "main")["size"]);
            Assert.Equal("1", sheet.GetPropertys("a.htm", "p", "note", "other")["size"]);
            Assert.Null(sheet.GetPropertys("a.htm", "p", "none", "other"));
        }

        [Fact]
        public void GetStyleTriesElementFirstAndSkipsBlankStyles()
        {
            var sheet = new StyleSheet();
            sheet.SetStyle("#x", "color : red");
            // Spaces around ':' are removed when the style is stored or returned.
            Assert.Equal("color:red", sheet.GetStyle("a.htm", "p", "#x"));

            // A key of the form page#element#selector is looked up before the plain selector, so
            // this rule overrides "#x" for that page and element.
            sheet.SetStyle("a.htm#p#x", "color:blue");
            Assert.Equal("color:blue", sheet.GetStyle("a.htm", "p", "#x"));

            // A blank style at the element key falls through to the plain selector. A selector
            // with no rule at all gives "" rather than null.
            sheet.SetStyle("a.htm#p#x", "   ");
            Assert.Equal("color:red", sheet.GetStyle("a.htm", "p", "#x"));
            Assert.Equal("", sheet.GetStyle("a.htm", "p", "#y"));
        }

        [Fact]
        public void SetPropertyMergesOldPairsBeforeNewOnesAndDropsBadPieces()
        {
            var sheet = new StyleSheet();
            // The part before '#' is stored as Style.name and the rest as the key, so the second
            // call finds the same entry under "red".
            sheet.SetProperty("page.htm#red", "font", "color:red");
            sheet.SetProperty("red", "font", "size:2;;bad;a:b:c;color:blue");

            Style style = sheet.GetPropertyKey("red");
            Assert.Equal("page.htm", style.name);
            // New pairs are appended after the old ones, and duplicate keys are kept. Empty
            // pieces, pieces without ':' and pieces with more than one ':' are dropped.
            Assert.Equal("color:red;size:2;color:blue", style.prop["font"]);
            Assert.Null(sheet.GetPropertyKey(""));
        }

        [Fact]
        public void CloseEmptiesTheSheetAndLaterLookupsThrow()
        {
            var sheet = new StyleSheet();
            sheet.SetStyle("#a", "color:red");
            // Close may be called twice; after it, lookups throw rather than return null.
            sheet.Close();
            sheet.Close();

            Assert.ThrowsAny<Exception>(() => sheet.GetPropertyKey("#a"));
        }

        [Fact]
        public void StyleSheetParserReadsTheSheetItIsHanded()
        {
            var sheet = new StyleSheet();
            sheet.SetStyle("cls", "color: red; size: 2");
            // StyleSheetParser's static getters read from this static Sheet, so it must be
            // assigned before they are used.
            StyleSheetParser.Sheet = sheet;

            // GetProperty1 gives the value of the first pair, and GetProperty gives the remaining
            // pairs. An unmatched class and id give null.
            Assert.Equal("red", StyleSheetParser.GetProperty1("a.htm", "p", "cls", "none"));
            Assert.Equal("size:2", StyleSheetParser.GetProperty("a.htm", "p", "cls", "none"));
            Assert.Null(StyleSheetParser.GetProperty("a.htm", "p", "other", "none"));

            sheet.SetStyle("#bad", "novalue;size:2");
            // As asserted, the id rule is chosen even though its first piece has no value, and
            // GetProperty1 then gives null instead of falling back to the class rule.
            Assert.Null(StyleSheetParser.GetProperty1("a.htm", "p", "cls", "bad"));
        }
    }

    public class CommDLLTests
    {
        /// <summary>
        /// The plug-in DLL is expected beside the test assembly in the output folder.
        /// </summary>
        private static string PluginPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommPlugin.dll");

        [Fact]
        public void LoadsAPluginByPathCallsItAndUnloads()
        {
            var comm = new CommDLL();
            comm.Load_CommLib(PluginPath, "CommPlugin.Receiver");
            Assert.True(comm.Ready);

            var command = new JsonConverter();
            command["text"] = "hello";
            var output = new StringWriter();
            var console = Console.Out;
            // The plug-in writes to Console.Out, so output is captured here. The original writer
            // is restored in finally even if the call throws.
            Console.SetOut(output);
            try
            {
                comm.Call_CommLib_Function("Send", command);
            }
            finally
            {
                Console.SetOut(console);
            }
            // The command dictionary reaches Send as its JSON text.
            Assert.Contains("{\"text\":\"hello\"}", output.ToString());

            comm.UnLoad_CommLib();
            Assert.False(comm.Ready);
            // Unloading clears Ready and the loaded type.
            Assert.Null(comm.CType);
        }

        [Fact]
        public void AnUnknownTypeLeavesItNotReady()
        {
            var comm = new CommDLL();
            // When the DLL has no type by this name, Ready stays false and CUnit stays null.
            comm.Load_CommLib(PluginPath, "CommPlugin.Missing");

            Assert.False(comm.Ready);
            Assert.Null(comm.CUnit);
        }
    }

    public class GetCallbackTests
    {
        [Fact]
        public void ExceptionHandleLogsAndReturnsNo()
        {
            var error = new StringWriter();
            var console = Console.Error;
            // ExceptionHandle writes to Console.Error: an "[Exception]" tag, then the message,
            // then '/' and further text.
            Console.SetError(error);
            try
            {
                Assert.Equal(FunctionResult.NO, GetCallback.ExceptionHandle(new InvalidOperationException("broken")));
            }
            finally
            {
                Console.SetError(console);
            }
            Assert.StartsWith("[Exception]broken/", error.ToString());
        }
    }

    public class UDPacketStackTests
    {
        private class Packet : IPacket
        {
        }

        [Fact]
        public void PopsLastInFirstOutWithoutDuplicatesAndNullWhenEmpty()
        {
            var stack = new UDPacketStack();
            var first = new Packet();
            var second = new Packet();
            stack.Enstack(first);
            stack.Enstack(second);
            // The repeated Enstack(first) is ignored rather than moving first to the top. The pops
            // therefore give second, then first, then null once the stack is empty.
            stack.Enstack(first);

            Assert.Same(second, stack.Pop());
            Assert.Same(first, stack.Pop());
            Assert.Null(stack.Pop());
        }
    }

    public class SettingsTests
    {
        // The importer's own idea of the current user.config, which depends on the calling assembly.
        private static string CurrentConfig => (string)typeof(LegacySettingsImporter)
            .GetMethod("GetCurrentUserConfigPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .Invoke(null, null);

        [Fact]
        public void FindNewestLegacyConfigSkipsOwnFolderAndUnreadableFiles()
        {
            // A fresh GUID folder plays the folder that holds one subfolder per application, so no
            // real settings are touched.
            string company = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try
            {
                // The last argument moves the file's write time by that many hours. Own is newest,
                // Old is three hours back, and the empty and broken files are one hour back.
                string own = Write(company, "Own/1.0/user.config", "<configuration/>", 0);
                string older = Write(company, "Old/1.0/user.config", "<configuration/>", -3);
                Write(company, "Empty/1.0/user.config", "", -1);
                Write(company, "Broken/1.0/user.config", "<configuration>", -1);

                // As asserted, the own folder is matched regardless of case, so Own is skipped.
                // The newer empty and broken files are unreadable and skipped too, leaving Old.
                // With a different own folder, Own itself is the newest.
                Assert.Equal(older, LegacySettingsImporter.FindNewestLegacyConfig(company, Path.Combine(company, "own")));
                Assert.Equal(own, LegacySettingsImporter.FindNewestLegacyConfig(company, Path.Combine(company, "Other")));
            }
            finally
            {
                Directory.Delete(company, true);
            }
        }

        [Fact]
        public void ImportIfNeededCopiesTheNewestLegacyConfigAndWritesTheMarker()
        {
            string current = CurrentConfig;
            // user.config sits two folders below the application folder, so two GetDirectoryName
            // steps give the application folder and a third gives the folder above it.
            string appDir = Path.GetDirectoryName(Path.GetDirectoryName(current));
            string company = Path.GetDirectoryName(appDir);
            string marker = Path.Combine(company, ".net10-settings-imported-kotonoha");
            // Deleting the current config and the marker makes ImportIfNeeded take its import
            // path.
            File.Delete(current);
            File.Delete(marker);
            string legacy = Write(company, "LegacyKotonoha/4.8/user.config", "<configuration><userSettings/></configuration>", 0);
            try
            {
                LegacySettingsImporter.ImportIfNeeded();

                // The import copies the legacy file's text to the current path, reports its path
                // in ImportedFrom and writes the marker file.
                Assert.Equal(legacy, LegacySettingsImporter.ImportedFrom);
                Assert.Equal(File.ReadAllText(legacy), File.ReadAllText(current));
                Assert.True(File.Exists(marker));
            }
            finally
            {
                // Cleanup removes the planted folder, the copied config and the marker.
                Directory.Delete(Path.Combine(company, "LegacyKotonoha"), true);
                File.Delete(current);
                File.Delete(marker);
            }
        }

        [Fact]
        public void AChangedValueSurvivesSaveAndReload()
        {
            // Save writes the value to user.config, and Reload reads it back, discarding the
            // unsaved "changed".
            Settings.Default.UserID = "user-42";
            Settings.Default.Save();
            Settings.Default.UserID = "changed";

            Settings.Default.Reload();

            Assert.Equal("user-42", Settings.Default.UserID);
        }

        /// <summary>
        /// Creates the parent folders, writes the text, shifts the write time by the given hours
        /// and returns the full path.
        /// </summary>
        private static string Write(string company, string relative, string text, int hours)
        {
            string path = Path.Combine(company, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddHours(hours));
            return path;
        }
    }
}
