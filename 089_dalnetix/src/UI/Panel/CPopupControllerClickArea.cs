/*
 * Base for click areas that own a popup. Each call to run stores the parent panel as the typed
 * frame and looks up ancestor panels. If an ancestor exists at depth level, the first run starts
 * the popup on it and later runs only re-enable it. Modality is then set when the ancestor at
 * depth modality also exists. Subclasses assign the popup through the protected setter and
 * implement Click, and OnFinish hides the popup.
 */
using dalnetix.UI.Extension;
using dalnetix.UI.Popup;
using System;
using System.Windows;
using System.Windows.Controls;

namespace dalnetix.UI.Panel
{
    public abstract class CPopupControllerClickArea<P> : CCustomClickArea where P : System.Windows.Controls.Panel
    {
        #region Private Variables
        private P frame;
        private CPopup popup;
        private int level;
        /// <summary>
        /// Modality is used twice: as an ancestor depth, and, cast to CPopup.AncestryModality, as
        /// the popup's modality value.
        /// </summary>
        private int modality;
        private bool initialized;
        #endregion
        #region Public Properties
        public P Frame { get { return frame; } }
        public CPopup Popup { get { return popup; } protected set { popup = value; } }
        #endregion
        #region Constructor
        protected CPopupControllerClickArea(Data data, int level, int modality) : base(data)
        {
            this.level = level;
            this.modality = modality;
        }
        #endregion
        #region Public Functions
        public override void run(Action<Point> action)
        {
            base.run(action);
            frame = Parent as P;
            try
            {
                // Ancestors are fetched up to the deeper of the two depths; any failure in this
                // block is logged by the catch below and not rethrown.
                System.Windows.Controls.Panel[] parents = this.GetParents(Math.Max(level, modality));
                if (parents[level] != null)
                {
                    if (initialized) { popup.Enable(); }
                    else { popup.Run(parents[level]); initialized = true; }
                    if (parents[modality] != null) { popup.Modality = (CPopup.AncestryModality)modality; }
                }
            }
            catch(Exception e) { CLog.logError(GetType().FullName, e); }
        }
        #endregion
        #region Protected Functions
        protected virtual void OnFinish(CPopup.PopupResult result)
        {
            if (popup != null) { popup.Hide(); }
        }
        protected abstract void Click(Point position);
        #endregion
    }
}
