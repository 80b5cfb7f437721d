/*
 * Pairs an id with a caption shown through CTranslate.translate; equality and hashing use only the
 * id, so same-id designs compare equal.
 */
using System;

namespace quad_client_config_editor
{
    class CDesign
    {
        public int id;
        private String caption = "";

        public CDesign(int _id, String _caption)
        {
            id = _id;
            caption = _caption;
        }

        public override String ToString()
        {
            return CTranslate.translate(caption);
        }

        public override bool Equals(object obj)
        {
            return this.id == ((CDesign)obj).id;
        }
        public override int GetHashCode()
        {
            return this.id.GetHashCode();
        }
    }
}
