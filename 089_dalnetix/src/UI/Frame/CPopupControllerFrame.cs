/*
 * Frame whose click opens a popup titled with the frame's caption, which is hidden again when the
 * popup reports a result. The popup is attached to an ancestor panel only on the first Start;
 * later starts just re-enable it, and Stop hides it.
 */
using dalnetix.UI.Extension;
using dalnetix.UI.Popup;
using System;
using System.Windows;
using System.Xml;

namespace dalnetix.UI.Frame
{
    public abstract class CPopupControllerFrame : CTwinTagFrame
    {
        #region Members

        private bool initialized;

        #endregion Members

        #region Construction

        public CPopupControllerFrame(XmlReader xml) : base(xml) { }

        #endregion Construction

        #region Methods

        public virtual CPopup Popup { get; protected set; }

        public override void Start()
        {
            base.Start();
            try
            {
                if (Popup != null)
                {
                    var parents = this.GetParents(2);
                    var parentPanel = parents[2] != null ? parents[2] : parents[1];
                    // initialized survives Stop, so Run is called once per frame instance and
                    // restarts only re-enable the existing popup.
                    if (initialized) this.Popup.Enable();
                    else
                    {
                        Popup.Run(parentPanel);
                        initialized = true;
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        public override void Stop()
        {
            base.Stop();
            try { if (Popup != null) Popup.Hide(); }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        protected override void Show(Point point)
        {
            // Needs LabelCaption, which exists only when the design data has a txt_caption
            // element.
            Popup.Show(LabelCaption._text, OnFinish);
        }

        /// <summary>
        /// Overrides can read the result before calling this to hide the popup.
        /// </summary>
        protected virtual void OnFinish(CPopup.PopupResult result)
        {
            Popup.Hide();
        }
        #endregion Methods
    }
}
