/*
 * Keeps the client session with the server. It wraps service calls for update lists, connection
 * settings, user checks and module assemblies, and runs a 5-second poll that keeps the connection
 * alive and hands returned user messages to a separately loaded callback module. Poll state lives
 * in instance fields shared between ticks, and startMsgTimer must be called for polling to begin.
 * After too many failed polls in a row, the main form is closed.
 */
using Ais7Admin;
using IAis7Connect;
using AisLog;
using AisModuleCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AisModuleCoreUI;
using System.IO;
using System.Timers;

namespace AisIssoClientBase
{
    class aisClientStart : aisModule
    {
        /// <summary>
        /// A channel is requested from aisBinding on every access, with no host or port given.
        /// </summary>
        private static IaisClientStart proxy
        {
            get
            {
                return aisBinding.GetChannel<IaisClientStart>();
            }
        }

        /// <summary>
        /// Errors are logged and turned into an empty array, so callers see "no updates" instead of
        /// an exception.
        /// </summary>
        internal static string[] getUpdates()
        {
            try
            {
                return proxy.GetClientUpdates();
            }
            catch (Exception e)
            {
                aisLogger.Write(e);
                return new string[0];
            }
        }

        /// <summary>
        /// Same pattern: a failed download yields an empty byte array rather than an exception.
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

        internal void Disconnect()
        {
            proxy.Disconnect(aisAppCoordinator.Instance.DatabaseId);
        }


        internal Queue<aisMessage4User> KeepConnect()
        {
            return proxy.KeepConnect(aisAppCoordinator.Instance.DatabaseId);
        }

        /// <summary>
        /// Interval 5000 ms; Elapsed runs on a thread-pool thread, not the UI thread.
        /// </summary>
        readonly System.Timers.Timer timer = new System.Timers.Timer(5000);
        /// <summary>
        /// Set while a KeepConnect call is in flight, so ticks that fire meanwhile return at once
        /// instead of polling concurrently.
        /// </summary>
        bool skipTimerEvent = false;
        int failedPollCount = 0;
        private delegate void CloseMainFormDelegate();

        /// <summary>
        /// Получить список базовых параметров подключения
        /// </summary>
        /// <param name="host">Сетевой адрес сервера</param>
        /// <param name="port">Порт подключения</param>
        /// <param name="message">Дополнительное сообщение (Null - нет сообщения)</param>
        /// <returns>Список базовых параметров подключения</returns>
        public aisDbSet[] GetConnectList(string host, int port, out string message)
             => aisBinding.GetChannel<IaisClientStart>(host, port).GetConnectList(out message);

        /// <summary>
        /// Проверка пользователя в связи с используемой политикой безопасности, при необходимости
        /// </summary>
        /// <param name="host">Сетевой адрес сервера</param>
        /// <param name="port">Порт подключения</param>
        /// <param name="dbSet">Id элемента списка параметров подключения, который будет использоваться</param>
        /// <returns>Результат проверки</returns>
        public CheckUserR CheckUser(string host, int port, int dbSet)
        {
            // Machine id, "DOMAIN/user" and "OS version (machine name)" are sent with the chosen
            // connection set id, on a channel bound to the given host and port rather than the
            // default proxy.
            byte[] mbId = mbInfo.GetId();
            string UserInfo = Environment.UserDomainName + "/" + Environment.UserName;
            string OSInfo = Environment.OSVersion.ToString() + " (" + Environment.MachineName + ")";
            IaisClientStart proxy = aisBinding.GetChannel<IaisClientStart>(host, port);
            return proxy.CheckUserEx(dbSet, mbId, OSInfo, UserInfo);
        }

        internal ais7AssemblyList AssemblyList(List<string> modules)
        {
            return proxy.AssemblyList(modules);
        }

        public List<string> ModuleList()
        {
            return proxy.ModuleList();
        }
        public MemoryStream LoadAssembly(string assemblyName, byte[] hash)
        {
            return proxy.LoadAssembly(assemblyName, hash);
        }

        internal void startMsgTimer()
        {
            // Each call adds another handler, so a second call would make every tick poll twice.
            timer.Elapsed += timer_Elapsed;
            timer.Start();
        }

        private void CloseMainForm()
        {
            aisUICoordinator.Instance.ApplicationForm.Close();
        }

        aisClientStart startModule = null;
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (skipTimerEvent) return;
            Queue<aisMessage4User> msgQueue = null;
            try
            {
                // The module is looked up once and cached in startModule.
                if (startModule == null)
                    startModule = aisAppCoordinator.Instance.GetModule<aisClientStart>();
                skipTimerEvent = true;
                // failedPollCount goes up before the call and back to 0 only on success, so it counts
                // failed polls in a row.
                failedPollCount++;
                // If no module is found, the null-conditional yields a null queue, which still
                // counts as a successful poll and resets the counter.
                msgQueue = startModule?.KeepConnect();
                skipTimerEvent = false;
                failedPollCount = 0;
            }
            catch
            {
                // On failure only the busy flag is cleared; failedPollCount keeps growing until a call
                // succeeds.
                skipTimerEvent = false;
            }

            // After 6 failed polls in a row (about 30 s at 5000 ms) the poll stops and the app is shut down.
            if (failedPollCount > 5)
            {
                timer.Stop();
                MessageBox.Show("Ошибка связи с сервером. Приложение будет закрыто.", aisAppCoordinator.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The handler runs off the UI thread, so closing the main form is marshalled
                // through BeginInvoke when required.
                if (aisUICoordinator.Instance.ApplicationForm.InvokeRequired)
                    aisUICoordinator.Instance.ApplicationForm.BeginInvoke(new CloseMainFormDelegate(CloseMainForm));
                else
                    CloseMainForm();
            }

            // Messages are delivered through reflection: the callback assembly is loaded from
            // UserAppDir, the module is fetched with the parameterless generic GetModule, and
            // doMessage is called with each dequeued message.
            if (msgQueue != null && msgQueue.Count > 0)
            {
                // проверка передачи сообщений для пользователя
                Assembly ClientModule = Assembly.LoadFrom(aisAppCoordinator.UserAppDir + "\\Ais7ClientModuleCallback.dll");
                if (ClientModule == null)
                    return;
                Type cModuleType = ClientModule.GetType("Ais7ClientModuleCallback.ais7ClientModuleCallback");
                if (cModuleType == null)
                    return;
                // GetMethod with an empty type array picks the GetModule overload with no
                // parameters before closing it over the callback type.
                MethodInfo miGetModule = typeof(aisAppCoordinator).GetMethod("GetModule", new Type[] { }).MakeGenericMethod(cModuleType);
                object tModule = miGetModule.Invoke(aisAppCoordinator.Instance, null);
                if (tModule != null)
                {
                    MethodInfo miDoMessages = cModuleType.GetMethod("doMessage");
                    try
                    {
                        // An exception stops the loop; messages still in the queue are not
                        // delivered on this tick, and the local queue is not kept for later ones.
                        while (msgQueue.Count > 0)
                            miDoMessages.Invoke(tModule, new object[] { msgQueue.Dequeue() });
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }
    }
}
