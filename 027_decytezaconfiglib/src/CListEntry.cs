/*
 * Fixed id and name pair whose ToString returns the name, so list controls that display items
 * through ToString show the name.
 */
namespace de.cyteza.config_lib
{
    public class CListEntry
    {
        private string name = string.Empty;
        private int id;

        public CListEntry(int id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public int ID { get { return id; } }
        public string Name { get { return name; } }
        public override string ToString()
        {
            return name;
        }
    }
}
