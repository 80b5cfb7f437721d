/*
 * Lays frames out in a grid of columns by rows on a canvas and shows one page of them at a time,
 * paged by an optional navigator and scroll bar. Placement, size and decorations come from one
 * design record that LoadDesignData loads from XML once and every closed generic reads through
 * DesignData. The order of calls is: construct, which sizes the grid and places the tiler; add
 * frames; Run, which builds the background, scroll bar, navigator and brand and computes the cell
 * positions; then Show or Scroll. Show(frame) and Hide(frame) move single frames between the
 * visible list and a hidden list, and Clear takes everything down.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using dalnetix.Core.Attribute;
using dalnetix.Core.Extension;
using dalnetix.UI.Extension;
using dalnetix.UI.Frame;
using dalnetix.UI.Popup;

namespace dalnetix.UI.Panel
{
    public class Tiler<F> : Canvas, IPopupVisualParent where F : CFrame
    {
        #region Enums
        /// <summary>
        /// Each layout carries its column and row counts as attributes. The constructors and
        /// Configuration read them back with Get. Grid_2x3 is the default wherever no design is
        /// given.
        /// </summary>
        public enum Design : byte
        {
            [Columns(2)]
            [Rows(3)]
            Grid_2x3 = 0,
            [Columns(1)]
            [Rows(3)]
            Grid_1x3 = 1,
            [Columns(1)]
            [Rows(5)]
            Grid_1x5 = 2,
            [Columns(1)]
            [Rows(6)]
            Grid_1x6 = 3,
            [Columns(1)]
            [Rows(7)]
            Grid_1x7 = 4,
            [Columns(1)]
            [Rows(8)]
            Grid_1x8 = 5,
        }
        #endregion
        #region Internal Classes
        /// <summary>
        /// Per-instance overrides for a tiler, built either in code or from the attributes of an
        /// XML element.
        /// </summary>
        public sealed class Configuration
        {
            private int columns;
            private int rows;
            private int top;
            private int height;
            public Design Design { get; private set; }
            public string Logo { get; private set; }
            public int Columns { get { return columns; } }
            public int Rows { get { return rows; } }
            public int Top { get { return top; } }
            public int Height { get { return height; } }
            /// <summary>
            /// This constructor leaves height at 0, so the Tiler constructor keeps the design
            /// height. It does not fill columns or rows.
            /// </summary>
            public Configuration(Design design, int top, string logo)
            {
                Design = design;
                this.top = top;
                Logo = logo;
            }
            public Configuration(XmlReader xml)
            {
                LoadData(xml);
            }
            private void LoadData(XmlReader xml)
            {
                xml.MoveToContent();
                if (xml.HasAttributes)
                {
                    Design = this.Design.Parse<Design>(xml.GetAttribute("design"));
                    columns = Design.Get<Columns>().AsInteger;
                    rows = Design.Get<Rows>().AsInteger;
                    // A missing or unparsable top or height falls back to the shared design
                    // record, so LoadDesignData has to have run before this element is read.
                    if (!int.TryParse(xml.GetAttribute("top"), out top)) { top = Tiler<CFrame>.data.Top; }
                    if (!int.TryParse(xml.GetAttribute("height"), out height)) { height = Tiler<CFrame>.data.Height; }
                    Logo = xml.GetAttribute("logo");
                }
            }
        }
        /// <summary>
        /// The shared design record. Attributes give the tiler's placement and size, and the
        /// elements that follow supply background, brand, navigator and scroll bar data.
        /// </summary>
        private sealed class Data
        {
            private int left;
            private int top;
            private int width;
            private int height;
            private int offset;
            public Design Design { get; private set; }
            public CIconVectorData BrandData { get; private set; }
            public CIconVectorData BackgroundData { get; private set; }
            public CNavigator.Data NavigatorData { get; private set; }
            public CPanelScrollData ScrollBarData { get; private set; }
            public int Left { get { return left; } }
            public int Top { get { return top; } }
            public int Width { get { return width; } }
            public int Height { get { return height; } }
            public int Offset { get { return offset; } }
            public Data(XmlReader xml)
            {
                LoadData(xml);
            }
            private void LoadData(XmlReader xml)
            {
                xml.MoveToContent();
                if (xml.HasAttributes)
                {
                    int.TryParse(xml.GetAttribute("top"), out top);
                    int.TryParse(xml.GetAttribute("left"), out left);
                    int.TryParse(xml.GetAttribute("width"), out width);
                    int.TryParse(xml.GetAttribute("height"), out height);
                    // Offset defaults to top when the attribute is absent; it is the value the
                    // popup parent interface reports as TopOffset.
                    if(!int.TryParse(xml.GetAttribute("offset"), out offset)) { offset = top; }
                    Design = this.Design.Parse<Design>(xml.GetAttribute("design"));
                }
                // Reads every remaining node of the reader, not only this element's children, and
                // ignores element names other than the four it knows. The navigator element is
                // read through a subtree reader, which is disposed as soon as its data is built.
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xml.Name)
                            {
                                case "ico_brand":
                                    BrandData = new CIconVectorData(xml);
                                    break;
                                case "ico_background":
                                    BackgroundData = new CIconVectorData(xml);
                                    break;
                                case "navigator":
                                    using (XmlReader navigatorData = xml.ReadSubtree())
                                    {
                                        NavigatorData = CNavigator.LoadDesignData(navigatorData);
                                    }
                                    break;
                                case "scroll":
                                    ScrollBarData = new CPanelScrollData(xml);
                                    break;
                            }
                            break;
                    }
                }
            }
        }
        #endregion

        #region Private Constants
        private const string XamlExtension = ".xaml";
        /// <summary>
        /// Format for the background icon name: base icon, columns and rows. For example, base icon
        /// bg on a 2x3 grid gives bg_2x3.xaml.
        /// </summary>
        private const string BackgroundIconNameTemplate = "{0}_{1:D}x{2:D}.xaml";
        #endregion
        #region Private Variables
        /// <summary>
        /// Column indices into frameCoordinates: 0 holds a slot's left edge and 1 its top.
        /// </summary>
        private const byte leftIndex = 0;
        private const byte topIndex = 1;

        /// <summary>
        /// Static fields of a generic class exist once per closed type. LoadDesignData writes only
        /// Tiler&lt;CFrame&gt;.data, and every tiler reads it through DesignData.
        /// </summary>
        private static Tiler<CFrame>.Data data;

        private CIconVector brand;
        private CIconVector background;
        private CNavigator navigator;
        private CPanelScroll scrollBar;

        private List<F> frames;
        /// <summary>
        /// Frames taken out by Hide(frame) wait here until Show(frame) puts them back; Clear stops
        /// them as well.
        /// </summary>
        private List<F> hiddens;

        private Action<int> onAction;

        private string logo;
        private string backgroundIcon;

        /// <summary>
        /// One row per slot, filled by CalculateFrameCoordinates in Run. ShowFrames places the
        /// visible page of frames into these slots.
        /// </summary>
        private double[,] frameCoordinates;
        private double frameWidth;
        private double frameHeight;

        private Design design;
        private int columns;
        private int rows;
        private int slots;
        /// <summary>
        /// Start index of the page last shown by ShowFrames. Show(frame) and Hide(frame) use it to
        /// stay in place when there is no navigator.
        /// </summary>
        private int position;

        private bool opaqueNavigator;
        #endregion
        #region Public Properties
        public List<F> Frames
        {
            get { return frames; }
            protected set { frames = value; }
        }
        public int Position { get { return position; } }
        public string Logo
        {
            get { return logo; }
            set { logo = value; }
        }
        public string BackgroundIcon
        {
            get { return backgroundIcon; }
            set { backgroundIcon = value; }
        }
        public bool OpaqueNavigator
        {
            get { return opaqueNavigator; }
            set { opaqueNavigator = value; }
        }
        public Action<int> OnAction
        {
            get { return onAction; }
            set { onAction = value; }
        }
        double IPopupVisualParent.TopOffset {
            get {
                return DesignData.Offset;
            }
        }
        #endregion
        #region Protected Properties
        protected CNavigator Navigator
        {
            get { return navigator; }
            private set { navigator = value; }
        }
        protected CPanelScroll ScrollBar
        {
            get { return scrollBar; }
        }
        protected int Columns { get { return columns; } }
        protected int Rows { get { return rows; } }
        protected int Slots { get { return slots; } }
        #endregion
        #region Private Properties
        private static Tiler<CFrame>.Data DesignData
        {
            get
            {
                // For Tiler<CFrame> both sides are the same field. Any other closed type falls
                // back to the Tiler<CFrame> record while its own field is null.
                return data == null ? Tiler<CFrame>.data : data;
            }
            set { data = value; }
        }
        #endregion
        #region Constructor
        public Tiler() : this(Design.Grid_2x3) { }
        /// <summary>
        /// Chains to the design constructor first, which sizes the grid and places the tiler from
        /// the design record. Top, height (only when positive) and logo from the configuration then
        /// override that placement.
        /// </summary>
        public Tiler(Configuration configuration) : this(configuration.Design)
        {
            design = configuration.Design;
            this.Top(configuration.Top);
            if (configuration.Height > 0) { Height = configuration.Height; }
            logo = configuration.Logo;
        }
        public Tiler(Design design)
        {
            this.design = design;
            columns = this.design.Get<Columns>().AsInteger;
            rows = this.design.Get<Rows>().AsInteger;
            // The slot count is the page size; for example, 2 columns by 3 rows give 6 slots.
            slots = columns * rows;
            Initialize();
        }
        #endregion
        #region Public Functions
        public static Tiler<F> Create(System.Windows.Controls.Panel display)
        {
            return Create(Design.Grid_2x3, display);
        }
        public static Tiler<F> Create(Configuration configuration, System.Windows.Controls.Panel display)
        {
            return Create(new Tiler<F>(configuration), display);
        }
        public static Tiler<F> Create(Design design, System.Windows.Controls.Panel display)
        {
            return Create(new Tiler<F>(design), display);
        }
        private static Tiler<F> Create(Tiler<F> tiler, System.Windows.Controls.Panel display)
        {
            display.Children.Add(tiler);
            return tiler;
        }
        public static void LoadDesignData(XmlReader xml)
        {
            // Only the first call loads. Later calls are ignored, so the design record cannot be
            // replaced once it is set.
            if (Tiler<CFrame>.data == null)
            {
                Tiler<CFrame>.data = new Tiler<CFrame>.Data(xml);
            }
        }

        public void Insert(int index, F frame)
        {
            frames.Insert(index, frame);
        }
        /// <summary>
        /// Insert, Add and Remove only change the list. Frames become canvas children and are
        /// started only in Run, so frames meant for display must be added before Run.
        /// </summary>
        public void Add(F frame)
        {
            frames.Add(frame);
        }
        public bool Remove(F frame)
        {
            return frames.Remove(frame);
        }
        public virtual void Run()
        {
            try
            {
                if (DesignData != null)
                {
                    if (DesignData.BackgroundData != null)
                    {
                        // The background icon name is derived from the grid size. The background's
                        // height is clamped to the tiler's height, and a BackgroundIcon set on the
                        // tiler replaces the derived name.
                        background = new CIconVector(DesignData.BackgroundData) { IconName = DetectBackground() };
                        if (background._height > Height) { background._height = (int)Height; }
                        if (!string.IsNullOrEmpty(backgroundIcon)) { background._icon = backgroundIcon; }
                        background.run(this);
                    }
                }
                if (frames != null)
                {
                    foreach (F frame in frames)
                    {
                        this.Children.Add(frame);
                        frame.Start();
                    }
                }
                if (DesignData != null)
                {
                    double? top = this.Top();
                    // Shift of this tiler from the design top. For example, design top 100 and
                    // tiler top 160 give 60; a NaN top gives 0. The scroll bar's height and range
                    // are reduced by this amount, and the navigator is placed at its design top
                    // minus the same amount.
                    double? offset = (!top.Equals(double.NaN) ? top : DesignData.Top) - DesignData.Top;
                    if (DesignData.ScrollBarData != null)
                    {
                        scrollBar = new CPanelScroll(DesignData.ScrollBarData);
                        this.Children.Add(scrollBar);
                        if (offset != 0)
                        {
                            scrollBar.Height -= (double)offset;
                            scrollBar.ScrollRange -= (int)offset;
                        }
                        scrollBar.run();
                        SynchronizeScrollBar();
                    }
                    if (DesignData.NavigatorData != null)
                    {
                        navigator = new CNavigator(slots, columns);
                        if (offset != 0) { navigator.Top(DesignData.NavigatorData.Top - (double)offset); }
                        navigator.OpaqueBackground = opaqueNavigator;
                        this.Children.Add(navigator);
                        // Navigator paging calls back into Scroll, and its action button calls
                        // into Execute. The button is offered only when OnAction is set.
                        navigator.Run(Scroll, Execute);
                        navigator.ActionButtonAvailable = onAction != null;
                        navigator.Reset(frames.Count);
                    }
                    // When a logo is set, the brand icon is drawn inside the navigator in place of
                    // the action button, which is deactivated and has its text cleared.
                    if (DesignData.BrandData != null && navigator != null && !string.IsNullOrEmpty(logo))
                    {
                        brand = new CIconVector(DesignData.BrandData);
                        brand.run(navigator);
                        navigator.ActionButton._active = false;
                        navigator.ActionButton._text = null;
                        brand._icon = logo;
                    }
                }           

                // Cell positions depend on Width and Height, so they are computed last. ShowFrames
                // reads them, so Show and Scroll must come after Run.
                CalculateFrameCoordinates();
            }
            catch (Exception e)
            {
                // Any failure is logged and swallowed, and whatever was already built stays in
                // place.
                CLog.logError(GetType().FullName, e);
            }
        }
        /// <summary>
        /// Disables, stops and removes every visible frame, stops the hidden ones, then clears and
        /// detaches each decoration. Afterwards frames and hiddens are null.
        /// </summary>
        public virtual void Clear()
        {
            try
            {
                if (frames != null)
                {
                    for (int i = 0; i < frames.Count; i++)
                    {
                        F frame = frames[i];
                        frame.Disable();
                        frame.Stop();
                        this.Children.Remove(frame);
                        frame = null;
                    }
                    frames.Clear();
                    frames = null;
                }
                if (hiddens != null)
                {
                    for (int i = 0; i < hiddens.Count; i++) { hiddens[i].Stop(); }
                    hiddens.Clear();
                    hiddens = null;
                }
                if (background != null)
                {
                    background.clear();
                    this.Children.Remove(background);
                    background = null;
                }
                if (scrollBar != null)
                {
                    scrollBar.clear();
                    this.Children.Remove(scrollBar);
                    scrollBar = null;
                }
                if (brand != null)
                {
                    // The brand lives inside the navigator, so it is removed from there before the
                    // navigator itself is cleared and detached.
                    brand.clear();
                    navigator?.Children.Remove(brand);
                    brand = null;
                }
                if (navigator != null)
                {
                    navigator.Clear();
                    this.Children.Remove(navigator);
                    navigator = null;
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }
        public virtual void Clear(System.Windows.Controls.Panel display)
        {
            try
            {
                Clear();
            }
            finally
            {
                // Because this is in a finally block, the tiler is detached from the display even
                // if Clear throws.
                display?.Children.Remove(this);
            }
        }
        public void Show() { Show(0); }
        public void Show(int index)
        {
            // Moves the navigator to the index, shows the page that starts there, then enables the
            // tiler.
            if (navigator != null) { navigator.Synchronize(index); }
            Scroll(index);
            this.Enable();
        }
        public void Hide()
        {
            CollapseFrames();
            this.Collapse();
        }
        public void Show(F frame) { Show(frame, 0); }
        public void Show(F frame, int index) { Show(frame, index, false); }
        public void Show(F frame, int index, bool scroll)
        {
            // Does nothing when the frame is already visible. Otherwise the frame leaves the
            // hidden list and is inserted at index, or appended when index is at or past the end.
            if (!frames.Contains(frame))
            {
                hiddens.Remove(frame);
                int updatePosition = 0;
                if (index < frames.Count) {
                    updatePosition = index;
                    frames.Insert(index, frame);
                }
                else {
                    updatePosition = frames.Count;
                    frames.Add(frame);
                }
                frame.Enable();
                // With scroll, an index that is not a multiple of columns is stepped back by one;
                // for example, 2 columns and index 5 give 4. Without scroll the current page stays
                // where it is, read from the navigator or else from position.
                if (scroll) { updatePosition -= updatePosition % columns == 0 ? 0 : 1; }
                else { updatePosition = navigator != null ? navigator.Position : position; }
                SynchronizeNavigator(updatePosition);
                SynchronizeScrollBar();
                Scroll(updatePosition);
            }
        }
        public bool Hide(F frame) { return Hide(frame, frames.IndexOf(frame)); }
        public bool Hide(F frame, int index) { return Hide(frame, index, false); }
        public bool Hide(F frame, int index, bool scroll)
        {
            // A negative index is looked up in the list. If the frame is not found, the start
            // stays 0, Remove returns false and nothing else changes.
            if (index < 0) { index = frames.IndexOf(frame); }
            int updatePosition = index >= 0 ? index : 0;
            bool removed = frames.Remove(frame);
            if (removed)
            {
                // A removed frame goes to the hidden list and is disabled; the page is then
                // recomputed the same way as in Show(frame).
                hiddens.Add(frame);
                frame.Disable();
                if (scroll) { updatePosition -= updatePosition % columns == 0 ? 0 : 1; }
                else { updatePosition = navigator != null ? navigator.Position : position; }
                SynchronizeNavigator(updatePosition);
                SynchronizeScrollBar();
                Scroll(updatePosition);
            }
            return removed;
        }
        /// <summary>
        /// Shows up to slots frames from start, in slot order. When all frames fit on one page,
        /// start is ignored and showing begins at frame 0. For example, 6 slots, 10 frames and
        /// start 4 put frames 4 to 9 in slots 0 to 5, while 4 frames and start 2 put frames 0 to 3
        /// in slots 0 to 3. Frames outside the page are not touched here, which is why Scroll
        /// disables them all first.
        /// </summary>
        public virtual void ShowFrames(int start) {
            position = start;
            int frameIndex = frames.Count <= slots ? 0 : start;
            int max = Math.Min(start + slots, frames.Count);
            int i = 0;
            while (frameIndex < max) {
                F frame = frames[frameIndex];
                frame.Left(frameCoordinates[i, leftIndex]);
                frame.Top(frameCoordinates[i, topIndex]);
                frame.Width = frameWidth;
                frame.Height = frameHeight;
                frame.Enable();
                ++frameIndex;
                ++i;
            }
        }
        public virtual void SetConfigurationMode(bool enable)
        {
            // Frames that implement IConfigurable handle the switch themselves; all other frames
            // get OnConfigurationMode.
            foreach (F frame in frames) {
                IConfigurable configurable = frame as IConfigurable;
                if (configurable != null) {
                    configurable.SetConfigurationMode(enable);
                }
                else {
                    frame.OnConfigurationMode(enable);
                }
            }
        }
        #endregion
        #region Protected Functions
        /// <summary>
        /// Disables every frame, shows the page at index, then moves the scroll bar to that row.
        /// </summary>
        protected virtual void Scroll(int index)
        {
            HideFrames();
            ShowFrames(index);
            CalculateScrollBar(index);
        }
        protected void CalculateScrollBar(int index)
        {
            // The row is the index divided by columns; for example, index 4 with 2 columns gives
            // row 2.
            if (scrollBar != null) { scrollBar._pos = index / columns; }
        }
        #endregion
        #region Private Functions
        /// <summary>
        /// Splits the tiler into equal cells in row-major order. For example, 400 by 600 on a 2x3
        /// grid gives 200 by 200 cells: slot 0 at (0,0), slot 1 at (200,0), slot 2 at (0,200) and
        /// slot 5 at (200,400).
        /// </summary>
        private void CalculateFrameCoordinates()
        {
            double widthOffset = 0d;
            double heightOffset = 0d;
            double width = Width / columns;
            double height = Height / rows;
            for (int i = 0; i < slots; i++)
            {
                // A new row starts at every multiple of columns after the first row: left returns
                // to 0 and top grows by one cell height.
                bool changeRow = (i >= columns && i % columns == 0);
                widthOffset = changeRow ? 0d : widthOffset;
                heightOffset += changeRow ? height : 0d;
                frameCoordinates[i, leftIndex] = widthOffset;
                frameCoordinates[i, topIndex] = heightOffset;
                widthOffset += width;
            }
            frameWidth = width;
            frameHeight = height;
        }
        private void HideFrames()
        {
            if (frames != null && frames.Count > 0)
            {
                foreach (F frame in frames)
                {
                    frame.Disable();
                }
            }
        }
        private void CollapseFrames() {
            if (frames != null && frames.Count > 0) {
                foreach (F frame in frames) {
                    frame.Collapse();
                }
            }
        }
        private void SynchronizeNavigator(int position)
        {
            if (navigator != null) { navigator.Synchronize(frames.Count, position); }
        }
        private void SynchronizeScrollBar()
        {
            // The row count passed is frames divided by columns, rounded half away from zero; for
            // example, 5 frames on 2 columns give 3.
            if (scrollBar != null) { scrollBar.calcSize(rows, (int)Math.Round((double)frames.Count / columns, 0, MidpointRounding.AwayFromZero)); }
        }
        /// <summary>
        /// Allocates the lists and slot table for the grid size. It places and sizes the tiler from
        /// the design record when one is loaded, and leaves the tiler disabled until Show.
        /// </summary>
        private void Initialize()
        {
            frames = new List<F>(slots);
            frameCoordinates = new double[slots, 2];
            hiddens = new List<F>();
            if (DesignData != null)
            {
                this.Left(DesignData.Left);
                this.Top(DesignData.Top);
                Width = DesignData.Width;
                Height = DesignData.Height;
            }
            this.Disable();
        }
        private void Execute(int index)
        {
            // Forwards the navigator's action index to OnAction when one is set.
            if (onAction != null) { onAction(index); }
        }
        private string DetectBackground()
        {
            return string.Format(BackgroundIconNameTemplate, DesignData.BackgroundData._icon, columns, rows);
        }
        #endregion
    }
}
