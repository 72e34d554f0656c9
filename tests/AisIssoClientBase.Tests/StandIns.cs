using AisModuleCore;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AisIssoClientBase.Tests
{
    /// <summary>
    /// The server stand-in (stubs/AisServer) run on loopback, with its console output kept
    /// </summary>
    public sealed class ServerStandIn : IDisposable
    {
        private Process process;
        private readonly List<string> output = new List<string>();

        public static string Dir => Path.GetFullPath(Path.Combine(aisAppCoordinator.AppDir, "..", "..", "..", "..", "..",
            "stubs", "AisServer", "bin", new DirectoryInfo(aisAppCoordinator.AppDir).Parent.Name, "net48"));

        public ServerStandIn()
        {
            // Each test runs on some pool thread; a Windows Forms context left on one by an earlier test
            // would take the completions of later server calls there and hang them
            WindowsFormsSynchronizationContext.AutoInstall = false;
            // The client registers its start module as Program.Main does
            aisAppCoordinator.Instance.LoadModuleTypes(typeof(aisModule), new List<string> { typeof(aisClientStart).Assembly.Location }, false);
            Start();
        }

        public void Start()
        {
            lock (output)
                output.Clear();
            process = Process.Start(new ProcessStartInfo("mono", "AisServer.exe")
            {
                WorkingDirectory = Dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            process.OutputDataReceived += (sender, e) => { lock (output) output.Add(e.Data); };
            process.BeginOutputReadLine();
            Assert.True(WaitFor("Сервер запущен"), "the server stand-in did not start");
        }

        public void Stop()
        {
            process.Kill();
            process.WaitForExit();
        }

        /// <summary>
        /// A line typed at the server's console
        /// </summary>
        public void Type(string line) => process.StandardInput.WriteLine(line);

        public bool WaitFor(string text)
        {
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
                lock (output)
                    if (output.Any(l => l != null && l.Contains(text)))
                        return true;
            return false;
        }

        public void Dispose() => Stop();
    }

    /// <summary>
    /// Answers each message box that the client shows, as a user would, and keeps its text
    /// </summary>
    public sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly DialogResult answer;
        private volatile bool stopped;

        public MessageBoxes(DialogResult answer = DialogResult.OK)
        {
            this.answer = answer;
            new Thread(watch) { IsBackground = true }.Start();
        }

        private void watch()
        {
            var answered = new HashSet<Form>();
            while (!stopped)
            {
                Thread.Sleep(100);
                Form[] forms;
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { continue; }
                foreach (Form box in forms.Where(f => f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated && answered.Add(f)))
                {
                    lock (Texts)
                        Texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.BeginInvoke((Action)(() => box.DialogResult = answer));
                }
            }
        }

        public void Dispose() => stopped = true;
    }
}
