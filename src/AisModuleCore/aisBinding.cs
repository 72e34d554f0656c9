/*
 * Builds the plain HTTP binding and the endpoint addresses used to open client channels to the
 * server's services. Each service is reached at a path named after its contract type.
 */
using System.ServiceModel;
using System.Xml;

namespace AisModuleCore
{
    /// <summary>
    /// Привязка и адрес служб сервера приложений
    /// </summary>
    public static class aisBinding
    {
        /// <summary>
        /// Each read returns a new binding with no security and with size limits raised to the
        /// maximum.
        /// </summary>
        public static BasicHttpBinding Binding => new BasicHttpBinding(BasicHttpSecurityMode.None)
        {
            MaxReceivedMessageSize = int.MaxValue,
            ReaderQuotas = XmlDictionaryReaderQuotas.Max
        };

        public static string Address<T>(string host, int port) => $"http://{host}:{port}/{typeof(T).Name}";

        public static T GetChannel<T>(string host, int port)
        {
            return new ChannelFactory<T>(Binding, new EndpointAddress(Address<T>(host, port))).CreateChannel();
        }

        public static T GetChannel<T>()
        {
            return GetChannel<T>(aisAppCoordinator.Instance.ServerHost, aisAppCoordinator.Instance.Port);
        }
    }
}
