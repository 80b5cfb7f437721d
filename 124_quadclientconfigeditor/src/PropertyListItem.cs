/*
 * Holds an ID and key for choice lists such as CMyPropertyGrid.ScreenItems; ToString translates
 * the key through CTranslate.translate, while equality and hashing use only ID.
 */
using System;

namespace quad_client_config_editor
{
    public class PropertyListItem
    {
        private String key = string.Empty;

        public PropertyListItem(int id, String key)
        {
            this.ID = id;
            this.key = key;
        }

        public int ID { get; private set; }

        public override String ToString()
        {
            return CTranslate.translate(key);
        }

        public override bool Equals(object obj)
        {
            return this.ID == ((PropertyListItem)obj).ID;
        }
        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }
    }
}
