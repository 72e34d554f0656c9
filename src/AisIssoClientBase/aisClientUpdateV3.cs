/*
 * Brings client files up to date before start. It first refreshes the updater executable from the
 * updates folder, then sends the server a hash of every local file and downloads the files the
 * server names into the updates folder. The accepted file list is kept in a static field, so
 * checkUpdates must succeed before startUpdate writes that list to files2update.txt and launches
 * the updater with the app type and current process id.
 */
using Ais7Admin;
using IAis7Connect;
using AisLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.ServiceModel;
using AisModuleCore;
using System.Security.Cryptography;

namespace AisIssoClientBase
{
    class aisClientUpdateV3
    {
        private static string clientFilesDir { get => aisAppCoordinator.AppDir; }
        /// <summary>
        /// Returns the 16-byte MD5 of the file's content; callers compare these arrays with
        /// SequenceEqual.
        /// </summary>
        internal static byte[] getFileHash(string fileName)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(fileName))
                {
                    return md5.ComputeHash(stream);
                }
            }
        }
        private static IaisClientStart proxy
        {
            get
            {
                return aisBinding.GetChannel<IaisClientStart>();
            }
        }

        private static bool isInsideDir(string path, string baseDir)
        {
            try
            {
                string basePath = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string updateExecutable { get { return aisAppCoordinator.AppDir + "\\AisClnUpdate.exe"; } }
        private static void updateUClient()
        {
            string upDir = aisAppCoordinator.AppDir + @"\updates\";
            string updateFile = upDir + @"\" + Path.GetFileName(updateExecutable);
            try
            {
                // Copies only when the new updater exists and the installed one is missing or has
                // a different hash; copy and hash errors are logged and skipped.
                if (File.Exists(updateFile) &&
                    (!File.Exists(updateExecutable) ||
                    !getFileHash(updateFile).SequenceEqual(getFileHash(updateExecutable))))
                {
                    File.Copy(updateFile, updateExecutable, true);
                    aisLogger.Write("Обновление файла " + Path.GetFileName(updateExecutable));
                }
                else
                    aisLogger.Write("Обновление файла " + Path.GetFileName(updateExecutable) + " не требуется");
            }
            catch (Exception e)
            {
                aisLogger.Write(e);
            }
        }

        static private string[] filesToUpdate;

        private static Version getVersion
        {
            get { return Assembly.GetAssembly(typeof(aisAppCoordinator)).GetName().Version; }
        }
        internal static bool checkUpdates()
        {
            updateUClient();
            // Paths are sent relative to AppDir: C:\App\bin\x.dll becomes .\bin\x.dll. Any path
            // containing "devexpress", in any letter case, is left out.
            List<Tuple<string, byte[]>> hashedFiles = Directory.GetFiles(clientFilesDir, "*.*", SearchOption.AllDirectories)
                .Where(i => !i.ToLower().Contains("devexpress"))
                .Select(file => new Tuple<string, byte[]>(file.Replace(clientFilesDir, "."), getFileHash(file))).ToList();

            try
            {
                // Besides the hashes, the version of the assembly holding aisAppCoordinator is
                // sent.
                filesToUpdate = proxy.Check4NewFilesEx(hashedFiles, getVersion);
            }
            catch (Exception e)
            {
                aisLogger.Write(e);
                return false;
            }
            if (filesToUpdate != null && filesToUpdate.Length > 0)
            {
                aisLogger.Write("Необходимо обновление файлов клиента: " + string.Join(", ", filesToUpdate));

                string fileDir = aisAppCoordinator.AppDir + @"\updates";
                // The updates folder is wiped and recreated so that only this round's downloads
                // are in it.
                if (Directory.Exists(fileDir))
                    Directory.Delete(fileDir, true);
                Directory.CreateDirectory(fileDir);

                List<string> acceptedFiles = new List<string>();
                foreach (string file in filesToUpdate)
                {
                    string fNameDest = file.Replace(@".\", fileDir + @"\");
                    if (!isInsideDir(fNameDest, fileDir))
                    {
                        aisLogger.Write($"Файл {file} пропущен: путь вне каталога обновлений");
                        continue;
                    }
                    if (!Directory.Exists(Path.GetDirectoryName(fNameDest)))
                        Directory.CreateDirectory(Path.GetDirectoryName(fNameDest));
                    byte[] data;
                    try
                    {
                        data = proxy.GetNewFile(file);
                    }
                    catch (Exception e)
                    {
                        aisLogger.Write(e);
                        // A failed download is "no update" too, so the app still starts.
                        return false;
                    }
                    File.WriteAllBytes(fNameDest, data);
                    aisLogger.Write($"Файл {fNameDest} загружен ({data.Length}b)");
                    acceptedFiles.Add(file);
                }
                // Only downloaded files stay in the list; if every file was skipped, the method
                // still returns true with an empty list.
                filesToUpdate = acceptedFiles.ToArray();
                return true;
            }
            else
                return false;
        }

        private static void writeFilesToUpdate()
        {
            // Written one path per line; filesToUpdate is null until checkUpdates gets a server
            // answer, so the foreach would throw before that.
            string fInfoFile = clientFilesDir + @"\" + "files2update.txt";
            using (StreamWriter sw = File.CreateText(fInfoFile))
            {
                foreach (string file in filesToUpdate)
                    sw.WriteLine(file);
            }
        }

        internal static void startUpdate()
        {
            writeFilesToUpdate();
            int pId = Process.GetCurrentProcess().Id;
            Process p = new Process();
            p.StartInfo.FileName = updateExecutable;
            StringBuilder UpdateArgs = new StringBuilder();
            // Arguments become a leading space, the app type, a space and the process id; the
            // updater is started without waiting for it.
            UpdateArgs.Append(" " + aisAppCoordinator.Instance.AppType.ToString());
            UpdateArgs.Append($" {pId}");
            p.StartInfo.Arguments = UpdateArgs.ToString();
            p.Start();
        }

        /// <summary>
        /// Same as aisClientStart.getUpdate: errors are logged and an empty array is returned.
        /// </summary>
        internal static byte[] getUpdate(string fName)
        {
            try
            {
                return proxy.GetClientUpdate(fName);
            }
            catch (Exception e)
            {
                aisLogger.Write(e);
                return new byte[0];
            }
        }
    }
}
