using System;
using System.Collections.Generic;

namespace de.cyteza.config_lib
{
    public class CTemplateSlot
    {
        /// <summary>
        /// Der anzuzeigende Text
        /// </summary>
        public string Text
        {
            get { return this.GetText(); }
            set { this._Text = value; }
        }

        /// <summary>
        /// Die Kurzhilfe
        /// </summary>
        public string ShortHelp
        {
            get { return this._ShortHelp; }
            set { this._ShortHelp = value; }
        }

        /// <summary>
        /// Die ID
        /// </summary>
        public string ID
        {
            get { return this._ID; }
            set { this._ID = value; }
        }

        /// <summary>
        /// Der Datentyp
        /// </summary>
        public string SlotType
        {
            get { return this._SlotType; }
            set { this._SlotType = value; }
        }
        
        /// <summary>
        /// Ist der Steckplatz erforderlich?
        /// </summary>
        public bool Required
        {
            get { return this._Required; }
            set { this._Required = value; }
        }
        
        /// <summary>
        /// Ist der Steckplatz nur bei Vorhandensein eines Timers anzuzeigen?
        /// </summary>
        public bool OnlyVisibleIfHasTimer
        {
            get; set;
        }
        
        /// <summary>
        /// Eine Auflistung aller Subschablonen, für welche der Steckplatz verwendet wird
        /// </summary>
        public List<int> UsedSubTemplates
        {
            get; set;
        }

        /// <summary>
        /// Der im Dialog anzuzeigende Datentyp
        /// </summary>
        public string SlotTypeString
        {
            get { return CTranslate.Lng.Translate("#qtpl.slot_" + this._SlotType.ToLower()); }
        }

        #region Instance Variables
        private string _Text = string.Empty;
        private string _ShortHelp = string.Empty;
        private string _ID = string.Empty;
        private string _SlotType = string.Empty;
        private bool _Required = true;
        #endregion

        /// <summary>
        /// Ruft den Anzeigetext ab, lokalisiert diesen bei Bedarf und gibt diesen zurück
        /// </summary>
        /// <returns></returns>
        private string GetText()
        {
            if (!this.Required)
            {
                return _Text + " (optional)";
            }
            else
            {
                return _Text;
            }
        }

    }
}
