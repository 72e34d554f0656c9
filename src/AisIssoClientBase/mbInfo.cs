using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace AisIssoClientBase
{
    /// <summary>
    /// Идентификатор оборудования компьютера
    /// </summary>
    static class mbInfo
    {
        /// <summary>
        /// Хеш физических адресов сетевых адаптеров и числа процессоров: не меняется между запусками
        /// </summary>
        public static byte[] GetId()
        {
            var addresses = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString())
                .OrderBy(a => a);
            using (var md5 = MD5.Create())
                return md5.ComputeHash(Encoding.ASCII.GetBytes(string.Join(";", addresses) + ";" + Environment.ProcessorCount));
        }
    }
}
