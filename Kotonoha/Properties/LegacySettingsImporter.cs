/*
 * Copies a user.config left by another application folder under the same parent directory into
 * this application's per-user config location, once, and only while no current config exists.
 * ImportIfNeeded gets the current path from ConfigurationManager, walks up to the parent folder,
 * and stops early if a marker file shows the import was already attempted. FindNewestLegacyConfig
 * picks the most recently written parseable candidate, and the copy is checked again before
 * ImportedFrom or FailureMessage reports the outcome.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Kotonoha.Properties
{
    internal static class LegacySettingsImporter
    {
        private const string MarkerFileName = ".net10-settings-imported-kotonoha";

        internal static string ImportedFrom { get; private set; }

        internal static string FailureMessage { get; private set; }

        internal static void ImportIfNeeded()
        {
            try
            {
                var currentUserConfigPath = GetCurrentUserConfigPath();
                // A null path means resolving the configuration threw, so the import is skipped.
                if (string.IsNullOrEmpty(currentUserConfigPath)) return;
                // Existing settings are never replaced.
                if (File.Exists(currentUserConfigPath)) return;

                // The config file's folder, its parent and its grandparent; the grandparent holds
                // one folder per application, which is where other applications' configs are
                // searched.
                var settingsDir = Path.GetDirectoryName(currentUserConfigPath);
                var appDir      = Path.GetDirectoryName(settingsDir);
                var companyDir  = Path.GetDirectoryName(appDir);
                if (string.IsNullOrEmpty(companyDir) || !Directory.Exists(companyDir)) return;

                var markerPath = Path.Combine(companyDir, MarkerFileName);
                if (File.Exists(markerPath)) return;

                var legacyPath = FindNewestLegacyConfig(companyDir, appDir);
                if (legacyPath == null)
                {
                    // Recording the empty search means later starts skip the directory scan.
                    TryWriteMarker(markerPath, "旧版の user.config は見つからなかった");
                    return;
                }

                // The settings folder may not exist yet, because the current config doesn't.
                Directory.CreateDirectory(settingsDir);
                // With overwrite off, a file created in the meantime makes this throw, which the
                // outer catch turns into FailureMessage.
                File.Copy(legacyPath, currentUserConfigPath, false);

                if (!IsConfigFileValid(currentUserConfigPath))
                {
                    // The unreadable copy is removed and no marker is written, so the next start
                    // searches again.
                    try { File.Delete(currentUserConfigPath); } catch { }
                    FailureMessage = "以前のバージョンの設定ファイルが見つかりましたが、内容を読み取れなかったため引き継げませんでした。" + Environment.NewLine
                                   + "元のファイル: " + legacyPath;
                    return;
                }

                ImportedFrom = legacyPath;
                TryWriteMarker(markerPath, "取り込み元: " + legacyPath);
            }
            catch (Exception ex)
            {
                FailureMessage = "以前のバージョンの設定を引き継ぐ処理でエラーが発生しました。設定は初期値で始まります。" + Environment.NewLine
                               + ex.Message;
            }
        }

        private static string GetCurrentUserConfigPath()
        {
            try
            {
                // Only the path is needed; the file itself may not exist yet.
                var config = System.Configuration.ConfigurationManager.OpenExeConfiguration(
                    System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal);
                return config.FilePath;
            }
            catch
            {
                return null;
            }
        }

        internal static string FindNewestLegacyConfig(string companyDir, string ownAppDir)
        {
            // This application's own folder is skipped by a case-insensitive name match, so only
            // other folders' configs are candidates.
            var ownName = Path.GetFileName(ownAppDir);
            return Directory.GetDirectories(companyDir)
                            .Where(d => !string.Equals(Path.GetFileName(d), ownName, StringComparison.OrdinalIgnoreCase))
                            .SelectMany(SafeEnumerateUserConfigs)
                            .Where(IsConfigFileValid)
                            .OrderByDescending(f => File.GetLastWriteTimeUtc(f))
                            .FirstOrDefault();
        }

        /// <summary>
        /// Valid means present, non-empty and parseable as XML; any exception yields false.
        /// </summary>
        internal static bool IsConfigFileValid(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path)) return false;
                if (new FileInfo(path).Length == 0) return false;
                XDocument.Load(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A folder that cannot be listed yields no candidates instead of ending the whole search;
        /// subfolders at any depth are searched.
        /// </summary>
        private static string[] SafeEnumerateUserConfigs(string dir)
        {
            try
            {
                return Directory.GetFiles(dir, "user.config", SearchOption.AllDirectories);
            }
            catch
            {
                return Array.Empty<string>();
            }
        }

        /// <summary>
        /// A failed write only means the search runs again on the next start.
        /// </summary>
        private static void TryWriteMarker(string path, string note)
        {
            try
            {
                File.WriteAllText(path,
                    "このファイルは ことのは (Kotonoha) が .NET 10 版へ移行する際に 1 度だけ行う" + Environment.NewLine +
                    "「旧版 (.NET Framework 4.8 版) の設定の取り込み」が済んだことを示す印です。" + Environment.NewLine +
                    "消すと次回起動時にもう一度取り込みを試みます。" + Environment.NewLine + Environment.NewLine +
                    note + Environment.NewLine +
                    "日時: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine);
            }
            catch
            {
                // best-effort only
            }
        }
    }
}
