/*
 * Turns the scrolling text popup into a pager over a list of T, showing the item at Position and
 * moving between items with the next and previous page areas on key codes 5 and 6. Subclasses
 * implement Show to set Items and Position and supply Header and Content. View is the hook called
 * after each page change. Its base version only calls AdjustNavigation, which scrolls back to the
 * top and updates the page areas' end states. Hide clears the list before the base fade-out.
 */
using dalnetix.UI.Extension;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Popup
{
    public abstract class CTextListPopup<T> : CTextPopup
    {
        /// <summary>
        /// Adds the click_next_page and click_prev_page areas and passes every other element down
        /// to the text popup parser.
        /// </summary>
        protected class Data : CTextPopup.Data
        {
            public Data(XmlReader xml) : base(xml) { }

            public CPopupClickAreaData ClickNextPageData { get; private set; }
            public CPopupClickAreaData ClickPreviousPageData { get; private set; }

            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xml.Name)
                            {
                                case "click_next_page":
                                    ClickNextPageData = new CPopupClickAreaData(xml);
                                    break;
                                case "click_prev_page":
                                    ClickPreviousPageData = new CPopupClickAreaData(xml);
                                    break;
                                default:
                                    using (XmlReader subtree = xml.ReadSubtree())
                                    {
                                        base.LoadDataAdditions(subtree);
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// As a static field of a generic class, there is one per closed type T, while the base
        /// classes' data fields are shared by all of them.
        /// </summary>
        protected static Data data;

        private CPopupClickArea clickNextPage;

        protected CPopupClickArea ClickNextPage
        {
            get
            {
                return clickNextPage;
            }
            private set
            {
                clickNextPage = value;
            }
        }

        private CPopupClickArea clickPreviousPage;

        protected CPopupClickArea ClickPreviousPage
        {
            get
            {
                return clickPreviousPage;
            }
            private set
            {
                clickPreviousPage = value;
            }
        }

        private List<T> items;

        protected List<T> Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
            }
        }

        private T item;

        protected virtual T Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }

        private int position;

        protected int Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        public abstract string Header
        {
            get;
        }

        public abstract string Content
        {
            get;
        }

        /// <summary>
        /// Also fills the CTextPopup and CPopup data fields when they are still empty, so the base
        /// Run calls find a layout. Whichever popup loads first supplies those shared fields.
        /// </summary>
        public new static void LoadDesignData(XmlReader xml)
        {
            if (data == null)
            {
                data = new Data(xml);
            }
            if (CTextPopup.data == null)
            {
                CTextPopup.data = data;
            }
            if (CPopup.data == null)
            {
                CPopup.data = CTextPopup.data;
            }
        }

        /// <summary>
        /// The areas use codes 5 and 6, which onKeyUp maps to next and previous page.
        /// </summary>
        public override void Run(System.Windows.Controls.Panel display)
        {
            base.Run(display);

            clickNextPage = CPopupClickArea.create(this, data.ClickNextPageData, this, 5);
            clickPreviousPage = CPopupClickArea.create(this, data.ClickPreviousPageData, this, 6);
        }

        public abstract void Show(List<T> items, int position, System.Action<PopupResult> onFinish);

        public void Show(List<T> items, int position, System.Action<PopupResult> onFinish, IMarkableCanvas owner)
        {
            Owner = owner;
            Show(items, position, onFinish);
        }

        /// <summary>
        /// List and position are reset before the fade-out starts.
        /// </summary>
        public override void Hide()
        {
            this.items = null;
            this.position = 0;
            base.Hide();
        }

        /// <summary>
        /// Page keys act only when isPrimary is true; other keys fall through to the text popup,
        /// which handles scrolling and OK or Cancel.
        /// </summary>
        public override void onKeyUp(int key, bool isPrimary)
        {
            switch (key)
            {
                case 5:
                    if (isPrimary)
                    {
                        onNextPage();
                    }
                    break;

                case 6:
                    if (isPrimary)
                    {
                        onPreviousPage();
                    }
                    break;

                default:
                    base.onKeyUp(key, isPrimary);
                    break;
            }
        }

        protected virtual void View()
        {
            AdjustNavigation();
        }

        /// <summary>
        /// Requires Items to be set. Example with three items: at position 2 the next area's
        /// _secState is true and the previous area's is false; at position 0 it is the reverse. A
        /// single item sets both.
        /// </summary>
        protected void AdjustNavigation()
        {
            if (VerticalPosition > 0)
            {
                VerticalPosition = 0;
                if (Scroller != null)
                {
                    Scroller.ScrollToVerticalOffset(VerticalPosition);
                }
            }
            clickNextPage._secState = position == items.Count - 1;
            clickPreviousPage._secState = position == 0;
        }

        /// <summary>
        /// With an empty list Count - 1 is -1, so position never moves and View is not called.
        /// </summary>
        private void onNextPage()
        {
            if (position < items.Count - 1)
            {
                position++;
                View();
            }
        }

        private void onPreviousPage()
        {
            if (position > 0)
            {
                position--;
                View();
            }
        }
    }
}
