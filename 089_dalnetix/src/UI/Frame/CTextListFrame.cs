/*
 * Text frame that steps through a list of items with previous and next arrows. run builds the base
 * text frame with null as its first argument, disables the title, and adds a selector at the top
 * wired to OnPreviousItem and OnNextItem. Show supplies the list and start index, and the arrow
 * states follow the current position. The static design data is shared by every item type T.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using System.Windows.Controls;

using dalnetix.UI.Extension;

namespace dalnetix.UI.Frame
{
    /// <summary>
    /// - UI layer -
    /// Destination: show name from list of T items.
    /// </summary>
    public abstract class CTextListFrame<T> : CTextFrame
    {
        #region Members

        private CQuadSubControl selector;
        private List<T> items;
        private T item;
        private int position;

        #endregion Members

        #region Construction

        /// <summary>
        /// Passes the inherited static design data, so LoadDesignData must have run before any
        /// instance is created.
        /// </summary>
        public CTextListFrame() : base(data) { }

        #endregion Construction

        #region Properties

        protected CQuadSubControl Selector { get { return selector; } private set { selector = value; } }
        protected List<T> Items { get { return items; } set { items = value; } }
        protected virtual T Item { get { return item; } set { item = value; } }
        protected int Position { get { return position; } set { position = value; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Parses only on the first call; later readers are ignored.
        /// </summary>
        public static new void LoadDesignData(XmlReader xml)
        {
            if (data == null) data = new CTextFrame.Data(xml);
        }


        public virtual void run(
            CQuadSubControl.DelegateOnClick onFinish,
            Action<Point> onAction1,
            Action<Point> onAction2)
        {
            base.run(null, onAction1, onAction2);
            try
            {
                if (Title != null) Title.Disable();
                Selector = new CQuadSubControl();
                Children.Add(Selector);
                // Previous and next are the selector's first two callbacks, the third is null, and
                // onFinish is passed through as the last.
                Selector.run(OnPreviousItem, OnNextItem, null, onFinish);
                Selector.Top(0.0d);
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        public override void clear()
        {
            try
            {
                if (Selector != null)
                {
                    Selector.clear();
                    Children.Remove(Selector);
                    Selector = null;
                }
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
            finally
            {
                base.clear();
            }
        }

        /// <summary>
        /// position must be a valid index into items, otherwise the indexer throws
        /// ArgumentOutOfRangeException before anything is shown.
        /// </summary>
        public virtual void Show(List<T> items, int position)
        {
            Items = items;
            Position = position;
            Item = items[position];
            AdjustNavigation();
        }

        /// <summary>
        /// Drops the list and resets the index without touching the selector or calling the base
        /// Hide.
        /// </summary>
        public override void Hide()
        {
            Items = null;
            position = 0;
        }

        /// <summary>
        /// Left is active when an earlier item exists and right when a later one does. With 3
        /// items, position 0 gives left off and right on, and position 2 gives left on and right
        /// off. Requires a list set by Show.
        /// </summary>
        protected override void AdjustNavigation()
        {
            base.AdjustNavigation();
            Selector._leftActive = position > 0;
            Selector._rightActive = position < items.Count - 1;
        }

        /// <summary>
        /// Does nothing at the last item; otherwise advances the index and redraws through View.
        /// </summary>
        private void OnNextItem()
        {
            if (position < items.Count - 1)
            {
                ++position;
                View();
            }
        }

        /// <summary>
        /// Does nothing at the first item; otherwise steps back and redraws through View.
        /// </summary>
        private void OnPreviousItem()
        {
            if (position > 0)
            {
                --position;
                View();
            }
        }

        #endregion Methods
    }
}
