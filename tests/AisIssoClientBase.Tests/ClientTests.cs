using AisModuleCore;
using AisModuleCoreUI;
using DevExpress.XtraEditors;
using IAis7Connect;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AisIssoClientBase.Tests
{
    /// <summary>
    /// The client's features, run the way Program.Main joins them, against the server stand-in
    /// </summary>
    public class ClientTests : IClassFixture<ServerStandIn>
    {
        private const BindingFlags privateMember = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly ServerStandIn server;

        public ClientTests(ServerStandIn server)
        {
            this.server = server;
        }

        /// <summary>
        /// timer and poll below dereference this module, so they are only used after logIn.
        /// </summary>
        private static aisClientStart start => aisAppCoordinator.Instance.GetModule<aisClientStart>();

        /// <summary>
        /// Searches the whole control tree. A missing name throws IndexOutOfRangeException from
        /// [0], and a control of another type throws InvalidCastException.
        /// </summary>
        private static T control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>
        /// The login window once it has shown and asked the server for its data sets
        /// </summary>
        internal static FormAisLogin openLogin(bool demo = false)
        {
            // Set before the form is created, so whatever the form reads from the settings points
            // at localhost.
            Properties.Settings.Default.serverHost = "localhost";
            var form = new FormAisLogin(demo);
            form.Show();
            // Pumps the message loop until buttonOk is enabled, for at most 100 × 50 ms = 5 s. On
            // timeout the form is returned anyway, and later asserts fail instead.
            for (int i = 0; i < 100 && !control<SimpleButton>(form, "buttonOk").Enabled; i++, Thread.Sleep(50))
                Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Log in to a data set, or (with null) start the demo and log in to it
        /// </summary>
        internal static DialogResult logIn(string dataSet)
        {
            // Null opens the form in demo mode, where pressing OK alone is expected to log in.
            using (var form = openLogin(dataSet == null))
            {
                var connects = control<ComboBoxEdit>(form, "comboBoxConnects");
                if (dataSet != null)
                    connects.SelectedItem = connects.Properties.Items.Cast<aisDbSet>().First(d => d.Name == dataSet);
                // The tests expect the login to be finished when PerformClick returns. An
                // exception from the login escapes from here, which
                // FailedModuleDownloadRaisesTheLoginError relies on.
                control<SimpleButton>(form, "buttonOk").PerformClick();
                // The keep-alive that a login starts is driven by the tests themselves
                timer.Stop();
                return form.DialogResult;
            }
        }

        /// <summary>
        /// The field is looked up by name at run time, so renaming it in aisClientStart breaks
        /// these tests only when they run.
        /// </summary>
        private static System.Timers.Timer timer => (System.Timers.Timer)typeof(aisClientStart).GetField("timer", privateMember).GetValue(start);

        /// <summary>
        /// One keep-alive tick
        /// </summary>
        private static void poll() => typeof(aisClientStart).GetMethod("timer_Elapsed", privateMember).Invoke(start, new object[] { null, null });

        [Fact]
        public void LoginWindowShowsAppNameAndDescriptionFromConfig()
        {
            using (var form = openLogin())
            {
                Assert.Equal("АИС ИССО-Н", form.Text);
                Assert.Equal(aisAppCoordinator.Instance.AppName, control<Label>(form, "label3").Text);
                Assert.StartsWith("Автоматизированная система", control<Label>(form, "label4").Text);
            }
        }

        /// <summary>
        /// The stored number 2 must select "Учебный", and 0 must select "Основной", the name
        /// expected as the default.
        /// </summary>
        [Theory]
        [InlineData(0, "Основной")]
        [InlineData(2, "Учебный")]
        public void DataSetsFillAndTheLastUsedOrTheDefaultIsSelected(int lastUsed, string selected)
        {
            Properties.Settings.Default.dbSet = lastUsed;
            using (var form = openLogin())
            {
                var connects = control<ComboBoxEdit>(form, "comboBoxConnects");
                Assert.Equal(new[] { "Архив", "Учебный", "Основной" }, connects.Properties.Items.Cast<aisDbSet>().Select(d => d.Name));
                Assert.Equal(selected, connects.Text);
                Assert.True(control<SimpleButton>(form, "buttonOk").Enabled);
            }
        }

        [Fact]
        public void LoginDownloadsAndLoadsTheClientModulesAndRemembersServerAndDataSet()
        {
            // Deleted first, so the File.Exists assert proves that this login downloaded it again.
            string module = Path.Combine(aisAppCoordinator.UserAppDir, "Ais7ClientModuleCallback.dll");
            File.Delete(module);
            // Set to 1, so finding 0 afterwards shows that the login stored the number of the
            // chosen set.
            Properties.Settings.Default.dbSet = 1;
            using (var boxes = new MessageBoxes())
            {
                Assert.Equal(DialogResult.OK, logIn("Основной"));
                // The login is expected to report the missing licence key in a message box;
                // boxes.Texts collects the texts shown.
                Assert.Contains(boxes.Texts, t => t.StartsWith("Лицензионный ключ SenseLock не обнаружен"));
            }
            Assert.True(File.Exists(module));
            Assert.Equal("ais7ClientModuleCallback", aisAppCoordinator.Instance.GetModule<aisClientModule>().GetType().Name);
            Assert.Equal(0, Properties.Settings.Default.dbSet);
            // StartsWith is used because the setting may hold several hosts joined by ";", with
            // the latest first.
            Assert.StartsWith("localhost", Properties.Settings.Default.serverHost);
        }

        [Fact]
        public void RefusedLoginShowsTheServersText()
        {
            using (var boxes = new MessageBoxes())
            {
                // "Архив" is expected to be refused: the dialog ends with Cancel, and the server's
                // refusal text reaches a message box.
                Assert.Equal(DialogResult.Cancel, logIn("Архив"));
                Assert.Contains(boxes.Texts, t => t.EndsWith("не имеет доступа к набору данных \"Архив\"."));
            }
        }

        [Fact]
        public void FailedModuleDownloadRaisesTheLoginError()
        {
            string modules = Path.Combine(ServerStandIn.Dir, "modules.txt");
            string list = File.ReadAllText(modules);
            // Lists a module that has no file on the server, so its download fails. The original
            // list is written back in finally so that later tests see the usual modules.
            File.AppendAllText(modules, "Missing.dll;2\n");
            try
            {
                using (new MessageBoxes())
                    Assert.StartsWith("Загрузка клиентских модулей выполнена с ошибками",
                        Assert.Throws<Exception>(() => logIn("Основной")).Message);
            }
            finally
            {
                File.WriteAllText(modules, list);
            }
        }

        [Fact]
        public void ALineTypedAtTheServerIsShownByTheCallbackModule()
        {
            using (var boxes = new MessageBoxes())
            {
                logIn("Основной");
                server.Type("Сервер будет перезапущен в 18:00");
                // WaitFor is checked before poll, so the tick runs only after the server has
                // handled the typed line.
                Assert.True(server.WaitFor("Сервер будет перезапущен"));
                poll();
                Assert.Contains("Сервер будет перезапущен в 18:00", boxes.Texts);
            }
        }

        [Fact]
        public void SixFailedPollsInARowCloseTheMainWindow()
        {
            const string error = "Ошибка связи с сервером. Приложение будет закрыто.";
            using (var boxes = new MessageBoxes())
            {
                logIn("Основной");
                // One successful tick first, so the failures that follow are counted from a
                // working connection.
                poll();
                server.Stop();
                try
                {
                    Form main = aisUICoordinator.Instance.ApplicationForm;
                    // Five failed ticks in a row must not close anything yet; the sixth is the
                    // threshold.
                    for (int i = 0; i < 5; i++)
                        poll();
                    Assert.DoesNotContain(error, boxes.Texts);
                    Assert.False(main.IsDisposed);
                    // The timer is restarted, so the final assert shows that the sixth failure
                    // itself stops it.
                    timer.Start();
                    poll();
                    Assert.Contains(error, boxes.Texts);
                    Assert.True(main.IsDisposed);
                    // No later tick shows the error again
                    Assert.False(timer.Enabled);
                }
                finally
                {
                    server.Start();
                }
            }
        }

        /// <summary>
        /// Publish client files on the server, as a ".\\"-relative name and content each, and check for updates
        /// </summary>
        private static bool checkUpdatesWith(params string[] nameAndContent)
        {
            string clientFiles = Path.Combine(ServerStandIn.Dir, "clientfiles");
            try
            {
                // Arguments are read in pairs: an even index holds the name and the odd index
                // after it holds the content. An odd count throws on the last name.
                for (int i = 0; i < nameAndContent.Length; i += 2)
                {
                    string file = Path.Combine(clientFiles, nameAndContent[i]);
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllText(file, nameAndContent[i + 1]);
                }
                // Set here so that the check does not depend on an earlier login having set the
                // host.
                aisAppCoordinator.Instance.ServerHost = "localhost";
                bool found = aisClientUpdateV3.checkUpdates();
                // Runs the private static writeFilesToUpdate, which the tests expect to write
                // files2update.txt into the program directory.
                typeof(aisClientUpdateV3).GetMethod("writeFilesToUpdate", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                return found;
            }
            finally
            {
                // All published files are removed whatever the outcome, so each call starts with
                // no client files on the server.
                Directory.Delete(clientFiles, true);
            }
        }

        private static string inAppDir(string name) => Path.Combine(aisAppCoordinator.AppDir, name);

        [Fact]
        public void OutOfDateFilesAreFetchedIntoUpdatesAndListedForTheUpdater()
        {
            // The local readme differs from the one to be published, so it counts as out of date.
            File.WriteAllText(inAppDir("readme.txt"), "версия 1");
            // The test's own config file is published unchanged, so only the new file and the
            // changed readme are expected in the list.
            Assert.True(checkUpdatesWith("docs/new.txt", "новый файл", "readme.txt", "версия 2", "AisIssoClientBase.Tests.dll.config", File.ReadAllText(inAppDir("AisIssoClientBase.Tests.dll.config"))));
            Assert.Equal("новый файл", File.ReadAllText(inAppDir("updates/docs/new.txt")));
            Assert.Equal("версия 2", File.ReadAllText(inAppDir("updates/readme.txt")));
            // The list is sorted before comparing, since its order is not part of the check.
            Assert.Equal(new[] { @".\docs\new.txt", @".\readme.txt" }, File.ReadAllLines(inAppDir("files2update.txt")).OrderBy(f => f));
        }

        [Fact]
        public void AFileThatWouldLandOutsideUpdatesIsSkippedAndLeftOutOfTheList()
        {
            // The name with "..\" would resolve outside updates. The check still reports an
            // update, because inside.txt is valid.
            Assert.True(checkUpdatesWith(@"..\outside.txt", "вне каталога", "inside.txt", "в каталоге"));
            Assert.False(File.Exists(inAppDir("outside.txt")));
            Assert.Equal(new[] { @".\inside.txt" }, File.ReadAllLines(inAppDir("files2update.txt")));
        }

        [Fact]
        public void AServerLostDuringTheDownloadMeansNoUpdate()
        {
            string updates = inAppDir("updates");
            if (Directory.Exists(updates))
                Directory.Delete(updates, true);
            var stop = new Thread(() =>
            {
                // Waits at most 10 000 sleeps of 1 ms for the first downloaded file to appear,
                // then stops the server in the middle of the download.
                for (int i = 0; i < 10000 && !(Directory.Exists(updates) && Directory.EnumerateFiles(updates).Any()); i++)
                    Thread.Sleep(1);
                server.Stop();
            });
            stop.Start();
            try
            {
                // 200 files make the download long enough for the stop to land in the middle of
                // it.
                Assert.False(checkUpdatesWith(Enumerable.Range(0, 200).SelectMany(i => new[] { $"new{i}.txt", "новый файл" }).ToArray()));
            }
            finally
            {
                // Join comes first, so the server is not restarted before the other thread has
                // stopped it.
                stop.Join();
                server.Start();
            }
        }

        [Fact]
        public void DemoLogsInToTheConfiguredDemoDataSetWithOnePress()
        {
            using (new MessageBoxes())
                Assert.Equal(DialogResult.OK, logIn(null));
            // The demo is expected to use data set 2000, "Демонстрационная", and the server log
            // must show that number.
            Assert.Equal(2000, aisAppCoordinator.Instance.DatabaseId);
            Assert.Equal("Демонстрационная", aisAppCoordinator.Instance.DatabaseName);
            Assert.True(server.WaitFor("набор данных 2000"));
        }

        [Fact]
        public void ErrorDialogWritesAPageThatPostsTheErrorToSupport()
        {
            // Emptied first, so the single .html file found afterwards is the one this dialog
            // wrote.
            aisAppCoordinator.Instance.ClearTempAppDir();
            using (var dialog = new ais7FormException(new Exception("Модуль 'Паспорт' не найден"), aisAppCoordinator.Instance.AppName))
            {
                dialog.Show();
                try
                {
                    control<SimpleButton>(dialog, "buttonSend").PerformClick();
                }
                catch (Win32Exception)
                {
                    // Mono hands no .html file to a browser
                }
            }
            string page = File.ReadAllText(Directory.GetFiles(aisAppCoordinator.Instance.TempAppDir, "*.html").Single());
            Assert.Contains("action=\"http://localhost:8734/Support/Home/NewTask\" method=\"post\"", page);
            // The page value is expected without the apostrophes around Паспорт, which would end
            // the single-quoted attribute. The log keeps them.
            Assert.Contains("name='exception' type='hidden' value='System.Exception: Модуль Паспорт не найден", page);
            Assert.Contains("System.Exception: Модуль 'Паспорт' не найден", File.ReadAllText(AisLog.aisLogger.LogFile));
        }

        [Fact]
        public void LeavingTellsTheServer()
        {
            using (new MessageBoxes())
                logIn("Основной");
            // Disconnect is expected to reach the server, whose log then shows "Отключение".
            start.Disconnect();
            Assert.True(server.WaitFor("Отключение"));
        }
    }
}
