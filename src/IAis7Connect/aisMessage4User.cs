using System.Runtime.Serialization;

namespace IAis7Connect
{
    /// <summary>
    /// Сообщение сервера пользователю
    /// </summary>
    [DataContract]
    public class aisMessage4User
    {
        [DataMember]
        public string Text { get; set; }
    }
}
