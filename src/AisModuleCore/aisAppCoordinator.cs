/*
 * Holds the client's process-wide state in one shared instance. That state covers the values read
 * from configuration, the chosen server and data set, the program, per-user and temporary
 * directories, and a registry of module objects. The directory properties create their folder on
 * every read, so callers never get a path to a missing folder. LoadModuleTypes loads assembly
 * files and registers one instance per concrete type, which GetModule later looks up. Both methods
 * lock the same list, so loading and lookups may run on different threads.
 */
using AisConfig;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace AisModuleCore
{
    /// <summary>
    /// Тип приложения, передаваемый программе обновления
    /// </summary>
    public enum aisAppType
    {
        Client
    }

    /// <summary>
    /// Координатор приложения: параметры, каталоги и зарегистрированные модули
    /// </summary>
    public class aisAppCoordinator
    {
        public static aisAppCoordinator Instance { get; } = new aisAppCoordinator();

        private readonly List<object> modules = new List<object>();

        public string AppName => aisConfig.keyValue("AppName");
        public string AppDescr => aisConfig.keyValue("AppDescr");
        public int Port => aisConfig.KeyValue("Port", 8733);
        public string SupportAddress => aisConfig.keyValue("SupportAddress");
        public aisAppType AppType => aisAppType.Client;
        public uint KeyID => SenseLock.slKey.KeyId;

        /// <summary>
        /// Callers set these values. aisBinding.GetChannel without arguments reads ServerHost, so
        /// ServerHost must be set before channels are opened that way.
        /// </summary>
        public string ServerHost { get; set; }
        public int DatabaseId { get; set; }
        public string DatabaseName { get; set; }

        /// <summary>
        /// Каталог программы (без завершающего разделителя)
        /// </summary>
        public static string AppDir => AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);

        /// <summary>
        /// Каталог пользователя: клиентские модули и лог
        /// </summary>
        public static string UserAppDir => existing(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AisIsso"));

        /// <summary>
        /// Like UserAppDir, this creates its folder on every read.
        /// </summary>
        public string TempAppDir => existing(Path.Combine(Path.GetTempPath(), "AisIsso"));

        private static string existing(string dir)
        {
            // CreateDirectory does nothing when the folder already exists, so repeating it is
            // harmless.
            Directory.CreateDirectory(dir);
            return dir;
        }

        public void ClearTempAppDir()
        {
            // Only top-level files are deleted, and subfolders stay. A file that cannot be deleted
            // makes File.Delete throw, which stops the loop.
            foreach (string file in Directory.GetFiles(TempAppDir))
                File.Delete(file);
        }

        public T GetModule<T>() where T : class
        {
            // Returns the first registered module assignable to T, in registration order, or null
            // when there is none.
            lock (modules)
                return modules.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Загрузить сборки и зарегистрировать по экземпляру каждого типа, производного от type
        /// </summary>
        /// <param name="replace">Заменять уже зарегистрированный экземпляр того же типа</param>
        public void LoadModuleTypes(Type type, List<string> files, bool replace)
        {
            // LoadFrom or GetTypes throwing on a file ends the whole call. Types registered from
            // earlier files stay registered.
            foreach (string file in files)
                foreach (Type t in Assembly.LoadFrom(file).GetTypes().Where(t => !t.IsAbstract && type.IsAssignableFrom(t)))
                    lock (modules)
                    {
                        // Matching uses the exact runtime type, so a subclass of a registered type
                        // counts as new and is added alongside it.
                        if (modules.Any(m => m.GetType() == t))
                        {
                            if (!replace) continue;
                            modules.RemoveAll(m => m.GetType() == t);
                        }
                        // CreateInstance needs a public parameterless constructor; a type without
                        // one throws here.
                        modules.Add(Activator.CreateInstance(t));
                    }
        }
    }
}
