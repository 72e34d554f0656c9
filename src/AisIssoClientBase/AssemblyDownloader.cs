using AisLog;
using AisModuleCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace AisIssoClientBase
{
    /// <summary>
    /// Фоновая загрузка сборок клиентских модулей с сервера в каталог пользователя
    /// </summary>
    class AssemblyDownloader
    {
        private readonly Thread thread;
        private bool success = true;

        public AssemblyDownloader(IEnumerable<string> names)
        {
            thread = new Thread(() =>
            {
                foreach (string name in names)
                    download(name);
            }) { IsBackground = true };
            thread.Start();
        }

        private void download(string name)
        {
            try
            {
                string fileName = aisAppCoordinator.UserAppDir + "\\" + name;
                // The server sends nothing when the hash of the copy already here matches its own
                byte[] hash = File.Exists(fileName) ? aisClientUpdateV3.getFileHash(fileName) : null;
                MemoryStream data = aisAppCoordinator.Instance.GetModule<aisClientStart>().LoadAssembly(name, hash);
                if (data != null && data.Length > 0)
                    File.WriteAllBytes(fileName, data.ToArray());
            }
            catch (Exception ex)
            {
                aisLogger.Write(ex);
                success = false;
            }
        }

        /// <summary>
        /// Дождаться окончания загрузки
        /// </summary>
        /// <returns>Все сборки загружены без ошибок</returns>
        public bool Join()
        {
            thread.Join();
            return success;
        }
    }
}
