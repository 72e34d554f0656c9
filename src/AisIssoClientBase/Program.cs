using AisLog;
using AisModuleCore;
using AisModuleCoreUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace AisIssoClientBase
{
    static class Program
    {
        /// <summary>
        /// Запуск клиента; с ключом /demo - вход в демонстрационную версию
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // The server calls are synchronous and made from the UI thread; a Windows Forms context would
            // take their completions onto that blocked thread under Mono and stall each for its timeout
            WindowsFormsSynchronizationContext.AutoInstall = false;
            aisAppCoordinator.Instance.LoadModuleTypes(typeof(aisModule), new List<string> { Assembly.GetExecutingAssembly().Location }, false);
            Application.ThreadException += (sender, e) =>
                new ais7FormException(e.Exception, aisAppCoordinator.Instance.AppName).ShowDialog();

            var login = new FormAisLogin(args.Contains("/demo"));
            if (login.ShowDialog() != DialogResult.OK)
                return;
            using (new Mutex(true, login.MutexName))
                Application.Run(aisUICoordinator.Instance.ApplicationForm);
            try
            {
                aisAppCoordinator.Instance.GetModule<aisClientStart>().Disconnect();
            }
            catch (Exception ex)
            {
                aisLogger.Write(ex);
            }
        }
    }
}
