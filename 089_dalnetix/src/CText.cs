/*
 * Shows a line of text on a WPF Canvas, optionally with a shadow copy at an offset behind it, and
 * shortens the text whenever the text block reports a width beyond its limit. A label is built in
 * two stages. The constructor feeds a CTextData record through the property setters, which only
 * store values while isRunning is false. run() then creates the TextBlocks and applies everything,
 * after which the same setters update the visuals directly. calcText pushes the full text into the
 * blocks, and onLayoutUpdated trims it one step per layout pass, optionally reporting the final
 * line through a callback. The static isWhite flag selects the Day set of colors and shadow
 * offsets for every label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Automation.Peers;
using System.Windows.Shapes;
using Selsatia.Common.Core.Extension;
using Selsatia.Common.L10N;

namespace dalnetix
{
    public class CText : Canvas, ILocalizable
    {
        // Delegate
        public delegate void DelegateOnLineComplete(String _text);

        // statics
        public static Boolean isWhite = false;
        /// <summary>
        /// When set before run(), each label also draws a pink outline rectangle of its width and
        /// font size into its parent, to check placement.
        /// </summary>
        public static Boolean checkMode = false;

        /// <summary>
        /// Copied into the TextBlocks by run(), so a new family from setFontFamily reaches only
        /// labels run afterwards.
        /// </summary>
        private static FontFamily baseFontFamily;

        // Fields
        private Canvas myParent = null;
        private TextBlock tbText = null;
        private TextBlock tbShadow = null;
        private Rectangle myRectangle = null;
        private DelegateOnLineComplete onLineComplete = null;
        /// <summary>
        /// Working copy of the displayed text: calcText resets it to the full trimmed text and
        /// onLayoutUpdated shortens it one step per layout pass.
        /// </summary>
        private String calcTmpText = null;
        /// <summary>
        /// Localization key the current text was translated from, or null when the text was set
        /// literally; Localize uses it to translate again.
        /// </summary>
        private String l10nKey = null;
        private String text = String.Empty;
        private Int32 myLeft = 0;
        private Int32 myTop = 0;
        private Int32 myWidth = 200;
        private Int32 mySize = 30;
        /// <summary>
        /// 1 centers, 2 right-aligns, any other value left-aligns, as mapped in calcText.
        /// </summary>
        private Int32 myAlign = 0;
        /// <summary>
        /// Offsets of the shadow block relative to the text; the Day pair is used when isWhite is
        /// set.
        /// </summary>
        private Int32 myShadowX = 0;
        private Int32 myShadowY = 0;
        private Int32 myShadowXDay = 0;
        private Int32 myShadowYDay = 0;
        private Brush brushColor = null;
        private Brush brushColorDay = null;  // copy of standard element
        private Brush brushColorShadow = null;
        private Brush brushColorShadowDay = null;  // copy of standard element
        private Color fontColor;
        private Color fontColorDay;
        /// <summary>
        /// Color currently applied to the text block; FontColor and FontColorDay hold the two
        /// mode-specific choices and copy into this through _fontColor.
        /// </summary>
        private Color myFontColor = Color.FromRgb(255, 255, 255);
        private Color shadowColor;        
        private Color shadowColorDay;        //copy of standard element

        /// <summary>
        /// Shadow colors actually applied, fed from ShadowColor or ShadowColorDay depending on
        /// isWhite.
        /// </summary>
        private Color myShadowColor = Color.FromRgb(0, 0, 0);
        private Color myShadowColorDay = Color.FromRgb(255, 255, 255);
        /// <summary>
        /// When true, overflowing text is cut from the front instead of the back, and no dots are
        /// added.
        /// </summary>
        private Boolean isInputText = false;
        private Boolean myEnabled = true;
        /// <summary>
        /// False until run(); while false, setters only store values because the TextBlocks do not
        /// exist yet.
        /// </summary>
        private Boolean isRunning = false;
        /// <summary>
        /// Whether trimmed text gets a trailing " ...". setMultilineText turns it off, and
        /// assigning a changed _text on a running label turns it back on.
        /// </summary>
        private Boolean withDots = true;
        /// <summary>
        /// Kept for calcColor, which re-reads its Font number on each call so a font entry can
        /// override the stored colors. It is set only when loadData finished without an exception.
        /// </summary>
        private CTextData myTextData = null;

        #region Properties
        /// <summary>
        /// Recalculates at once even before run(); calcText checks both blocks for null, and its
        /// calcColor call then only stores colors.
        /// </summary>
        public Boolean _isInputText
        {
            set
            {
                isInputText = value;
                calcText();
            }
        }
        /// <summary>
        /// When true, calcColor skips the font entry named in the data and uses this label's own
        /// stored colors and offsets.
        /// </summary>
        public Boolean IgnoreFont { get; set; }

        public String _text
        {
            get 
            { 
                return text; 
            }
            set
            {
                // A localization key is translated through CTranslate and remembered, so Localize
                // can translate it again after a language change. Any other string clears the key
                // and is shown as given.
                if (value.IsL10NKey())
                {
                    if (l10nKey == null || l10nKey != value)
                    {
                        l10nKey = value;
                    }
                    value = CTranslate.translate(l10nKey);
                }
                else
                {
                    l10nKey = null;
                }

                // Only a real change recalculates a running label. A new text also drops any
                // pending line callback and re-enables the trailing dots, ending a
                // setMultilineText request.
                if (text != value)
                {
                    text = value;
                    if (isRunning)
                    {
                        onLineComplete = null;
                        withDots = true;
                        calcText();
                    }                    
                }
            }
        }
        /// <summary>
        /// Position inside the parent canvas, applied immediately when running and otherwise by
        /// run().
        /// </summary>
        public Int32 _left
        {
            get { return myLeft; }
            set
            {
                myLeft = value;
                if (isRunning)
                {
                    this.SetValue(Canvas.LeftProperty, ((Double)myLeft));
                }
            }
        }
        public Int32 _top
        {
            get { return myTop; }
            set
            {
                myTop = value;
                if (isRunning)
                {
                    this.SetValue(Canvas.TopProperty, ((Double)myTop));
                }
            }
        }
        /// <summary>
        /// Sets the TextBlock width and is also the limit onLayoutUpdated compares ActualWidth
        /// against.
        /// </summary>
        public Int32 _width
        {
            get { return myWidth; }
            set
            {
                myWidth = value;
                if (isRunning)
                {
                    calcText();
                }
            }
        }
        /// <summary>
        /// Font size; calcDesign reapplies it to both blocks and recalculates the text.
        /// </summary>
        public Int32 _size
        {
            get { return mySize; }
            set 
            {
                mySize = value;
                if (isRunning)
                {
                    calcDesign();
                }
            }
        }
        public Int32 _align
        {
            get { return myAlign; }
            set 
            {
                myAlign = value;
                if (isRunning)
                {
                    calcText();
                }
            }
        }

        /// <summary>
        /// Copies size, colors and shadow offsets from the numbered CFonts entry, but only the set
        /// for the current mode. With isWhite the Day fields are filled and the normal ones keep
        /// their values, and the reverse otherwise. When getFont returns null, nothing changes.
        /// </summary>
        public Int32 _font
        {
            set
            {
                CFontItem item = CFonts.getFont(value);
                if (item != null)
                {
                    mySize = item.mySize;
                    if (isWhite)
                    { 
                        FontColorDay = item.myColorDay;
                        ShadowColorDay = item.myShadowColorDay;
                        myShadowXDay = item.myShadowXDay;
                        myShadowYDay = item.myShadowYDay;
                  
                    }
                    else
                    {
                        FontColor = item.myColor;
                        ShadowColor = item.myShadowColor;
                        myShadowX = item.myShadowX;
                        myShadowY = item.myShadowY;
                    }
                    if (isRunning)
                    {
                        calcDesign();
                    }
                }
            }
        }
        /// <summary>
        /// A fresh brush is built on each change while running; before run() the color is only
        /// stored until calcColor applies it.
        /// </summary>
        public Color _fontColor
        {
            get { return myFontColor; }
            set
            {
                myFontColor = value;
                if (isRunning)
                {
                    tbText.Foreground = new SolidColorBrush(myFontColor);
                }
            }
        }
        /// <summary>
        /// Still stored when no shadow block exists, but has no visible effect then.
        /// </summary>
        public Color _shadowColor
        {
            set
            {
                myShadowColor = value;
                if (isRunning && tbShadow != null)
                {
                    tbShadow.Foreground = new SolidColorBrush(myShadowColor);
                }
            }
        }

        /// <summary>
        /// Color for normal mode. It becomes the displayed color only when isWhite is false, so
        /// setting it in Day mode just stores it for a later switch.
        /// </summary>
        public Color FontColor {
            get {
                return fontColor;
            }
            set
            {
                fontColor = value;
                brushColor = new SolidColorBrush(value);
                                
                if (!isWhite)
                {
                    _fontColor = value;
                } 
            }
        }  

        /// <summary>
        /// Counterpart of FontColor, made current only while isWhite is set.
        /// </summary>
        public Color FontColorDay
        {
            get
            {
                return fontColorDay;
            }
            set
            {
                fontColorDay = value;
                brushColorDay = new SolidColorBrush(value);

                if (isWhite)
                {
                    _fontColor = value;
                }                
            }
        }

        /// <summary>
        /// Same pattern as FontColor for the shadow; ShadowColorDay below mirrors it for Day mode.
        /// </summary>
        public Color ShadowColor
        {
            get
            {
                return shadowColor;
            }
            set
            {
                shadowColor = value;
                brushColorShadow = new SolidColorBrush(value);

                if (!isWhite)
                {
                    _shadowColor = value;
                }      
            }
        }

        public Color ShadowColorDay
        {
            get
            {
                return shadowColorDay;
            }
            set
            {
                shadowColorDay = value;
                brushColorShadowDay = new SolidColorBrush(value);

                if (isWhite)
                {
                    _shadowColor = value;
                }      
            }
        }

        /// <summary>
        /// Writes myShadowX, the normal-mode field, whatever the mode, and moves the shadow block
        /// if one exists.
        /// </summary>
        public Int32 _shadowX
        {
            set
            {
                myShadowX = value;
                if (isRunning && tbShadow != null)
                {
                    tbShadow.SetValue(Canvas.LeftProperty, ((Double)myShadowX));
                }
                
            }
        }
        public Int32 _shadowY
        {
            set
            {
                myShadowY = value;
                if (isRunning && tbShadow != null)
                {
                    tbShadow.SetValue(Canvas.TopProperty, ((Double)myShadowY));
                }

            }
        }
        /// <summary>
        /// Showing recalculates the text so trimming is redone against the current width. Hiding
        /// uses Collapsed, so the label takes no layout space.
        /// </summary>
        public Boolean _visible
        {
            get 
            { 
                return this.Visibility == Visibility.Visible; 
            }
            set
            {
                if (value)
                {
                    this.Visibility = Visibility.Visible;
                    calcText();
                }
                else
                {
                    this.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Disabled labels are only dimmed, to 0.3 opacity in Day mode and 0.5 otherwise; input is
        /// not blocked here.
        /// </summary>
        public Boolean _enabled
        {
            get { return myEnabled; }
            set
            {
                myEnabled = value;
                if (myEnabled) 
                {
                    this.Opacity = 1;                
                }
                else
                {
                    this.Opacity = isWhite ? 0.3 : 0.5;
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the data; nothing is drawn until run() is called, as create() does.
        /// </summary>
        public CText(CTextData textData)
        {
            loadData(textData);
            IgnoreFont = false;
        }

        /// <summary>
        /// Exposes the label to UI automation as a generic framework element peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FrameworkElementAutomationPeer(this);
        }

		
        #endregion

        #region public methods
        /// <summary>
        /// If constructing the family throws, the error is logged and the previous family stays in
        /// use.
        /// </summary>
        public static void setFontFamily(String fontFamily)
        {
            try
            {
                baseFontFamily = new FontFamily(fontFamily);
            }
            catch (Exception e)
            {
                CLog.logError(typeof(CText).FullName, e);
            }
        }

        public static FontFamily getFontFamily()
        {
            return baseFontFamily;
        }

        /// <summary>
        /// Returns null for null data; otherwise the label is built and immediately run in parent.
        /// </summary>
        public static CText create(CTextData data, Canvas parent)
        {
            if (data != null)
            {
                CText item = new CText(data);
                item.run(parent);
                return item;
            }
            return null;
        }

        /// <summary>
        /// Shows text without trailing dots and calls onLineComplete once with the text as
        /// displayed after trimming. If the text equals what tbText already shows, no layout change
        /// follows, so the callback fires right away instead of from onLayoutUpdated. The
        /// comparison is with the displayed text, and tbText must exist, so run() has to come
        /// first.
        /// </summary>
        public void setMultilineText(String text, DelegateOnLineComplete onLineComplete)
        {
            try
            {
                this.onLineComplete = onLineComplete;
                withDots = false;
                if (text == null)
                {
                    text = "";
                }
                if (tbText.Text != text)
                {
                    // The field is set directly, bypassing _text, so no translation happens and
                    // l10nKey keeps its previous value.
                    this.text = text;
                    calcText();
                }
                else
                {
                    if (this.onLineComplete != null)
                    {
                        this.onLineComplete(tbText.Text);
                        this.onLineComplete = null;
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// Adds the label to parent before building it; myParent is also what clear() and drawFrame
        /// use.
        /// </summary>
        public void run(Canvas parent)
        {
            myParent = parent;
            parent.Children.Add(this);
            run();
        }

        /// <summary>
        /// creates the necessary structures
        /// for the run-method you have to set the canvas in the textLabel
        /// </summary>
        public void run()
        {
            try
            {
                // Set first so the setters called from calcColor below update the new blocks
                // instead of only storing values.
                isRunning = true;
                tbText = new TextBlock();
                // Every layout pass of the text block runs onLayoutUpdated, which drives the
                // trimming and the line callback.
                tbText.LayoutUpdated += new EventHandler(onLayoutUpdated);
                tbText.FontFamily = baseFontFamily;
                // A size of zero or less leaves the TextBlock's default font size.
                if (mySize > 0)
                {
                    tbText.FontSize = mySize;
                }

                // The shadow block exists only when this holds at run time: a nonzero X offset for
                // the current mode or a nonzero Y offset of either mode. Without it, every shadow
                // setter does nothing, and setting offsets later does not create one.
                if ((!isWhite && myShadowX != 0) || myShadowY != 0 || (isWhite && myShadowXDay != 0) || myShadowYDay != 0)  
                {
                    tbShadow = new TextBlock();
                    tbShadow.FontFamily = baseFontFamily;
                    if (mySize > 0)
                    {
                        tbShadow.FontSize = mySize;
                    }

                    if (isWhite)
                    {
                        tbShadow.Foreground = new SolidColorBrush(ShadowColorDay);
                        tbShadow.SetValue(Canvas.TopProperty, (double)myShadowYDay);
                        tbShadow.SetValue(Canvas.LeftProperty, (double)myShadowXDay);
                    }
                    else
                    {
                        tbShadow.Foreground = new SolidColorBrush(ShadowColor);
                        tbShadow.SetValue(Canvas.TopProperty, (double)myShadowY);
                        tbShadow.SetValue(Canvas.LeftProperty, (double)myShadowX);
                    }

                    // Added before tbText so the text is drawn over its shadow, since later Canvas
                    // children render on top.
                    this.Children.Add(tbShadow);
                }
                // The label itself is placed in the parent, while tbText sits at 0,0 inside it and
                // the shadow at its offset.
                this.SetValue(Canvas.TopProperty, ((Double)myTop));
                this.SetValue(Canvas.LeftProperty, ((Double)myLeft));
                tbText.SetValue(Canvas.TopProperty, ((Double)0));
                tbText.SetValue(Canvas.LeftProperty, ((Double)0));

                calcColor();
                
                this.Children.Add(tbText);
                if (checkMode)
                {
                    drawFrame(true);
                }
                // Filling the text last lets the first layout pass see all blocks in place.
                calcText();
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// deletes all GuiObjects that are used by this text-Label
        /// </summary>
        public void clear()
        {
            // Each step checks for null, so calling clear twice does no more than once.
            try
            {
                if (tbShadow != null)
                {
                    this.Children.Remove(tbShadow);
                    tbShadow = null;
                }
                if (tbText != null)
                {
                    // A new delegate for the same instance method compares equal, so this removes
                    // the handler attached in run().
                    tbText.LayoutUpdated -= new EventHandler(onLayoutUpdated);
                    this.Children.Remove(tbText);
                    tbText = null;
                }
                if (myParent != null)
                {
                    // The outline lives in the parent canvas, so it is removed while the parent
                    // link is still known.
                    drawFrame(false);
                    myParent.Children.Remove(this);
                    myParent = null;
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Loads only the text from language file
        /// </summary>
        public void Localize()
        {
            // Re-assigning the stored key makes the _text setter look it up again; labels whose
            // text was set literally are left alone.
            if (!string.IsNullOrEmpty(l10nKey))
            {
                _text = l10nKey;
            }
        }

        /// <summary>
        /// calculates the colors to display
        /// </summary>
        private void calcColor()
        {
            // A font entry named in the data wins over the label's own colors unless IgnoreFont is
            // set; its number is parsed again on each call.
            if (myTextData != null && myTextData.Font != null && !IgnoreFont && CFonts.getFont(int.Parse(myTextData.Font)) != null)
            {
                CFontItem item = CFonts.getFont(int.Parse(myTextData.Font));
                if (isWhite)
                { 
                    _fontColor = item.myColorDay;
                    _shadowColor = item.myShadowColorDay;
                     _shadowX = item.myShadowXDay;
                    _shadowY = item.myShadowYDay;
                }
                else
                {
                    _fontColor = item.myColor;
                    _shadowColor = item.myShadowColor;
                    _shadowX = item.myShadowX;
                    _shadowY = item.myShadowY;
                }
              
            }
            else
            {
                if (isWhite)
                {
                    _fontColor = FontColorDay;
                    _shadowColor = ShadowColorDay;
                    // setShadowPosition moves the shadow without writing myShadowX or myShadowY,
                    // so the normal-mode offsets survive Day mode.
                    setShadowPosition(myShadowXDay, myShadowYDay);

                }
                else
                {
                    _fontColor = FontColor;
                    _shadowColor = ShadowColor;
                    _shadowX = myShadowX;
                    _shadowY = myShadowY;

                }
                
            }
        }

        private void setShadowPosition(Int32 x, Int32 y)
        {
            if (isRunning && tbShadow != null)
            {
                tbShadow.SetValue(Canvas.LeftProperty, ((Double)x));
                tbShadow.SetValue(Canvas.TopProperty, ((Double)y));
            }
        }

        /// <summary>
        /// calculates the own font information
        /// </summary>
        private void calcDesign()
        {

            try
            {
                // Recalculates the text afterwards, so trimming starts again from the full text at
                // the new size.
                tbText.FontSize = mySize;
                if (tbShadow != null)
                {
                    tbShadow.FontSize = mySize;
                }
                calcText();
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// calculates the public text information
        /// </summary>
        private void calcText()
        {
            String tmpText = null;
            try
            {
                if (text != null)
                {
                    // Surrounding whitespace is dropped; a null text leaves both blocks with null
                    // text.
                    tmpText = text.Trim();
                }
                if (tbShadow != null)
                {
                    tbShadow.Text = tmpText;
                    // Both blocks get the same text, width and alignment so the shadow lines up
                    // with the text at every alignment.
                    tbShadow.Width = myWidth;
                    tbShadow.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    if (myAlign == 1)
                    {
                        tbShadow.TextAlignment = TextAlignment.Center;
                    }
                    else if (myAlign == 2)
                    {
                        tbShadow.TextAlignment = TextAlignment.Right;
                    }
                    else
                    {
                        tbShadow.TextAlignment = TextAlignment.Left;
                    }
                }
                if (tbText != null)
                {
                    tbText.Text = tmpText;
                    tbText.Width = myWidth;
                    tbText.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    if (myAlign == 1)
                    {
                        tbText.TextAlignment = TextAlignment.Center;
                    }
                    else if (myAlign == 2)
                    {
                        tbText.TextAlignment = TextAlignment.Right;
                    }
                    else
                    {
                        tbText.TextAlignment = TextAlignment.Left;
                    }
                }
                calcColor();
                // Stores the full trimmed text as the starting point for onLayoutUpdated, which
                // runs after the Text change causes a layout pass.
                calcTmpText = tmpText;
            }
            catch (Exception e)
            {
                // Builds a diagnostic message with the stored text, the trimmed text and the last
                // working copy, marking nulls explicitly.
                String calcTmpTextStr = "";

                if (tmpText == null)
                {
                    tmpText = "<null>";
                }

                if (calcTmpText == null) 
                {
                    calcTmpTextStr = " calcTmpText = <null>";
                }                    
                else
                {   
                    calcTmpTextStr = " calcTmpText = " + calcTmpText;
                }

                if (tbText == null)
                    calcTmpTextStr = calcTmpTextStr + " tbText = <null>";


                CLog.logError(GetType().FullName, "calcText: " + text + " tmpText: " + tmpText + calcTmpTextStr, e);
            }
        }

        /// <summary>
        /// loads the necessary information from the deserialized property
        /// </summary>
        /// <param name="data"></param>
        private void loadData(CTextData data)
        {
            try
            {
                // Setters run here while isRunning is false, so they only store values for run()
                // to apply.
                if (data.myLeft != null)
                {
                    _left = Int32.Parse(data.myLeft);
                }
                if (data.myTop != null)
                {
                    _top = Int32.Parse(data.myTop);
                }
                if (data.myWidth != null)
                {
                    _width = Int32.Parse(data.myWidth);
                }
                if (data.Align != null)
                {
                    _align = Int32.Parse(data.Align);
                }
                // Font is read before the explicit fields below, so Color, ColorDay, mySize,
                // shadow colors and offsets given in the data override what the font entry
                // supplied. For example, if Font gives size 24 and mySize is 30, the label uses
                // 30.
                if (data.Font != null)
                {
                    _font = Int32.Parse(data.Font);
                }
                if (data.Color != null)
                {
                    FontColor = CTools.String2Color(data.Color);  //Set defaults
                }

                if (data.ColorDay != null)
                {
                    FontColorDay = CTools.String2Color(data.ColorDay);  //Set defaults
                }

                if (data.mySize != null)
                {
                    _size = Int32.Parse(data.mySize);
                }
                if (data.myShadowColor != null)
                {
                    ShadowColor = CTools.String2Color(data.myShadowColor);
                }
                if (data.myShadowColorDay != null)
                {
                    ShadowColorDay = CTools.String2Color(data.myShadowColorDay);
                }

                // Offsets are written to the fields directly, since there is no shadow block to
                // move yet.
                if (data.myShadowX != null)
                {
                    myShadowX = Int32.Parse(data.myShadowX);
                }
                if (data.myShadowY != null)
                {
                    myShadowY = Int32.Parse(data.myShadowY);
                }

                if (data.myShadowXDay != null)
                {
                    myShadowXDay = Int32.Parse(data.myShadowXDay);
                }
                if (data.myShadowYDay != null)
                {
                    myShadowYDay = Int32.Parse(data.myShadowYDay);
                }

                if (isWhite)
                {
                    setShadowPosition(myShadowXDay, myShadowYDay);

                }
                else
                {
                    _shadowX = myShadowX;
                    _shadowY = myShadowY;

                }


                // Text is set last; a localization key here is translated at once.
                if (data.myText != null)
                {
                    _text = data.myText;
                }

                // Reached only if every parse succeeded. After a failure, the values parsed so far
                // remain and calcColor never uses a font entry for this label.
                myTextData = data;
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        /// <summary>
        /// Themes are switching - reload text colors
        /// </summary>
        public void Reload()
        {
            try
            {
                // Reapplies colors and offsets only; the font size and whether a shadow block
                // exists stay as run() set them.
                calcColor();
            }
            catch (Exception ex)
            {
                CLog.logError("Exception on change Theme", ex);
            }
        }
        #endregion

        #region events
        void onLayoutUpdated(object obj, EventArgs args)
        {
            // Stays true unless this pass shortened the text. In that case the Text change causes
            // another layout pass, and the check repeats.
            Boolean isComplete = true;
            try
            {               
                // Nothing is shortened while the text block's ActualWidth is within myWidth.
                if (tbText.ActualWidth > myWidth)
                {
                    if(isInputText)
                    {
                        if (calcTmpText != null && calcTmpText.Length > 0)
                        {
                            // Input text drops its first three characters each pass so the end of
                            // what was typed stays visible.
                            calcTmpText = calcTmpText.Substring(3, calcTmpText.Length - 3);
                            isComplete = false;
                            tbText.Text = calcTmpText;
                            if (tbShadow != null)
                            {
                                tbShadow.Text = calcTmpText;
                            }
                        }
                    }
                    else if (calcTmpText != null && calcTmpText.Length > 0)
                    {
                        // Ordinary text is cut at the last space, then, once no space remains, by
                        // three characters at a time; three or fewer characters become empty. For
                        // example, while still too wide, "Hello big world" becomes "Hello big",
                        // then "Hello", then "He", then "".
                        Int32 lastSpace = calcTmpText.LastIndexOf(' ');
                        if (lastSpace >= 0)
                        {
                            calcTmpText = calcTmpText.Substring(0, lastSpace);
                            isComplete = false;
                        }
                        else
                        {
                            if (calcTmpText.Length > 3)
                            {
                                calcTmpText = calcTmpText.Substring(0, calcTmpText.Length - 3);
                                isComplete = false;
                            }
                            else
                            {
                                calcTmpText = "";
                            }
                        }
                        // The dots go only into the displayed text; calcTmpText stays without
                        // them, so the next cut works on the bare text.
                        if (withDots)
                        {
                            tbText.Text = calcTmpText + " ...";
                            if (tbShadow != null)
                            {
                                tbShadow.Text = calcTmpText + " ...";
                            }
                        }
                        else
                        {
                            tbText.Text = calcTmpText;
                            if (tbShadow != null)
                            {
                                tbShadow.Text = calcTmpText;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
            // Fires once a pass leaves the text unchanged, passing the text as displayed including
            // any dots, and is cleared so it runs only once.
            if (isComplete)
            {
                if (onLineComplete != null)
                {
                    onLineComplete(tbText.Text);
                    onLineComplete = null;
                }
            }
        }
		#endregion

        ///draws a frame around the textLabel if canvas-width and canvas-height are set
        private void drawFrame(Boolean enable)
        {
            // The outline goes into the parent canvas at the label's position, with the label's
            // width and its font size as height; disabling removes it and forgets the rectangle.
            if (enable)
            {
                if (myRectangle == null)
                {
                    myRectangle = new Rectangle();
                }
                myRectangle.Width = myWidth;
                myRectangle.Height = mySize;
                myRectangle.SetValue(Canvas.LeftProperty, ((Double)_left));
                myRectangle.SetValue(Canvas.TopProperty, ((Double)_top));
                myRectangle.StrokeThickness = 1;
                myRectangle.Stroke = System.Windows.Media.Brushes.LightPink;
                myParent.Children.Add(myRectangle);
            }
            else
            {
                if (myRectangle != null)
                {
                    myParent.Children.Remove(myRectangle);
                    myRectangle = null;
                }
            }
        }
    }
}
