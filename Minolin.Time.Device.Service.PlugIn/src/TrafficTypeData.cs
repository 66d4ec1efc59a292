/*
 * Holds one traffic type entry with an ID, a name and a permanence flag, all set once by the
 * constructor and read-only afterward.
 */
namespace Minolin.Time.Device.Service.PlugIn
{
    public class TrafficTypeData
    {
        public TrafficTypeData(int id, string name, bool isPermanent)
        {
            ID = id;
            Name = name;
            IsPermanent = isPermanent;
        }

        public int ID { get; private set; }
        public string Name { get; private set; }
        public bool IsPermanent { get; private set; }
    }
}
