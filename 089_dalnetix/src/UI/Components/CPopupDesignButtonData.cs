/*
 * Reads a popup design button's attributes from XML. It looks up the selected icon, symbol,
 * caption and stamping layouts in CDesignLayouts, keyed by the screen part of the layout name.
 * CPopupDesignButton copies these results when it is constructed.
 */
using System;
using System.Xml;

namespace dalnetix.UI.Components
{
    public sealed class CPopupDesignButtonData : CPopupClickAreaData
    {
        private string selectedIconName;
        private string text;
        public CTextData textData = null;
        public CTextData textStampingData = null;
        public CIconVectorData iconData = null;
        public string stamping = null;
        public string alternativeBG;
        private string symbolName = null;
        private int buttonType = 0;
        
        public string Text
        {
            get { return this.text; }
        }

        public string SelectedIconName
        {
            get { return this.selectedIconName; }
        }
        
        public string SymbolName
        {
            get { return this.symbolName; }
            set { this.symbolName = value; }
        }
        
        public int ButtonType
        {
            get { return this.buttonType; }
            set { this.buttonType = value; }
        }

        public CPopupDesignButtonData(XmlReader reader)
            : base(reader)
        {
        }

        protected override void LoadAttributeAdditions(XmlReader xml)
        {
            base.LoadAttributeAdditions(xml);
            this.text = xml.GetAttribute("text");
            this.symbolName = xml.GetAttribute("icon");
            // Takes the segment after the first '+' when that '+' is not at the start. For
            // example, "grid+screen" gives "screen" and lookups such as "screen.selected".
            // Otherwise the empty prefix gives ".selected".
            var screenID = "";
            if (this.layoutName.IndexOf('+') > 0)
            {
                screenID = this.layoutName.Split('+')[1];
            }
            var _cell = CDesignLayouts._item.getLayoutCell(screenID + ".selected");
            this.selectedIconName = _cell.Icon;
            this.buttonType = 0;
            // A missing or non-numeric type makes TryParse write 0, so the button gets neither
            // symbol nor caption data.
            int.TryParse((xml.GetAttribute("type")), out this.buttonType);
            // The layout cell name includes the type, so type 3 reads both "screen.icon3" and
            // "screen.text3".
            if (this.buttonType >= 2)
            {
                this.iconData = CDesignLayouts._item.getLayoutIconVectorData(screenID + ".icon" + this.buttonType.ToString());
                this.iconData._icon = this.symbolName;
            }
            if (this.buttonType == 1 || this.buttonType == 3)
            {
                this.textData = CDesignLayouts._item.getLayoutTextData(screenID + ".text" + this.buttonType.ToString());
                this.textData.myText = this.text;
            }
            this.stamping = xml.GetAttribute("stamping");
            // The stamping layout is looked up only when a stamping text is given.
            // CPopupDesignButton creates its stamping text only when this data exists.
            if (!String.IsNullOrEmpty(this.stamping))
            {
                this.textStampingData = CDesignLayouts._item.getLayoutTextData(screenID + ".stamping");
            }
            this.alternativeBG = xml.GetAttribute("alternative_bg");
        }
    }
}
