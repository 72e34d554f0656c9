/*
 * Declares the WCF contract that the client calls at startup and during a session. It lists data
 * sets, checks the user, and returns queued messages through KeepConnect. It also disconnects,
 * lists and downloads client module assemblies, and compares and fetches updated client files.
 */
using Ais7Admin;
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;

namespace IAis7Connect
{
    /// <summary>
    /// Служба запуска клиента: наборы данных, проверка пользователя, клиентские модули, обновления и сообщения
    /// </summary>
    [ServiceContract]
    public interface IaisClientStart
    {
        /// <summary>
        /// message is an out parameter, so the reply carries it alongside the array of data sets.
        /// </summary>
        [OperationContract]
        aisDbSet[] GetConnectList(out string message);

        [OperationContract]
        CheckUserR CheckUserEx(int dbSet, byte[] mbId, string OSInfo, string UserInfo);

        /// <summary>
        /// Returns a queue of aisMessage4User items for the given data set.
        /// </summary>
        [OperationContract]
        Queue<aisMessage4User> KeepConnect(int dbSet);

        [OperationContract]
        void Disconnect(int dbSet);

        [OperationContract]
        List<string> ModuleList();

        [OperationContract]
        ais7AssemblyList AssemblyList(List<string> modules);

        [OperationContract]
        MemoryStream LoadAssembly(string assemblyName, byte[] hash);

        [OperationContract]
        string[] Check4NewFilesEx(List<Tuple<string, byte[]>> files, Version version);

        [OperationContract]
        byte[] GetNewFile(string fileName);

        [OperationContract]
        string[] GetClientUpdates();

        [OperationContract]
        byte[] GetClientUpdate(string fileName);
    }
}
