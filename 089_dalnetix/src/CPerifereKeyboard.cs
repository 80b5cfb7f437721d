/*
 * Provides an on-screen keyboard overlay that turns key presses into characters and editing
 * commands for the focused alpha field, whether they come from its own click areas or from a
 * physical keyboard. Layout XML is parsed into CTastaturLayout objects, and each holds up to four
 * CTastaturLayoutPage maps from key id to text. The caps lock, shift and special-character flags
 * choose the page, and the second-language flag chooses the layout. loadDesign must run before
 * run, because run builds the base canvas and click areas from the geometry and click data that
 * loadDesign stored. show resets the modifier flags and adds the overlay to the display canvas;
 * hide removes it and restores the foreground.
 */
namespace dalnetix
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using UI.Extension;
    using Selsatia.Common.L10N;

    class CTastaturLayoutPage
    {
        /// <summary>
        /// Maps each key id to the text that key types on this page; an id with no entry yields an
        /// empty string from getText.
        /// </summary>
        private Dictionary<int, string> keyDict;

        internal CTastaturLayoutPage()
        {
            keyDict = new Dictionary<int, string>();
        }

        /// <summary>
        /// Expects the reader on the page element and reads until that element's end tag, recording
        /// one entry per key element; a later key with the same id replaces an earlier one. A
        /// missing or non-numeric id throws from int.Parse, which is logged, and the keys read so
        /// far stay in place.
        /// </summary>
        internal void load(System.Xml.XmlReader xml)
        {
            try
            {
                if (!xml.IsEmptyElement)
                {
                    // Captured before the reader moves on, since the loop compares each end tag
                    // against it to know where this page ends.
                    String endName = xml.Name;
                    while (xml.Read())
                    {
                        if (xml.NodeType == System.Xml.XmlNodeType.EndElement && xml.Name == endName) break;
                        else if (xml.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            String elementName = xml.Name;
                            switch (elementName)
                            {
                                case "key":
                                    int id = int.Parse(xml.GetAttribute("id"));
                                    String text = xml.GetAttribute("text");
                                    keyDict[id] = text;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        internal String getText(int id)
        {
            // Returns String.Empty rather than null for unknown ids, so callers can assign the
            // result as key text directly; setLayoutPage relies on this to blank the keys the
            // current page does not define.
            if (keyDict.ContainsKey(id) == true)
            {
                return keyDict[id];
            }
            return String.Empty;
        }
    }

    class CTastaturLayout
    {
        /// <summary>
        /// Slots for pages 1 to 4 of the XML, stored at index id - 1; a slot stays null if its page
        /// was never loaded.
        /// </summary>
        CTastaturLayoutPage[] pages = new CTastaturLayoutPage[4];

        internal CTastaturLayout() { }

        internal void load(System.Xml.XmlReader xml)
        {
            try
            {
                if (!xml.IsEmptyElement)
                {
                    while (xml.Read())
                    {
                        if (xml.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            String elementName = xml.Name;
                            switch (elementName)
                            {
                                case "page":
                                    int id = int.Parse(xml.GetAttribute("id"));
                                    // Page ids outside 1..4 are skipped, and a repeated id
                                    // replaces the earlier page. Example: page id 3 is stored at
                                    // index 2 and read back with getPage(2).
                                    if (id >= 1 && id <= 4)
                                    {
                                        CTastaturLayoutPage page = new CTastaturLayoutPage();
                                        page.load(xml);
                                        pages[id - 1] = page;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        /// <summary>
        /// Takes a zero-based index, unlike the one-based ids in the XML; an index outside 0..3
        /// returns null, as does a slot that was never loaded.
        /// </summary>
        internal CTastaturLayoutPage getPage(int page)
        {
            if (page >= 0 && page <= 3)
            {
                return pages[page];
            }
            return null;
        }
    }

    public class CTastatur : Canvas, IPopupBase, ILocalizable
    {
        /// <summary>
        /// Ids 901 to 909 are command keys that onKeyUp handles itself; any other id is looked up
        /// in the current page as a typed character.
        /// </summary>
        public const int keyCapsLock = 901;
        public const int keyToogleLanguage = 902;
        public const int keyToogleSpecial = 903;
        public const int keyShift = 904;
        public const int keyTabLeft = 905;
        public const int keyTabRight = 906;
        public const int keyBackSpace = 907;
        public const int keyClearAll = 908;
        public const int keyReturn = 909;

        /// <summary>Key codes of the ok, cancel and bottom-left buttons of a popup.</summary>
        public enum BtnID
        {
            Select = 1,
            Esc = 2,
            LeftBottomMenu = 3
        }

        /// <summary>
        /// Single shared instance, created on first access to _item; because the constructor is
        /// private, every caller shares one keyboard and its modifier state.
        /// </summary>
        private static CTastatur myItem = null;

        public static CTastatur _item
        {
            get
            {
                if (myItem == null)
                {
                    myItem = new CTastatur();
                }
                return myItem;
            }
        }

        /// <summary>
        /// Layouts loaded by LoadKeyboard, keyed by language code; Localize copies the one matching
        /// the current language into myLayout[0].
        /// </summary>
        private IDictionary<string, CTastaturLayout> keyboards;

        private CTastaturLayout aktLayout;

        /// <summary>
        /// Index 0 holds the primary layout and index 1 the second-language layout; setLayoutPage
        /// picks between them with isSecondLanguage.
        /// </summary>
        private CTastaturLayout[] myLayout = new CTastaturLayout[2];
        private string myBgIcon = string.Empty;
        /// <summary>
        /// Click area definitions read by loadDesign; run turns each one into a live
        /// CPopupClickArea in clickList and clickDict.
        /// </summary>
        private List<CPopupClickAreaData> clickListData;
        private List<CPopupClickArea> clickList;
        /// <summary>
        /// Click areas by key id, which setLayoutPage uses to relabel every key; a later area with
        /// the same key replaces the earlier one here, but both remain in clickList.
        /// </summary>
        private Dictionary<int, CPopupClickArea> clickDict;

        private Canvas displayCanvas = null;
        private Canvas baseCanvas = null;
        private CIconVector bgIcon = null;

        private CTastaturLayoutPage aktPage = null;

        /// <summary>
        /// The caps lock and shift areas are kept so their _secState can mirror the toggle flags
        /// after every change.
        /// </summary>
        private CPopupClickArea capsArea = null;
        private CPopupClickArea shiftArea = null;

        private IAlphaField myFocus;
        /// <summary>
        /// Set by show(inputMask) and hidden together with the keyboard in hide; a plain show()
        /// clears it.
        /// </summary>
        private CAlphaPopupBase myInputMask = null;

        /// <summary>
        /// Geometry of the base canvas as read by loadDesign, with the vertical offset already
        /// added to myTop.
        /// </summary>
        private int myTop;
        private int myLeft;
        private int myWidth;
        private int myHeight;
        private int myVerticalOffset;

        /// <summary>
        /// Modifier flags that together decide which layout and page setLayoutPage uses.
        /// </summary>
        private bool isCapsLock = false;
        private bool isSpecialCharacter = false;
        private bool isSecondLanguage = false;
        private bool isShift = false;

        private CTastatur()
        {
            clickListData = new List<CPopupClickAreaData>();
            clickList = new List<CPopupClickArea>();
            clickDict = new Dictionary<int, CPopupClickArea>();
            keyboards = new Dictionary<string, CTastaturLayout>();

            // default is invisible
            Visibility = System.Windows.Visibility.Collapsed;
        }

        public IAlphaField _focus
        {
            get
            {
                return myFocus;
            }

            // Clears the focus flag on the previously focused field before marking the new one, so
            // the old field is not left marked; assigning null only unfocuses the current field.
            set
            {
                if (myFocus != null)
                {
                    myFocus._focus = false;
                }
                myFocus = value;
                if (myFocus != null)
                {
                    myFocus._focus = true;
                }
            }
        }

        public void Localize()
        {
            CTastaturLayout layout = null;
            // Only a language that has a loaded keyboard replaces the primary layout; otherwise
            // the previous layout stays. Keys are relabelled right away only while the keyboard is
            // visible, since show calls setLayoutPage anyway.
            if (keyboards.TryGetValue(CTranslate.LanguageCode, out layout) == true)
            {
                myLayout[0] = layout;
                if (IsVisible == true)
                {
                    setLayoutPage();
                }
            }
        }

        public void LoadKeyboard(string language, System.Xml.XmlReader xml)
        {
            var layout = new CTastaturLayout();
            layout.load(xml);
            // Dictionary.Add throws for a language that is already loaded, and nothing here
            // catches it.
            keyboards.Add(language, layout);
        }

        // public interface

        public void addKeyboardLayout(int type, System.Xml.XmlReader xml)
        {
            // type = tochscreen 0, peripherie 1
            myLayout[type] = new CTastaturLayout();
            // Replaces whatever layout was in this slot; a type other than 0 or 1 throws an index
            // exception that is not caught here.
            myLayout[type].load(xml);
        }

        public void run(Canvas displayCanvas, int baseWidth, int baseHeight)
        {
            try
            {
                this.displayCanvas = displayCanvas;
                Width = baseWidth;
                Height = baseHeight;
                SetValue(Canvas.TopProperty, 0.0);
                SetValue(Canvas.LeftProperty, 0.0);
                // A fully transparent brush still makes the canvas hit-testable, so the full-size
                // overlay receives mouse input outside the keyboard area as well.
                Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));

                // The keyboard itself sits in baseCanvas at the position and size from loadDesign;
                // if loadDesign has not been called, these are all zero.
                baseCanvas = new Canvas();
                baseCanvas.Width = myWidth;
                baseCanvas.Height = myHeight;
                baseCanvas.SetValue(Canvas.TopProperty, ((double)myTop));
                baseCanvas.SetValue(Canvas.LeftProperty, ((double)myLeft));
                baseCanvas.Background = Background;
                bgIcon = CIconVector.create(myBgIcon, myWidth, myHeight, baseCanvas);
                Children.Add(baseCanvas);
                MouseLeftButtonDown += this_MouseLeftButtonDown;
                MouseLeftButtonUp += this_MouseLeftButtonUp;
                MouseLeave += this_MouseLeave;
                // Making baseCanvas focusable lets show give it keyboard focus, which routes
                // physical key and text input to the handlers below.
                baseCanvas.Focusable = true;
                baseCanvas.KeyUp += OnKeyUp;
                baseCanvas.KeyDown += OnKeyDown;
                baseCanvas.TextInput += OnTextInput;

                // Each stored definition becomes a live area on baseCanvas.
                foreach (var cad in clickListData)
                {
                    CPopupClickArea area = new CPopupClickArea(this, cad);
                    clickList.Add(area);
                    clickDict[area._key] = area;

                    area.run(baseCanvas);

                    switch (area._key)
                    {
                        case keyCapsLock:
                            capsArea = area;
                            break;
                        case keyShift:
                            shiftArea = area;
                            break;
                    }
                }

                CAlphaPopupError._item.run(this.displayCanvas, baseWidth, baseHeight);
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        public void show()
        {
            try
            {
                // Cleared here so that a plain show drops any mask left from an earlier
                // show(inputMask).
                myInputMask = null;
                CQuadEnvironment._item.forgroundChanged(false);

                // Without a display canvas from run, nothing is shown, although the foreground
                // change above has already been signalled.
                if (displayCanvas != null)
                {
                    // The Contains check keeps a repeated show from adding the overlay twice,
                    // which WPF rejects for an element that already has a parent.
                    if (!displayCanvas.Children.Contains(this))
                    {
                        displayCanvas.Children.Add(this);
                    }

                    // Every show starts unmodified: with all flags false, setLayoutPage selects
                    // page 0 of the primary layout.
                    isCapsLock = false;
                    isSpecialCharacter = false;
                    isSecondLanguage = false;
                    isShift = false;
                    if (capsArea != null)
                    {
                        capsArea._secState = isCapsLock;
                    }
                    if (shiftArea != null)
                    {
                        shiftArea._secState = isShift;
                    }

                    setLayoutPage();
                    Visibility = System.Windows.Visibility.Visible;
                    // Focus goes to baseCanvas so that physical keys reach OnKeyDown, OnKeyUp and
                    // OnTextInput.
                    Keyboard.Focus(baseCanvas);
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        public void show(CAlphaPopupBase inputMask)
        {
            // show() clears myInputMask, so the mask must be stored after it.
            show();
            myInputMask = inputMask;
        }

        public void hide()
        {
            try
            {
                // The input mask is hidden first, then the overlay is removed and the foreground
                // restored, the reverse of show.
                if (myInputMask != null)
                {
                    myInputMask.hide();
                }
                Visibility = System.Windows.Visibility.Hidden;
                if (displayCanvas != null && displayCanvas.Children.Contains(this) == true)
                {
                    displayCanvas.Children.Remove(this);
                }
                CQuadEnvironment._item.forgroundChanged(true);
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        public void loadDesign(System.Xml.XmlReader xml, int offset)
        {
            // Stores the offset before delegating; the one-argument overload then adds it to top,
            // and a later call without an offset reuses this value.
            myVerticalOffset = offset;
            loadDesign(xml);
        }

        public void loadDesign(System.Xml.XmlReader xml)
        {
            try
            {
                // Geometry and icon come from attributes of the design element; an empty element
                // leaves all of them and the click list untouched.
                if (!xml.IsEmptyElement)
                {
                    // Example: top="20" with an offset of 40 puts the keyboard at y 60. A missing
                    // attribute makes int.Parse throw, which is logged and stops the rest of the
                    // design from loading.
                    myTop = int.Parse(xml.GetAttribute("top")) + myVerticalOffset;
                    myLeft = int.Parse(xml.GetAttribute("left"));
                    myWidth = int.Parse(xml.GetAttribute("width"));
                    myHeight = int.Parse(xml.GetAttribute("height"));

                    myBgIcon = xml.GetAttribute("ico");

                    String endName = xml.Name;
                    while (xml.Read())
                    {
                        if (xml.NodeType == System.Xml.XmlNodeType.EndElement && xml.Name == endName) break;
                        else if (xml.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            String elementName = xml.Name;
                            switch (elementName)
                            {
                                case "click":
                                    CPopupClickAreaData btnListData = new CPopupClickAreaData(xml);
                                    // Definitions accumulate across calls and take effect only
                                    // when run creates the areas.
                                    clickListData.Add(btnListData);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        public void onKeyDown(int id, bool isPrimary)
        {
            //ignore keydowns for now...
        }

        public void onKeyUp(int id, bool isPrimary)
        {
            // Toggle keys flip a flag and relabel the keys; editing and tab keys pass their id
            // unchanged to the focused field; every other id types the current page's text for
            // that key.
            switch (id)
            {
                case keyCapsLock:
                    {
                        // The toggle state and the area's highlight are updated together so the
                        // caps key shows whether caps lock is on.
                        isCapsLock = !isCapsLock;
                        setLayoutPage();
                        if (capsArea != null)
                        {
                            capsArea._secState = isCapsLock;
                        }
                    }
                    break;
                case keyToogleLanguage:
                    {
                        isSecondLanguage = !isSecondLanguage;
                        setLayoutPage();
                    }
                    break;
                case keyToogleSpecial:
                    {
                        isSpecialCharacter = !isSpecialCharacter;
                        setLayoutPage();
                    }
                    break;
                case keyShift:
                    {
                        isShift = !isShift;
                        setLayoutPage();
                        if (shiftArea != null)
                        {
                            shiftArea._secState = isShift;
                        }
                    }
                    break;
                case keyTabLeft:
                case keyTabRight:
                    {
                        if (myFocus != null)
                        {
                            myFocus.onKeyboardCmd(id);
                        }
                    }
                    break;
                case keyBackSpace:
                    {
                        if (myFocus != null)
                        {
                            myFocus.onKeyboardCmd(id);
                        }
                    }
                    break;
                case keyClearAll:
                    {
                        if (myFocus != null)
                        {
                            myFocus.onKeyboardCmd(id);
                        }
                    }
                    break;
                case keyReturn:
                    {
                        if (myFocus != null)
                        {
                            myFocus.onKeyboardCmd(id);
                        }
                    }
                    break;
                default:
                    {
                        if (myFocus != null && aktPage != null)
                        {
                            // An id that is not on the current page yields an empty string, types
                            // nothing and leaves shift untouched.
                            String text = aktPage.getText(id);
                            if (string.IsNullOrEmpty(text) == false)
                            {
                                myFocus.onKeyboardChar(text);
                                // Shift from the on-screen key is one-shot: once a character is
                                // typed, shift drops back and the keys are relabelled. Example:
                                // pressing shift and then a key types that key's page-1 text and
                                // returns to page 0.
                                if (isShift == true)
                                {
                                    isShift = false;
                                    setLayoutPage();
                                    if (shiftArea != null)
                                    {
                                        shiftArea._secState = isShift;
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs args)
        {
            // Only shift is handled on key down, and it is set rather than toggled, so a held
            // physical shift shows the shifted page until OnKeyUp clears it.
            if (myFocus != null)
            {
                Key key = args.Key;
                switch (key)
                {
                    case Key.LeftShift:
                    case Key.RightShift:
                        isShift = true;
                        setLayoutPage();
                        if (shiftArea != null)
                        {
                            shiftArea._secState = isShift;
                        }
                        break;
                }
            }
        }

         /// <summary>
         /// Key Event Limitaions:
         /// on windows the right alt key will change virtual language.
         /// this also this is not fired for the first key.
         /// solution: like on android: on keyup of any other key we will
         /// add the extra states as input...
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="args"></param>
        private void OnKeyUp(object sender, KeyEventArgs args)
        {
            // Physical keys map onto the same flags and commands as the on-screen ones. Caps
            // toggles caps lock, Alt toggles the second language and Ctrl toggles special
            // characters. Back, Delete and Return send backspace, clear-all and return, and Tab
            // moves focus, backwards while shift is set.
            if (myFocus != null)
            {
                Key key = args.Key;
                switch (key)
                {
                    case Key.Capital:
                        {
                            isCapsLock = !isCapsLock;
                            setLayoutPage();
                            if (capsArea != null)
                            {
                                capsArea._secState = isCapsLock;
                            }
                        }
                        break;
                    case Key.LeftShift:
                    case Key.RightShift:
                        {
                            // Releasing shift always clears it, whether shift came from the
                            // physical key or from the on-screen shift key.
                            isShift = false;
                            setLayoutPage();
                            if (shiftArea != null)
                            {
                                shiftArea._secState = isShift;
                            }
                        }
                        break;
                    case Key.LeftAlt:
                    case Key.RightAlt:
                        {
                            isSecondLanguage = !isSecondLanguage;
                            setLayoutPage();
                        }
                        break;
                    case Key.RightCtrl:
                    case Key.LeftCtrl:
                        {
                            isSpecialCharacter = !isSpecialCharacter;
                            setLayoutPage();
                        }
                        break;
                    case Key.Back:
                        {
                            myFocus.onKeyboardCmd(keyBackSpace);
                        }
                        break;
                    case Key.Delete:
                        {
                            myFocus.onKeyboardCmd(keyClearAll);
                        }
                        break;
                    case Key.Return:
                        {
                            myFocus.onKeyboardCmd(keyReturn);
                        }
                        break;
                    case Key.Tab:
                        {
                            if (isShift == true)
                            {
                                myFocus.onKeyboardCmd(keyTabLeft);
                            }
                            else
                            {
                                myFocus.onKeyboardCmd(keyTabRight);
                            }
                        }
                        break;
                }
            }
        }

        private void OnTextInput(object sender, TextCompositionEventArgs args)
        {
            if (myFocus != null)
            {
                // Printable text is forwarded as typed; backspace, escape and carriage return also
                // arrive here and are dropped, because OnKeyUp already sends backspace and return
                // as commands.
                switch (args.Text)
                {
                    case "\x8": //backspace
                    case "\x1B": // escape
                    case "\r": // \r return
                        break;
                    default:
                        myFocus.onKeyboardChar(args.Text);
                        break;
                }
            }
        }

        private void setLayoutPage()
        {
            try
            {
                // The chosen slot may be null if that layout was never loaded; in that case the
                // page and the key labels are left as they were.
                if (isSecondLanguage == true)
                {
                    aktLayout = myLayout[1];
                }
                else
                {
                    aktLayout = myLayout[0];
                }

                if (aktLayout != null)
                {
                    // In C#, == binds tighter than ^, and together the four branches choose the
                    // page index as 2 when isSpecialCharacter is set, plus 1 when exactly one of
                    // shift and caps lock is on. Example: caps lock on, shift off and special off
                    // gives page 1, while caps lock and shift both on gives page 0.
                    if (isCapsLock ^ isShift == false && isSpecialCharacter == false)
                    {
                        aktPage = aktLayout.getPage(0);
                    }
                    else if (isShift ^ isCapsLock && isSpecialCharacter == false)
                    {
                        aktPage = aktLayout.getPage(1);
                    }
                    else if (isShift ^ isCapsLock == false && isSpecialCharacter)
                    {
                        aktPage = aktLayout.getPage(2);
                    }
                    else if (isShift ^ isCapsLock && isSpecialCharacter)
                    {
                        aktPage = aktLayout.getPage(3);
                    }
                    if (aktPage != null)
                    {
                        // Every click area is relabelled, including the command keys, which show
                        // the page's text for their id or nothing if the page has none.
                        foreach (var id in clickDict.Keys)
                        {
                            String text = aktPage.getText(id);
                            clickDict[id]._text = text;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }

        // standard events

        private void this_MouseLeftButtonDown(object sender, MouseEventArgs args)
        {
        }

        private void this_MouseLeftButtonUp(object sender, MouseEventArgs args)
        {
        }

        private void this_MouseLeave(object sender, EventArgs args)
        {
        }
    }
}
