/*
 * Holds an icon set name; drop-down lists show its translated label through ToString, while Name
 * returns the raw name.
 */
using de.cyteza.config_framework;

namespace plugin_weatherforecast
{
    public class CComboIconSet
    {
        public CComboIconSet(string name)
        { this.name = name; }
        
        string name;
        public string Name
        {
            get { return name; }
        }
        
        public override string ToString()
        {
            // The translation key is the fixed prefix, an underscore, then the name.
            return CQConfig.FW.Translate("#1-3_iconSet" + "_" + name);
        }
    }
}
