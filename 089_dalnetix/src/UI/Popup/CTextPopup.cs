/*
 * Shows a title and a block of text in a flow document view that the user scrolls one line at a
 * time with two click areas on key codes 3 and 4. Run creates the click areas and the document and
 * subscribes to the document's Loaded and LayoutUpdated events. Once the document is loaded, its
 * inner ScrollViewer is found, and its ScrollChanged event also feeds AdjustScrollButtons, which
 * marks the areas at the top and bottom ends. When CalculateScrollButtonsVisibility is set, the
 * areas stay disabled unless the text is taller than the view.
 */
using dalnetix.UI.Extension;
using dalnetix.UI.Panel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Popup
{
    using Panel = System.Windows.Controls.Panel;
    public class CTextPopup : CPopup
    {
        protected class Data : CPopup.Data
        {
            public Data(XmlReader xml) : base(xml) { }

            public CFlowDocumentView.Data DocumentData { get; protected set; }
            public CPopupClickAreaData ClickNextData { get; private set; }
            public CPopupClickAreaData ClickPreviousData { get; private set; }

            /// <summary>
            /// Only the first document element is parsed, and it gets a subtree reader so the
            /// document parser stays inside it.
            /// </summary>
            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xml.Name)
                            {
                                case "document":
                                    if (DocumentData == null)
                                    {
                                        using (XmlReader subtree = xml.ReadSubtree())
                                        {
                                            DocumentData = new CFlowDocumentView.Data(subtree);
                                        }
                                    }
                                    break;
                                case "click_next":
                                    ClickNextData = new CPopupClickAreaData(xml);
                                    break;
                                case "click_prev":
                                    ClickPreviousData = new CPopupClickAreaData(xml);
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
        /// Hides CPopup's field of the same name; LoadDesignData fills both with the same object
        /// when they are empty.
        /// </summary>
        protected static Data data;
        private CPopupClickArea clickNext;

        protected CPopupClickArea ClickNext
        {
            get
            {
                return clickNext;
            }
            private set
            {
                clickNext = value;
            }
        }

        private CPopupClickArea clickPrevious;

        protected CPopupClickArea ClickPrevious
        {
            get
            {
                return clickPrevious;
            }
            private set
            {
                clickPrevious = value;
            }
        }

        private CFlowDocumentView document;

        protected virtual CFlowDocumentView Document
        {
            get
            {
                return document;
            }
            set
            {
                document = value;
            }
        }

        protected bool CalculateScrollButtonsVisibility { get; set; }

        private ScrollViewer scroller;

        protected ScrollViewer Scroller
        {
            get
            {
                return scroller;
            }
            set
            {
                scroller = value;
            }
        }

        private double verticalPosition;

        protected double VerticalPosition
        {
            get
            {
                return verticalPosition;
            }
            set
            {
                verticalPosition = value;
            }
        }

        /// <summary>
        /// Defaults to no cancel button, with the scroll areas' visibility worked out from the
        /// content.
        /// </summary>
        public CTextPopup() : this(false, true)
        {
        }

        public CTextPopup(bool secondButton, bool calculateScrollButtonsVisibility)
        {
            SecondButton = secondButton;
            CalculateScrollButtonsVisibility = calculateScrollButtonsVisibility;
        }

        public new static void LoadDesignData(XmlReader xml)
        {
            if (data == null)
            {
                data = new Data(xml);
            }
            if (CPopup.data == null)
            {
                CPopup.data = data;
            }
        }

        /// <summary>
        /// The base Run comes first so the popup has its size and buttons. The areas stay disabled
        /// until OnDocumentLoaded knows whether the text scrolls.
        /// </summary>
        public override void Run(System.Windows.Controls.Panel display)
        {
            base.Run(display);

            clickNext = CPopupClickArea.create(this, data.ClickNextData, this, 3);
            clickPrevious = CPopupClickArea.create(this, data.ClickPreviousData, this, 4);

            if (CalculateScrollButtonsVisibility)
            {
                clickNext.Disable();
                clickPrevious.Disable();
            }

            CreateDocument();
            Document.Loaded += OnDocumentLoaded;
            Document.LayoutUpdated += OnLayoutUpated;
        }

        /// <summary>
        /// The text is set after the base shows the popup; errors there are logged and the popup
        /// stays shown.
        /// </summary>
        public void Show(string title, string text, Action<PopupResult> onFinish)
        {
            base.Show(title, onFinish);
            try
            {
				PrepareText (text);
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        public void Show(string title, string text, Action<PopupResult> onFinish, IMarkableCanvas owner)
        {
            Owner = owner;
            Show(title, text, onFinish);
        }

        /// <summary>
        /// Virtual so subclasses can build a different view; Run subscribes to the events of
        /// whatever Document holds afterwards.
        /// </summary>
        protected virtual void CreateDocument()
        {
            Document = new CFlowDocumentView(data.DocumentData, this);
        }

        protected void PrepareText(string text)
        {
			Document.Body.Text = text;
        }

		/// <summary>
		/// Ignored before Run has created the document.
		/// </summary>
		public void SetText(string text)
		{
			if (document != null)
			{
				PrepareText (text);
			}
		}

        /// <summary>
        /// Keys other than 1 to 4 are ignored here, and scrolling reacts only when isPrimary is
        /// true.
        /// </summary>
        public override void onKeyUp(int key, bool isPrimary)
        {
            switch (key)
            {
                case 1:
                case 2:
                    base.onKeyUp(key, isPrimary);
                    break;

                case 3:
					if (isPrimary)
					{
						onNext ();
					}
					break;

                case 4:
					if (isPrimary)
					{
						onPrevious ();
					}
					break;
            }
        }

		/// <summary>
		/// Moves down by one line height, capped at the scrollable height. Example: offset 100,
		/// line height 20 and scrollable height 110 give min(120, 110) = 110.
		/// </summary>
		private void onNext()
		{
			verticalPosition = Math.Min(scroller.VerticalOffset + Document.Document.LineHeight, scroller.ScrollableHeight);
			scroller.ScrollToVerticalOffset(verticalPosition);
		}

		/// <summary>
		/// Moves up by one line height, never below 0.
		/// </summary>
		private void onPrevious()
		{
			verticalPosition = Math.Max(scroller.VerticalOffset - Document.Document.LineHeight, 0);
			scroller.ScrollToVerticalOffset(verticalPosition);
		}

        /// <summary>
        /// Finds the ScrollViewer inside the document and starts tracking its scrolling. With
        /// calculated visibility, both areas are enabled only while the offset is below the
        /// scrollable height, so text that fits leaves them disabled.
        /// </summary>
        private void OnDocumentLoaded(object sender, RoutedEventArgs args)
        {
            if (CalculateScrollButtonsVisibility)
            {
                clickNext.Disable();
                clickPrevious.Disable();
            }

            scroller = Document.GetVisualChild<ScrollViewer>();
            if (scroller != null)
            {
                verticalPosition = Document.Document.PagePadding.Top;
                scroller.ScrollChanged += OnScrollChanged;
                if (CalculateScrollButtonsVisibility && (scroller.VerticalOffset < scroller.ScrollableHeight))
                {
                    clickNext.Enable();
                    clickPrevious.Enable();
                }
            }
        }

        /// <summary>
        /// LayoutUpdated follows every layout pass, so the end states also follow size or text
        /// changes that do not scroll.
        /// </summary>
        private void OnLayoutUpated(object sender, EventArgs args)
        {
            AdjustScrollButtons();
        }

        private void OnScrollChanged(object sender, ScrollChangedEventArgs args)
        {
            AdjustScrollButtons();
        }

        /// <summary>
        /// Does nothing until the ScrollViewer is found. At offset 0 the previous area's _secState
        /// is true, and at the scrollable height the next area's is true. When the text fits,
        /// ScrollableHeight is 0 and both are true.
        /// </summary>
        private void AdjustScrollButtons()
        {
            if (scroller != null)
            {
                clickNext._secState = scroller.VerticalOffset >= scroller.ScrollableHeight;
                clickPrevious._secState = scroller.VerticalOffset <= 0;
            }
        }
    }
}
