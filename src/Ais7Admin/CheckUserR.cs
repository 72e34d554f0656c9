using System;
using System.Runtime.Serialization;

namespace Ais7Admin
{
    /// <summary>
    /// Результат проверки пользователя
    /// </summary>
    [Serializable]
    [DataContract]
    public class CheckUserR
    {
        /// <summary>
        /// Id пользователя
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }
        /// <summary>
        /// Текст ошибки проверки пользователя (Null - проверка пройдена)
        /// </summary>
        [DataMember]
        public string ErrorText { get; set; }
    }
}
