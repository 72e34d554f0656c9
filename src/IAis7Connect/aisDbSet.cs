/*
 * A data set as exchanged over WCF, with a number and a name. ToString returns the name, so list
 * controls display it.
 */
using System.Runtime.Serialization;

namespace IAis7Connect
{
    /// <summary>
    /// Набор данных сервера
    /// </summary>
    [DataContract]
    public class aisDbSet
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
