/*
 * Shows picture archives for a list of cameras inside a quad display canvas. Project XML supplies
 * the cameras and their archive IDs. Design XML supplies up to six command buttons, the date and
 * time formats, and a hint text. show builds a hidden clipping canvas holding one Image, plus the
 * buttons, the hint and, for several cameras, a left/right switcher; then showCam asks
 * CQuadEnvironment for the current camera's archive list with onCamArchivComplete as the callback.
 * That callback stores the list in reversed order, and refreshCamPic decodes the JPEG at
 * aktArchPic and hands it to displayCam, which scales it and reveals the canvas. aktCamImage and
 * aktArchPic are the shared cursors every handler reads and moves, and clear undoes what show
 * built.
 */
using System; // Exception
using System.Globalization; // CultureInfo
using System.IO; // MemoryStream
using System.Collections.Generic; // List
using System.Windows; // Visibility
using System.Windows.Controls; // Image
using System.Windows.Media; // ScaleTransform
using System.Windows.Media.Imaging; // JpegBitmapDecoder
using System.Windows.Threading; // DispatcherPriority
using System.Windows.Input; // MouseEventArgs
using System.Threading; // Thread
using System.Xml; // XmlReader
using System.Text.RegularExpressions; // Regex
using Selsatia.Common.L10N;

using dalnetix; // CButtonData

namespace hs_client_quad_camarchiv
{
	public class CQuadCamArch : ILocalizableQuadContent, IQuadContent
    {
        /// <summary>
        /// Exact layout of archive timestamps that SetTimestamp parses; a stamp that does not match
        /// falls back to the current time.
        /// </summary>
        private const string TimestampFormat = "yyyyMMddHHmmss";

		private string myTitel;
		private CText myHint;
		private CTextData myHintData;
        private int myId;
        /// <summary>
        /// Single Image on myCamCanvas; clear sets it to null, and displayCam then ignores late
        /// frames.
        /// </summary>
        internal Image camImage;
        public static int countThread = 0;
        /// <summary>
        /// Only onHaltPlugin aborts this thread; clear merely bumps threadSession and drops the
        /// reference.
        /// </summary>
        private Thread camThread;
        /// <summary>
        /// One entry per "camarchiv" element, in project-file order; aktCamImage indexes it.
        /// </summary>
        private List<CQuadCameraArchiv> camList;
        private CQuadSubControl camControl;
        /// <summary>
        /// Index of the shown camera in camList, kept within 0..Count-1 by show, onLeftClick and
        /// onRightClick.
        /// </summary>
        private int aktCamImage = 0;
        /// <summary>
        /// Index into the current camera's myPicList and myDateList; onCmdClick sets it to -1 to
        /// mean "last", which refreshCamPic resolves before any use.
        /// </summary>
        private int aktArchPic = 0;
        public delegate void dlgDisplayCam(BitmapFrame _bmFrame);
        public delegate void dlgShowCam();
        public int threadSession = 0;
        private Canvas myDisplay;
        private Canvas myCamCanvas;

        /// <summary>
        /// Format strings for SetTimestamp, replaced by the "date" and "time" attributes of a
        /// "datetime" design element; the defaults are the standard short date and short time
        /// patterns.
        /// </summary>
        private string myDateString = "d";
        private string myTimeString = "t";
        /// <summary>
        /// Slots 0..5 come from design positions 1..6. Going by onCmdClick and refreshCamPic, slot
        /// 0 is first, 1 previous, 2 the timestamp label, 3 next and 4 last.
        /// </summary>
        private CButtonData[] cmdBtnDataList = new CButtonData[6];
        private CButton[] cmdBtnList = new CButton[6];
        /// <summary>
        /// Frame size of the last layout done by calcImage; show resets both to 0 so the first
        /// frame always triggers a layout.
        /// </summary>
        private double baseWidth;
        private double baseHeight;

        /// <summary>
        /// Title with a trailing "title" removed, set in init and prepended to camera caption keys
        /// in onProjectData.
        /// </summary>
        private string l10nPrefix;


        public CQuadCamArch()
        {
            camList = new List<CQuadCameraArchiv>();
        }

        #region ILocalizableQuadContent Members
		public int _id
		{
			get { return myId; }
			set { myId = value; }
		}
		public string _title
		{
			get { return myTitel; }
			set { myTitel = value; }
		}
        #endregion


