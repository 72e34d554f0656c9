// Stand-in for the application server's start service (see Program.cs).
using Ais7Admin;
using IAis7Connect;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;

namespace AisServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    class ClientStartService : IaisClientStart
    {
        /// <summary>
        /// Sessions by user and data set, each with the messages queued for it
        /// </summary>
        private readonly Dictionary<string, Queue<aisMessage4User>> sessions = new Dictionary<string, Queue<aisMessage4User>>();
        /// <summary>
        /// The user who last logged in from each client address
        /// </summary>
        private readonly Dictionary<string, string> users = new Dictionary<string, string>();

        private static string dataPath(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

        private static string[][] table(string name) => File.ReadAllLines(dataPath(name))
            .Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Trim().Split(';')).ToArray();

        private static byte[] hash(byte[] data)
        {
            using (var md5 = MD5.Create())
                return md5.ComputeHash(data);
        }

        private static string caller => (OperationContext.Current?.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty)?.Address ?? "";

        private string user
        {
            get
            {
                lock (users)
                    return users.TryGetValue(caller, out string name) ? name : caller;
            }
        }

        private Queue<aisMessage4User> session(string key)
        {
            if (!sessions.TryGetValue(key, out var queue))
                sessions[key] = queue = new Queue<aisMessage4User>();
            return queue;
        }

        public aisDbSet[] GetConnectList(out string message)
        {
            message = File.Exists(dataPath("message.txt")) ? File.ReadAllText(dataPath("message.txt")).Trim() : "";
            if (message == "")
                message = null;
            return table("dbsets.txt").Select(r => new aisDbSet { Id = int.Parse(r[0]), Name = r[1] }).ToArray();
        }

        public CheckUserR CheckUserEx(int dbSet, byte[] mbId, string OSInfo, string UserInfo)
        {
            Program.Log($"Проверка пользователя {UserInfo}, набор данных {dbSet}, ОС {OSInfo}, компьютер {BitConverter.ToString(mbId ?? new byte[0])}");
            bool allowed = table("users.txt").Any(r => (r[0] == "*" || r[0].Equals(UserInfo, StringComparison.OrdinalIgnoreCase))
                && (r[1] == "*" || r[1].Split(',').Contains(dbSet.ToString())));
            if (!allowed)
            {
                string dbName = table("dbsets.txt").FirstOrDefault(r => r[0] == dbSet.ToString())?[1] ?? dbSet.ToString();
                Program.Log($"Вход отклонён: {UserInfo}, набор данных {dbName}");
                return new CheckUserR { ErrorText = $"Пользователь {UserInfo} не имеет доступа к набору данных \"{dbName}\"." };
            }
            lock (users)
                users[caller] = UserInfo;
            lock (sessions)
                session(UserInfo + "|" + dbSet);
            return new CheckUserR { Id = new Guid(hash(Encoding.UTF8.GetBytes(UserInfo.ToLowerInvariant()))) };
        }

        public Queue<aisMessage4User> KeepConnect(int dbSet)
        {
            lock (sessions)
            {
                var queue = session(user + "|" + dbSet);
                var messages = new Queue<aisMessage4User>(queue);
                queue.Clear();
                return messages;
            }
        }

        public void Disconnect(int dbSet)
        {
            lock (sessions)
                sessions.Remove(user + "|" + dbSet);
            Program.Log($"Отключение: {user}, набор данных {dbSet}");
        }

        /// <summary>
        /// Queue a message for every session
        /// </summary>
        public void Broadcast(string text)
        {
            lock (sessions)
            {
                foreach (var queue in sessions.Values)
                    queue.Enqueue(new aisMessage4User { Text = text });
                Program.Log($"Сообщение для {sessions.Count} сеанс(ов): {text}");
            }
        }

        public List<string> ModuleList()
        {
            return table("modules.txt").Select(r => r[0]).ToList();
        }

        public ais7AssemblyList AssemblyList(List<string> modules)
        {
            return new ais7AssemblyList
            {
                AList = table("modules.txt").Where(r => modules.Contains(r[0]))
                    .Select(r => new ais7AssemblyItem { name = r[0], ModuleID = int.Parse(r[1]) }).ToList()
            };
        }

        public MemoryStream LoadAssembly(string assemblyName, byte[] hash)
        {
            byte[] data = File.ReadAllBytes(Path.Combine(dataPath("modules"), Path.GetFileName(assemblyName)));
            if (hash != null && hash.SequenceEqual(ClientStartService.hash(data)))
                return null;
            Program.Log($"Загрузка модуля {assemblyName} ({data.Length}b)");
            return new MemoryStream(data);
        }

        /// <summary>
        /// The current client files
        /// </summary>
        private static string clientFilesDir => Directory.CreateDirectory(dataPath("clientfiles")).FullName;

        private static string[] clientFiles => Directory.GetFiles(clientFilesDir, "*", SearchOption.AllDirectories);

        /// <summary>
        /// A client file's path as the client names it: ".\sub\file"
        /// </summary>
        private static string relative(string file) => "." + file.Substring(clientFilesDir.Length).Replace(Path.DirectorySeparatorChar, '\\');

        public string[] GetClientUpdates()
        {
            return clientFiles.Select(relative).ToArray();
        }

        public string[] Check4NewFilesEx(List<Tuple<string, byte[]>> files, Version version)
        {
            var client = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            foreach (var file in files)
                client[file.Item1.Replace('/', '\\')] = file.Item2;
            string[] outdated = clientFiles
                .Where(f => !client.TryGetValue(relative(f), out byte[] h) || !h.SequenceEqual(hash(File.ReadAllBytes(f))))
                .Select(relative).ToArray();
            Program.Log($"Проверка обновлений клиента {version}: {outdated.Length} файл(ов) устарело");
            return outdated;
        }

        public byte[] GetNewFile(string fileName)
        {
            return File.ReadAllBytes(clientFilesDir + fileName.Substring(1).Replace('\\', Path.DirectorySeparatorChar));
        }

        public byte[] GetClientUpdate(string fileName)
        {
            return GetNewFile(fileName);
        }
    }
}
