using System.Xml.Serialization;

namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// A stored value with its key: the ratings use the level guid as dataString, the stars as
    /// valueInt, and sendToServer while the rating still has to be sent.
    /// </summary>
    [XmlInclude(typeof(serializableDatatupel))]
    public class datatupel
    {
        public string dataString;
        public int valueInt;
        public float valueFloat;
        public bool sendToServer;
    }

    /// <summary>
    /// The form of a datatupel that saveData writes into settings.xml.
    /// </summary>
    public class serializableDatatupel : datatupel
    {
    }
}