        #region IQuadContent Members
        public void onBroadcast(string _msg, string _value)
        {
        }

		public void onAbortAction()
		{
		}

        public void onHaltPlugin()
        {
            // Aborts the thread only if one is referenced; nothing else in the class is torn down
            // here.
            if (camThread != null)
            {
                camThread.Abort();
                camThread = null;
            }
        }

		public void onSetConfigState(bool _state)
		{
		}
		public void onDesignData(byte[] _data)
		{
            // Reads the design settings by walking the root element's direct and nested elements
            // until the root's own end tag; an empty root element leaves all defaults in place.
            XmlReader inFile = XmlReader.Create(new MemoryStream(_data));

			inFile.MoveToContent();
            if (!inFile.IsEmptyElement)
            {
                string actElem = inFile.Name;
                while (inFile.Read())
                {
                    if (inFile.NodeType == XmlNodeType.EndElement && inFile.Name == actElem)
                        break;

                    if (inFile.NodeType == XmlNodeType.Element)
                    {
                        switch (inFile.Name)
                        {
                            case "cmd_btn":
                                // A "pos" of 1..6 fills slot pos-1, and other numbers are ignored.
                                // A non-numeric value makes int.Parse throw, and this method does
                                // not catch it.
                                string posAttr = inFile.GetAttribute("pos");
                                if (posAttr != null)
                                {
                                    int btnPos = int.Parse(posAttr);
                                    if (btnPos >= 1 && btnPos <= 6)
                                        cmdBtnDataList[btnPos - 1] = new CButtonData(inFile);
                                }
                                break;
                            case "datetime":
                                // A missing attribute yields null here, which replaces the default
                                // format.
                                myDateString = inFile.GetAttribute("date");
                                myTimeString = inFile.GetAttribute("time");
                                break;
                            case "txt":
                                myHintData = new CTextData(inFile);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            
		}

		public void onProjectData(byte[] _data)
		{
            // Appends one CQuadCameraArchiv per "camarchiv" element; calling this again adds to
            // the existing list rather than replacing it.
            XmlReader inFile = XmlReader.Create(new MemoryStream(_data));

			inFile.MoveToContent();
            if (!inFile.IsEmptyElement)
            {
                string actElem = inFile.Name;
                while (inFile.Read())
                {
                    if (inFile.NodeType == XmlNodeType.EndElement && inFile.Name == actElem)
                        break;

                    if (inFile.NodeType == XmlNodeType.Element)
                    {
                        switch (inFile.Name)
                        {
                            case "camarchiv":
                                CQuadCameraArchiv actCam = new CQuadCameraArchiv();
                                // Passes l10nPrefix, which is only set by init, so init has to run
                                // first for localized captions to get their prefix.
                                actCam.onProjectData(inFile, l10nPrefix);
                                camList.Add(actCam);
                                break;
                        }
                    }
                }
            }
		}

		public void onUserDefData(byte[] _data)
		{
		}
        #endregion

        #region IQuadAction Members
        public void init(int _id, string _titel)
        {
			myId = _id;
			myTitel = _titel;
            // Strips a trailing "title" from the title, e.g. "quad.cam.title" becomes "quad.cam.",
            // and leaves a title without that ending unchanged.
            l10nPrefix = Regex.Replace(_title, @"(^.*)title$", "$1");
        }

        public void run(Canvas _display)
        {
            try
            {
                // Only stores the canvas; show is what later adds children and the mouse handler
                // to it.
                myDisplay = _display;
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
            }
        }

        /// <summary>
        /// zeigt die Kameras
        /// </summary>
        /// <param name="_pos">die zu zeigende Kamera</param>
        public void show(int _pos)
        {
            try
            {
                // Every show starts at the first archive picture; an out-of-range _pos falls back
                // to camera 0, e.g. _pos 5 with three cameras shows camera 0.
                aktArchPic = 0;
                if (camList.Count > 0)
                {
                    aktCamImage = 0;
                    if (_pos >= 0 && _pos < camList.Count)
                        aktCamImage = _pos;

                    myCamCanvas = new Canvas();
                    myCamCanvas.SetValue(Canvas.TopProperty, 0.0);
                    myCamCanvas.SetValue(Canvas.LeftProperty, 0.0);
                    // Stays hidden until displayCam has placed the first frame, so no stale or
                    // unscaled image is seen.
                    myCamCanvas.Visibility = Visibility.Hidden;
                    myDisplay.MouseLeftButtonDown += new MouseButtonEventHandler(onMouseLeftButtonDown);
                    myDisplay.Children.Add(myCamCanvas);
                    myCamCanvas.ClipToBounds = true;

                    // Creates buttons for slots 0..4 only; each CButton gets its slot index, which
                    // onCmdClick receives as _key.
                    for (int i = 0; i < 5; i++)
                    {
                        if (cmdBtnDataList[i] != null)
                        {
                            cmdBtnList[i] = CButton.create(cmdBtnDataList[i], myDisplay, onCmdClick, i);
                            cmdBtnList[i]._visible = true;
                        }
                    }

                    if (myHintData != null)
                    {
                        myHint = CText.create(myHintData, myDisplay);
                        myHint._visible = true;
                    }

                    baseWidth = 0;
                    baseHeight = 0;
                    camImage = new Image();
                    myCamCanvas.Children.Add(camImage);
                    // showCam makes the buttons visible, clears their texts and starts loading the
                    // archive list; camImage has to exist first because displayCam skips frames
                    // when it is null.
                    showCam();

                    // The switcher is only added when there is more than one camera, so
                    // onLeftClick and onRightClick never fire with a single camera.
                    if (camList.Count > 1)
                    {
                        camControl = new CQuadSubControl();
                        myDisplay.Children.Add(camControl);
                        camControl.run(onLeftClick, onRightClick);

                        camControl._leftActive = aktCamImage > 0;
                        camControl._rightActive = aktCamImage < camList.Count - 1;
                        camControl._text = camList[aktCamImage].myTitel;
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
                // A failure part-way through is undone by clear, which tolerates fields that are
                // still null.
                clear();
            }
        }

        public void OnCultureChanged(CultureEventArgs args)
        {
            // Re-renders the timestamp so the culture-dependent date and time formats take effect
            // at once.
            SetTimestamp();
        }

        /// <summary>
        /// Behandling der Kommandobuttonaktionen
        /// </summary>
        /// <param name="_key">der Key des Kommandobuttons</param>
        private void onCmdClick(int _key)
        {
            try
            {
                // Key 0 and key 4 reload the archive list before jumping to the first or last
                // picture; keys 1 and 3 only step within the list already loaded. Key 2 has no
                // action.
                if (_key == 0)
                {
                    aktArchPic = 0;
                    refreshCamArch();
                }
                if (_key == 1 && aktArchPic > 0)
                {
                    aktArchPic--;
                    refreshCamPic();
                }
                // Bounds check against the loaded list: with three pictures, index 2 is the last
                // and "next" does nothing.
                if (_key == 3 && aktArchPic < camList[aktCamImage].myPicList.Length - 1)
                {
                    aktArchPic++;
                    refreshCamPic();
                }
                if (_key == 4)
                {
                    aktArchPic = -1;
                    refreshCamArch();
                }
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
            }
        }

        /// <summary>
        /// verarbeitet die linke Maustaste
        /// </summary>
        /// <param name="sender">ist ignoriert</param>
        /// <param name="e">ist ignoriert</param>
        private void onMouseLeftButtonDown(Object sender, MouseEventArgs e)
		{
            // Toggles each existing button on its own. The hint then takes the new state of the
            // last button toggled, so with no buttons the hint is hidden.
            bool isVisible = false;
            for (int i = 0; i < 5; i++)
            {
                if (cmdBtnList[i] != null)
                {
                    isVisible = !cmdBtnList[i]._visible;
                    cmdBtnList[i]._visible = !cmdBtnList[i]._visible;
                }
            }
            if (myHint != null)
                myHint._visible = isVisible;
		}

        /// <summary>
        /// Berechnung der benötigten Skalierung für das Kamerabild
        /// </summary>
        public void calcImage(double _width, double _height)
        {
            // Skips the layout when the frame has the same size as the last one, so only a size
            // change rescales the canvas.
            if (baseWidth != _width || baseHeight != _height)
            {
                double width = myDisplay.Width;
                double height = myDisplay.Height;
                double scalex = 1;
                double scaley = 1;

                if (CQuadEnvironment._item.scaleWidth > 0 && CQuadEnvironment._item.scaleHeight > 0)
                {
                    // The canvas scale starts as the reciprocal of the environment scale, while
                    // the available width and height are multiplied by it.
                    scalex = 1 / CQuadEnvironment._item.scaleWidth; scaley = 1 / CQuadEnvironment._item.scaleHeight;
                    width *= CQuadEnvironment._item.scaleWidth; height *= CQuadEnvironment._item.scaleHeight;
                }

                // Mode 1 fills the display and crops. With a 400x300 display and an 800x400 frame,
                // resize is 0.5 by 0.75, so 0.75 is used; the canvas becomes 533.3x400 and the
                // image sits at left -133.3, cut off by ClipToBounds.
                if (CQuadEnvironment._item.scaleCamera == 1)
                {
                    double resizex = width / _width;
                    double resizey = height / _height;
                    scalex *= Math.Max(resizex, resizey);
                    scaley *= Math.Max(resizex, resizey);
                }
                else if (CQuadEnvironment._item.scaleCamera == 2)
                {
                    double resizex = width / _width;
                    double resizey = height / _height;
                    scalex *= Math.Min(resizex, resizey);
                    scaley *= Math.Min(resizex, resizey);
                }

                if (scalex > 0 && scaley > 0)
                {
                    myCamCanvas.Width = myDisplay.Width / scalex;
                    myCamCanvas.Height = myDisplay.Height / scaley;
                    myCamCanvas.RenderTransform = new ScaleTransform(scalex, scaley);
                }
                else
                {
                    myCamCanvas.Width = myDisplay.Width;
                    myCamCanvas.Height = myDisplay.Height;
                }
                // Centres the frame in the unscaled canvas; negative offsets crop it evenly on
                // both sides.
                camImage.SetValue(Canvas.TopProperty, (myCamCanvas.Height - _height)/2);
                camImage.SetValue(Canvas.LeftProperty, (myCamCanvas.Width - _width) / 2);
                baseWidth = _width;
                baseHeight = _height;
            }
        }

        /// <summary>
        /// eine Kamera nach links
        /// </summary>
        public void onLeftClick()
        {
            try
            {
                if (aktCamImage > 0)
                {
                    aktCamImage--;
                    setAktCam();
                }
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
            }
        }

        /// <summary>
        /// eine Kamera nach rechts
        /// </summary>
        public void onRightClick()
        {
            try
            {
                if (aktCamImage < camList.Count - 1)
                {
                    aktCamImage++;
                    setAktCam();
                }
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
            }
        }

        /// <summary>
        /// zeigt die aktuell gewählte Kamera
        /// </summary>
        private void setAktCam()
        {
            // Updates the switcher's arrows and caption for the new camera, restarts at its first
            // picture and reloads its archive.
            camControl._leftActive = aktCamImage > 0;
            camControl._rightActive = aktCamImage < camList.Count - 1;
            camControl._text = camList[aktCamImage].myTitel;
            aktArchPic = 0;
            showCam();
        }

        /// <summary>
        /// räumt auf
        /// </summary>
        public void clear()
        {
            try
            {
                // Walks all six slots, unlike the five-slot loops in show and showCam.
                for (int i = 0; i < 6; i++)
                {
                    if (cmdBtnList[i] != null)
                    {
                        cmdBtnList[i].clear();
                        cmdBtnList[i] = null;
                    }
                }

                if (camControl != null)
                {
                    // Each removal swallows its own errors, and its finally clears the field, so
                    // one failure does not stop the rest of the teardown and a later show starts
                    // from nulls.
                    try
                    {
                        myDisplay.Children.Remove(camControl);
                        camControl.clear();
                    }
                    catch
                    { }
                    finally
                    {
                        camControl = null;
                    }
                }                
			    
                if (camThread != null)
                {
                    try
                    {
                        // Increments threadSession and drops the reference, without aborting the
                        // thread.
                        threadSession++;
                        camThread = null;
                    }
                    catch (Exception ex)
                    {
                        CLog.logError(ex.ToString());
                    }
                    finally
                    {
                        camThread = null;
                    }
                }
                if (myHint != null)
                {
                    try
                    {
                        myCamCanvas.Children.Remove(myHint);
                        myHint.clear();
                    }
                    catch
                    { }
                    finally
                    {
                        myHint = null;
                    }
                }
                if (camImage != null)
                {
                    try
                    {
                        myCamCanvas.Children.Remove(camImage);
                    }
                    catch
                    { }
                    finally
                    {
                        camImage = null;
                    }
                }
                if (myCamCanvas != null)
                {
                    try
                    {
                        myDisplay.Children.Remove(myCamCanvas);
                    }
                    catch
                    { }
                    finally
                    {
                        myCamCanvas = null;
                    }
                }
                // Removing with a new delegate instance works because delegates to the same method
                // and target compare equal.
                myDisplay.MouseLeftButtonDown -= new MouseButtonEventHandler(onMouseLeftButtonDown);
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
            }
        }

        /// <summary>
        /// stellt die Kameraarchive dar
        /// </summary>
        public void refreshCamArch()
        {
            // Hides the canvas until the picture from the new list arrives through displayCam.
            if (myCamCanvas != null)
                myCamCanvas.Visibility = Visibility.Hidden;
            
            // Requests the archive of the current camera and passes onCamArchivComplete as the
            // callback that receives its date and id arrays.
            CQuadEnvironment._item.getCamArchiv(camList[aktCamImage].myArchID, onCamArchivComplete);
        }

        /// <summary>
        /// Rückmeldung nach dem holen einer Kameraarchivliste
        /// </summary>
        /// <param name="_key">nicht beutzt</param>
        /// <param name="_date">String Array der Bilderzeit</param>
        /// <param name="_id">String Array mit den Bilderid</param>
        public void onCamArchivComplete(int _key, string[] _date, string[] _id)
        {
            try
            {
                // A null date array leaves the previous lists untouched and loads no picture.
                if (_date != null)
                {
                    // Both arrays are stored reversed: received ids ["10","11","12"] become
                    // myPicList [12,11,10], so index 0 is the last received entry. An id that
                    // fails to parse stays 0.
                    camList[aktCamImage].myPicList = new int[_id.Length];
                    for (int i = 0; i < _id.Length; i++)
                        int.TryParse(_id[_id.Length - 1 - i], out camList[aktCamImage].myPicList[i]);
                    camList[aktCamImage].myDateList = new string[_date.Length];
                    for (int i = 0; i < _date.Length; i++)
                        camList[aktCamImage].myDateList[i] = _date[_date.Length - 1 - i];
                    refreshCamPic();
                }
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
            }
        }

        /// <summary>
        /// laden des aktuell gewünschten Bildes
        /// </summary>
        public void refreshCamPic()
        {
            try
            {
                // Resolves the "last picture" marker from onCmdClick; with five dates, -1 becomes
                // 4.
                if (aktArchPic < 0)
                    aktArchPic = camList[aktCamImage].myDateList.Length - 1;

                SetTimestamp();

                // The counter and the enabling of the navigation buttons only run when a timestamp
                // button is configured in slot 2.
                if (cmdBtnDataList[2] != null)
                {
                    if (myHint != null)
                    {
                        // One-based counter, e.g. index 2 of 7 shows "3 / 7".
                        myHint._text = (aktArchPic + 1).ToString() + @" / " + camList[aktCamImage].myPicList.Length.ToString();
                    }

                    // First and previous are disabled on picture 0, next and last on the final
                    // index.
                    if (cmdBtnList[0] != null)
                        cmdBtnList[0]._active = (aktArchPic != 0);
                    if (cmdBtnList[1] != null)
                        cmdBtnList[1]._active = (aktArchPic != 0);
                    if (cmdBtnList[3] != null)
                        cmdBtnList[3]._active = (aktArchPic != camList[aktCamImage].myDateList.Length - 1);
                    if (cmdBtnList[4] != null)
                        cmdBtnList[4]._active = (aktArchPic != camList[aktCamImage].myDateList.Length - 1);
                }

                // Decodes the picture from the URL built for this archive and picture id,
                // bypassing the image cache. An empty list makes myPicList[0] throw, and the error
                // is logged.
                JpegBitmapDecoder jpgLoader = new JpegBitmapDecoder(CQuadEnvironment._item.buildCamArchivPicUrl(
                    camList[aktCamImage].myArchID, camList[aktCamImage].myPicList[aktArchPic]),
                    BitmapCreateOptions.IgnoreImageCache, BitmapCacheOption.None);

                // Runs displayCam synchronously on the thread that owns camImage, passing the
                // first decoded frame.
                camImage.Dispatcher.Invoke(
                    DispatcherPriority.Normal, new dlgDisplayCam(displayCam), jpgLoader.Frames[0]);
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
            }
        }

        private void SetTimestamp()
        {
            // Requires a timestamp button, a valid camera index and a loaded date list; otherwise
            // the label keeps its text.
            if (cmdBtnList[2] != null && aktCamImage < camList.Count && camList[aktCamImage].myDateList != null)
            {
                string timestamp = camList[aktCamImage].myDateList[aktArchPic];
                DateTime datetime = DateTime.Now;

                DateTime parsed;
                // A null provider uses the current culture; "20240102030405" parses, while
                // anything not matching the 14-digit layout leaves DateTime.Now in place.
                if (DateTime.TryParseExact(timestamp, TimestampFormat, null, DateTimeStyles.None, out parsed))
                    datetime = parsed;
                cmdBtnList[2]._text = datetime.ToString(myDateString) + " " + datetime.ToString(myTimeString);
            }
        }

        /// <summary>
        /// zeigt das Bild an und skaliert es ggf.
        /// </summary>
        /// <param name="_bmFrame">das Bild</param>
        private void displayCam(BitmapFrame _bmFrame)
        {
            try
            {
                // Frames that arrive after clear, or null frames, are dropped without touching
                // layout.
                if (camImage != null && _bmFrame != null)
                {
                    // Layout comes before the new source, so the frame is positioned for its own
                    // size when it appears.
                    calcImage(_bmFrame.Width, _bmFrame.Height);
                    camImage.Source = _bmFrame;
                    if (myCamCanvas != null && myCamCanvas.Visibility == Visibility.Hidden)
                        myCamCanvas.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
            }
        }
        
        /// <summary>
        /// startet die Anzeige der aktuellen Kamera
        /// </summary>
        public void showCam()
        {
            try
            {
                // Assumes show created a button for each configured slot 0..4.
                for (int i = 0; i < 5; i++)
                {
                    if (cmdBtnDataList[i] != null)
                        cmdBtnList[i]._visible = true;
                }
                // Blanks the counter and the timestamp while the new archive list loads;
                // refreshCamPic fills them in again.
                if (myHint != null)
                    myHint._text = "";
                if (cmdBtnDataList[2] != null)
                    cmdBtnList[2]._text = "";
                refreshCamArch();
            }
            catch (Exception ex)
            {
                CLog.logError(ex.ToString());
            }
        }

        /// <summary>
        /// wird aufgerufen, wenn von IQuadStart neue Daten verfügbar sind
        /// </summary>
        /// <param name="_type">die Art welche Daten</param>
        /// <param name="_key">der Objektschlüssel des Objectes für welches sich Daten geändert haben</param>
        public void onDataChanged(int _type, int _key)
        {
        }
        #endregion
    }

    /// <summary>
    /// beinhaltet Daten einer Kamera.
    /// </summary>
    class CQuadCameraArchiv
    {
        /// <summary>
        /// Caption shown in the camera switcher; under L10N it holds a text key instead of the
        /// literal title.
        /// </summary>
        public string myTitel;
        /// <summary>
        /// Parsed from the "id" attribute, and 0 when that attribute is missing or not numeric.
        /// </summary>
        internal int ID { get; private set; }
        /// <summary>
        /// Archive number used for both the list request and the picture URLs; 0 when "archid" does
        /// not parse.
        /// </summary>
        public int myArchID;
        /// <summary>
        /// Timestamps and picture ids of the loaded archive, in the reversed order written by
        /// onCamArchivComplete; both are null until the first list arrives.
        /// </summary>
        public string[] myDateList = null;
        public int[] myPicList = null;

        /// <summary>
        /// laden der erzeugungsdaten von XML
        /// </summary>
        /// <param name="xml">der XHR der Projektdatei</param>
        /// <param name="l10nPrefix">Prefix für die L10N-Texte</param>
        public void onProjectData(XmlReader xml, string l10nPrefix)
        {
            int tmpId;
            if (int.TryParse(xml.GetAttribute("id"), out tmpId))
            {
                ID = tmpId;
            }
            myTitel = xml.GetAttribute("title");
            // With L10N enabled and a non-empty title, the title is replaced by a key, e.g. prefix
            // "quad.cam." and id 3 give "quad.cam.3.caption". An empty title stays as read.
            if (CQuadEnvironment._item.UseL10N && !string.IsNullOrEmpty(myTitel))
            {
                myTitel = l10nPrefix + ID + ".caption";
            }
            int.TryParse(xml.GetAttribute("archid"), out myArchID);
        }
    }
}
