// Stand-in for the application server, which is not part of this repository. It hosts IaisClientStart
// over WCF on loopback and the support site's NewTask page, and works from the plain data files beside it:
// dbsets.txt, users.txt, modules.txt with the modules folder, clientfiles (the current client files),
// and message.txt (an optional notice for the clients). A line typed at its console is sent to every session.
using AisModuleCore;
using IAis7Connect;
using System;
using System.ServiceModel;
using System.Threading;

namespace AisServer
{
    static class Program
    {
        static void Main()
        {
            var service = new ClientStartService();
            var host = new ServiceHost(service);
            string address = aisBinding.Address<IaisClientStart>("localhost", aisAppCoordinator.Instance.Port);
            host.AddServiceEndpoint(typeof(IaisClientStart), aisBinding.Binding, address);
            host.Open();
            new Thread(SupportSite.Run) { IsBackground = true }.Start();
            Log("Сервер запущен: " + address);
            string line;
            while ((line = Console.ReadLine()) != null)
                service.Broadcast(line);
            Thread.Sleep(Timeout.Infinite);
        }

        internal static void Log(string text)
        {
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} {text}");
        }
    }
}
