// Stand-in for the client updater AisClnUpdate.exe, which is not part of this repository.
// Started by the client as "AisClnUpdate.exe <app type> <process id>", it waits for that process to end,
// then copies each file listed in files2update.txt (".\sub\file" a line) from updates\ over the copy in
// its own folder, the client's, and logs what it replaced in AisClnUpdate.log there.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace AisClnUpdate
{
    static class Program
    {
        static void Main(string[] args)
        {
            // The client starts it by a path with backslashes: resolved here (under MONO_IOMAP) to its folder
            string appDir = Path.GetDirectoryName(Path.GetFullPath(Assembly.GetEntryAssembly().Location));
            using (StreamWriter log = File.AppendText(Path.Combine(appDir, "AisClnUpdate.log")))
            {
                try
                {
                    // The client is no child of this process: poll until it is gone
                    while (true)
                        using (Process.GetProcessById(int.Parse(args[1])))
                            Thread.Sleep(200);
                }
                catch (ArgumentException)
                {
                }
                foreach (string file in File.ReadAllLines(Path.Combine(appDir, "files2update.txt")))
                {
                    string relative = file.Substring(2).Replace('\\', Path.DirectorySeparatorChar);
                    string target = Path.Combine(appDir, relative);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(Path.Combine(appDir, "updates", relative), target, true);
                    log.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {args[0]}: заменён {file}");
                }
            }
        }
    }
}
