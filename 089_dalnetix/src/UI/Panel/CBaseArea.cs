/*
 * Adds active and inactive icon names to an area and switches the background icon between them.
 * Data reads "ico_active" and "ico_inactive". Setting Active enables or disables the control and
 * picks the matching icon. When that state's own name is empty, it falls back to the plain icon
 * name.
 */
using dalnetix.Data;
using System.Windows;
using System.Xml;

namespace dalnetix.UI.Panel
{
    public class CBaseArea : CArea
    {
        public new class Data : CArea.Data
        {
            public Data() { }

            public Data(XmlReader xml)
                : base(xml)
            {

            }

            #region Properties

            public string ActiveIconName
            {
                get;
                internal set;
            }

            public string InactiveIconName
            {
                get;
                internal set;
            }

            #endregion

            #region Methods

            protected override void LoadAttributeAdditions(XmlReader xml)
            {
                this.ActiveIconName = xml.GetAttribute("ico_active");
                this.InactiveIconName = xml.GetAttribute("ico_inactive");
            }

            #endregion
        }

        #region Attributes

        private Data data;

        /// <summary>
        /// Three states: null for neutral, true for active and false for inactive.
        /// </summary>
        private bool? active;

        #endregion

        public CBaseArea() { }

        public CBaseArea(Data data)
            : base(data)
        {
            this.data = data;
        }

        #region Properties

        public virtual bool? Active
        {
            get
            {
                return this.active;
            }
            set
            {
                this.active = value;
                // Null counts as enabled, so only false disables input.
                this.IsEnabled = value.HasValue ? value.Value : true;

                // Before run the background icon is null, so only the state and IsEnabled are
                // stored here.
                if (this.BackgroundIcon != null)
                {
                    if (!value.HasValue)
                    {
                        this.BackgroundIcon._icon = this.data.IconName;
                        return;
                    }

                    if (value.Value)
                    {
                        this.BackgroundIcon._icon = !string.IsNullOrEmpty(data.ActiveIconName) ? data.ActiveIconName : data.IconName;
                        return;
                    }

                    this.BackgroundIcon._icon = !string.IsNullOrEmpty(data.InactiveIconName) ? data.InactiveIconName : data.IconName;
                } 
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Keeps a typed reference to the data so Active can read the extra icon names;
        /// CArea.SetData has already filled in the default icon name.
        /// </summary>
        public override void SetData(IData data)
        {
            base.SetData(data);
            this.data = data as Data;
        }

        #endregion
    }
}
