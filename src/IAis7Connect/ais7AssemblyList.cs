using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IAis7Connect
{
    /// <summary>
    /// Сборка клиентского модуля
    /// </summary>
    [DataContract]
    public class ais7AssemblyItem
    {
        [DataMember]
        public string name { get; set; }
        /// <summary>
        /// Ранг модуля: порядок загрузки
        /// </summary>
        [DataMember]
        public int ModuleID { get; set; }
    }

    /// <summary>
    /// Список сборок клиентских модулей
    /// </summary>
    [DataContract]
    public class ais7AssemblyList
    {
        [DataMember]
        public List<ais7AssemblyItem> AList { get; set; } = new List<ais7AssemblyItem>();

        public void SortByModuleID()
        {
            AList.Sort((a, b) => a.ModuleID.CompareTo(b.ModuleID));
        }
    }
}
