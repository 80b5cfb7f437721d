/*
 * Gives content panels one shared object through which they reach services supplied by the hosting
 * client. The host assigns callbacks through write-only properties, and the public wrapper methods
 * forward to them; a wrapper does nothing when its callback is unset, and buildCamArchivPicUrl
 * then returns null. The class also holds shared display state such as the canvases, window, scale
 * values, screen mode and layout. It keeps three subscriber lists (foreground change, popup
 * clearing, room selection) and notifies each subscriber in turn, logging and swallowing any
 * exception one of them throws. sendBroadcast and uploadUserDef also need mainCanvas to be set
 * before they are called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel; //ObservableCollection
using System.ComponentModel;           //INotifyPropertyChanged
using System.Windows; //RoutedEventArgs
using System.Windows.Controls; //ItemsControl
using System.Windows.Data; // CollectionViewSource;
using System.Windows.Input; //MouseButton
using System.Windows.Media; //ScaleTransform
using System.Xml.Linq;

namespace dalnetix
{
    public class CQuadEnvironment
    {
        /* ------------------------------------------------------- */
        /*   singelton                                             */
        /* ------------------------------------------------------- */
        static CQuadEnvironment myItem = null;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read;
        /// the class still has an implicit public constructor, so other instances can exist beside
        /// it.
        /// </summary>
        public static CQuadEnvironment _item
        {
            get
            {
                if (myItem == null)
                {
                    myItem = new CQuadEnvironment();
                }
                return myItem;
            }
        }
        /// <summary>
        /// Defaults to 40 and is stored as given, with no range check.
        /// </summary>
        private int quadTopSpace = 40; // default
        public int QuadTopSpace
        {
            get
            {
                return quadTopSpace;
            }
            set
            {
                quadTopSpace = value;
            }
        }
        /* ------------------------------------------------------- */
        /*   Callback-Delegates -   von quad client gesetzt        */
        /* ------------------------------------------------------- */
        public delegate void DelegateSendBroadcast(string _key, string _value);
        public delegate void DelegateNotification();
        public delegate void DelegateUploadUserDef(int _id, Byte[] _data);
        public delegate void DelegateRegisterTag(int _tagId, DelegateOnTagChanged _onTagChanged);
        public delegate void DelegateReleaseTag(int _tagId, DelegateOnTagChanged _onTagChanged);
        public delegate void DelegateWriteTagNum(int _tagId, double _numValue);
        public delegate void DelegateToggleTagNum(int _tagId, double _numValue);
        public delegate void DelegateWriteTagText(int _tagId, string _textValue);
        /// <summary>
        /// By this signature the host reports results per key through DelegateArchivItemComplete,
        /// with parallel count/sum/min/max arrays, and signals the end through
        /// DelegateArchivComplete.
        /// </summary>
        public delegate void DelegateGetArchiv(DateTime _start, int _blockSize, int _blockCount, int[] _keys, int[] _prec, DelegateArchivItemComplete _onItemComplete, DelegateArchivComplete _onComplete);
        public delegate void DelegateGetMsgArchiv(int _key, int _count, DelegateMsgArchivComplete _onMsgArchivComplete);
        public delegate void DelegateGetCamArchiv(int _key, DelegateCamArchivComplete _onCamArchivComplete);
        public delegate Uri DelegateBuildCamArchivPicUrl(int _archivKey, int _picKey);
        public delegate void DelegateArchivComplete();
        /// <summary>
        /// The four arrays are parallel, so index i of each belongs to the same entry for _key.
        /// </summary>
        public delegate void DelegateArchivItemComplete(int _key, int[] _count, double[] _sum, double[] _min, double[] _max);
        public delegate void DelegateMsgArchivComplete(int _key, string[] _date, string[] _text);
        public delegate void DelegateCamArchivComplete(int _key, string[] _date, string[] _id);
        public delegate void DelegateCallSequenceCmd(int _seqId, int _cmd);
        public delegate void DelegateCallSceneCmd(int _scId, int _cmd);
        public delegate void DelegateOnTopAndClearPopups(IQuadContent _instance, int _pos);
        public delegate void DelegateOnTopEnqueue(IQuadContent _instance, int _priority, int _lease, int _pos);
        public delegate void DelegateShowRoomPanelByName(IQuadContent _instance, string _name);
        public delegate void DelegateShowRoomPanelByID(IQuadContent _instance, int _id);
        // DelegateOnTagChanged wird vom QuadApp erzeugt
        public delegate void DelegateOnTagChanged(int _tagId, double _numValue, string _textValue);
        /// <summary>
        /// Each callback stays null until the host assigns it, and every wrapper method below tests
        /// for null before calling.
        /// </summary>
        private DelegateNotification _cbResetMyTouch = null;
        private DelegateSendBroadcast _cbSendBroadcast = null;
        private DelegateUploadUserDef _cbUploadUserDef = null;
        private DelegateRegisterTag _cbRegisterTag = null;
        private DelegateReleaseTag _cbReleaseTag = null;
        private DelegateWriteTagNum _cbWriteTagNum = null;
        private DelegateToggleTagNum _cbToggleTagNum = null;
        private DelegateWriteTagText _cbWriteTagText = null;
        private DelegateGetArchiv _cbGetArchiv = null;
        private DelegateGetMsgArchiv _cbGetMsgArchiv = null;
        private DelegateGetCamArchiv _cbGetCamArchiv = null;
        private DelegateBuildCamArchivPicUrl _cbBuildCamArchivPicUrl = null;
        private DelegateCallSequenceCmd _cbCallSequenceCmd = null;
        private DelegateCallSceneCmd _cbCallSceneCmd = null;
        private DelegateOnTopAndClearPopups _cbOnTopAndClearPopups = null;
        private DelegateOnTopEnqueue _cbOnTopEnqueue = null;
        private DelegateShowRoomPanelByName _cbShowRoomPanelByName = null;
        private DelegateShowRoomPanelByID _cbShowRoomPanelByID = null;

        /// <summary>
        /// Write-only: callers can replace a callback or clear it by assigning null, which turns
        /// the matching wrapper into a no-op, but cannot read it back.
        /// </summary>
        public DelegateNotification cbResetMyTouchTimeout   { set { _cbResetMyTouch = value; } }
        public DelegateSendBroadcast cbSendBroadcast         { set { _cbSendBroadcast = value; } }
        public DelegateUploadUserDef cbUploadUserDef         { set { _cbUploadUserDef = value; } }
        public DelegateRegisterTag cbRegisterTag             { set { _cbRegisterTag = value; } }
        public DelegateReleaseTag cbReleaseTag               { set { _cbReleaseTag = value; } }
        public DelegateWriteTagNum cbWriteTagNum             { set { _cbWriteTagNum = value; } }
        public DelegateCallSequenceCmd cbCallSequenceCmd     { set { _cbCallSequenceCmd = value; } }
        public DelegateCallSceneCmd cbCallSceneCmd           { set { _cbCallSceneCmd = value; } }
        public DelegateToggleTagNum cbToggleTagNum           { set { _cbToggleTagNum = value; } }
        public DelegateWriteTagText cbWriteTagText              { set { _cbWriteTagText = value; } }
        public DelegateGetArchiv cbGetArchiv                   { set { _cbGetArchiv = value; } }
        public DelegateGetMsgArchiv cbGetMsgArchiv               { set { _cbGetMsgArchiv = value; } }
        public DelegateGetCamArchiv cbGetCamArchiv               { set { _cbGetCamArchiv = value; } }
        public DelegateBuildCamArchivPicUrl cbBuildCamArchivPicUrl { set { _cbBuildCamArchivPicUrl = value; } }
        public DelegateOnTopAndClearPopups cbOnTopAndClearPopups { set { _cbOnTopAndClearPopups = value; } }
        public DelegateOnTopEnqueue cbOnTopEnqueue { set { _cbOnTopEnqueue = value; } }
        public DelegateShowRoomPanelByName cbShowRoomPanelByName { set { _cbShowRoomPanelByName = value; } }
        public DelegateShowRoomPanelByID cbShowRoomPanelByID { set { _cbShowRoomPanelByID = value; } }




        /// <summary>
        /// Maps each panel mode to its zoom handler; it is read only inside Zoom, and a mode with
        /// no entry is ignored there.
        /// </summary>
        public IDictionary<UI.Panel.Mode, Action<FrameworkElement, Panel, UI.Panel.ZoomActions>> cbZoom { private get; set; }

        private Canvas _mainCanvas;
        private Canvas _quadFullScaleCanvas;
        private Window _mainWindow;
        public Canvas mainCanvas        { get { return _mainCanvas; } set { _mainCanvas = value; } }
        public Canvas quadFullScaleCanvas { get { return _quadFullScaleCanvas; } set { _quadFullScaleCanvas = value; } }
        public Window mainWindow        { get { return _mainWindow; } set { _mainWindow = value; } }
        /// <summary>
        /// Both start at -1 and keep that value until the host assigns a scale; nothing here
        /// validates later values.
        /// </summary>
        private double _scaleWidth  = -1;
        private double _scaleHeight = -1;
        public double scaleWidth    { get { return _scaleWidth; } set { _scaleWidth = value; } }
        public double scaleHeight   { get { return _scaleHeight; } set { _scaleHeight = value; } }
        private int    _scaleImage  = 0;
        private int    _scaleCamera = 0;
        private string _systemId    = null;
        private string _hsIPAddress = null;
        public  int scaleImage       { get { return _scaleImage; } set { _scaleImage = value; } }
        public  int scaleCamera      { get { return _scaleCamera; } set { _scaleCamera = value; } }
        public  string systemId      { get { return _systemId; } set { _systemId = value; } }
        public  string hsIPAddress   { get { return _hsIPAddress; } set { _hsIPAddress = value; } }
        private string _currentUser  = null;
        public  string currentUser   { get { return _currentUser; } set { _currentUser = value; } }
        /// <summary>
        /// Queries NetUtils on every read; the result is not cached.
        /// </summary>
        public  string macAddress    { get { return Net.Util.NetUtils.RequestMACAddress(); } }
        private int    _screenMode   = 1;
        public  int    ScreenMode    { get { return _screenMode; } set { _screenMode = value; } }
        private clientType _clientType = clientType.WPF_ClientDefault;
        public  clientType ClientType { get { return _clientType; } set { _clientType = value; } }
       
        /// <summary>
        /// Layout in dem die App läuft,
        /// Verwendet für die Übersetzung von Icons gegen den Iconpool der GUI.
        /// (quadclient._layout.variant)
        /// </summary>
        public UI.Layout Layout { get; set; }

        public bool UseL10N { get; set; }

        /// <summary>
        /// Runs the callback synchronously on the caller's thread, unlike sendBroadcast and
        /// uploadUserDef.
        /// </summary>
        public void resetMyTouchTimeout() { if (_cbResetMyTouch != null) { _cbResetMyTouch(); } }
        /// <summary>
        /// Dispatcher.Invoke runs the callback on the thread that owns mainCanvas and blocks the
        /// caller until it returns, so mainCanvas must be assigned whenever this callback is set.
        /// </summary>
        public void sendBroadcast(string _key, string _value) { if (_cbSendBroadcast != null) { _mainCanvas.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, _cbSendBroadcast, _key, _value); } }
        /// <summary>
        /// Uses the same blocking dispatch onto mainCanvas's thread as sendBroadcast.
        /// </summary>
        public void uploadUserDef(int _id, Byte[] _data) { if (_cbUploadUserDef != null) { _mainCanvas.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, _cbUploadUserDef, _id, _data); } }
        /// <summary>
        /// registrieren für Tag-Änderungen
        /// </summary>
        /// <param name="_tagId">Tag-Nummer</param>
        /// <param name="_onTagChanged">Delegat von der Applikation, wird bei Änderung am Tag aufgerufen</param>
        public void registerTag(int _tagId, DelegateOnTagChanged _onTagChanged) { if (_cbRegisterTag != null) { _cbRegisterTag(_tagId, _onTagChanged); } }
        /// <summary>
        /// The tag methods call the host synchronously on the current thread, with no dispatcher
        /// hop.
        /// </summary>
        public void releaseTag(int _tagId, DelegateOnTagChanged _onTagChanged) { if (_cbReleaseTag != null) { _cbReleaseTag(_tagId, _onTagChanged); } }
        public void writeTagNum(int _tagId, double _numValue) { if (_cbWriteTagNum != null) { _cbWriteTagNum(_tagId, _numValue); } }
        public void toggleTagNum(int _tagId, double _numValue) { if (_cbToggleTagNum != null) { _cbToggleTagNum(_tagId, _numValue); } }
        public void writeTagText(int _tagId, string _textValue) { if (_cbWriteTagText != null) { _cbWriteTagText(_tagId, _textValue); } }

        public void callSequenceCmd(int _seqId, int _cmd) { if (_cbCallSequenceCmd != null) { _cbCallSequenceCmd(_seqId, _cmd); } }
        public void callSceneCmd(int _scId, int _cmd) { if (_cbCallSceneCmd != null) { _cbCallSceneCmd(_scId, _cmd); } }
        /// <summary>
        /// Position 0 is used when the caller gives none.
        /// </summary>
        public void onTopAndClearPopups(IQuadContent _instance) { onTopAndClearPopups(_instance, 0); }
        public void onTopAndClearPopups(IQuadContent _instance, int _pos) { if (_cbOnTopAndClearPopups != null) { _cbOnTopAndClearPopups(_instance, _pos); } }
        /// <summary>
        /// Position 0 is used when the caller gives none; _priority and _lease pass through
        /// unchanged.
        /// </summary>
        public void onTopEnqueue(IQuadContent _instance, int _priority, int _lease)  { onTopEnqueue(_instance, _priority, _lease, 0); }
        public void onTopEnqueue(IQuadContent _instance, int _priority, int _lease, int _pos) { if (_cbOnTopEnqueue != null) { _cbOnTopEnqueue(_instance, _priority, _lease, _pos); } }
        /// <summary>
        /// First shows the panel if that callback is set, then broadcasts "selectRoomByName" with
        /// the name even when no panel callback exists; the broadcast is skipped only when the
        /// broadcast callback is unset. The broadcast goes through the shared instance _item, which
        /// need not be this object.
        /// </summary>
        public void selectRoomPanelByName(IQuadContent _instance, string _name) 
        { 
            if (_cbShowRoomPanelByName != null) { _cbShowRoomPanelByName(_instance, _name); }
            _item.sendBroadcast("selectRoomByName", _name);
        }
        /// <summary>
        /// Unlike the by-name variant, this one sends no broadcast.
        /// </summary>
        public void selectRoomPanelByID(IQuadContent _instance, int _id) { if (_cbShowRoomPanelByID != null) { _cbShowRoomPanelByID(_instance, _id); } }

        /// <summary>
        /// Hole Archiveinträge, die als .archive-Datein hinterlegt werden
        /// Callback-Function ist gesetzt, wenn _cbGetArchiv existiert.
        /// </summary>
        public void getArchiv(DateTime _start, int _blockSize, int _blockCount, int[] _keys, int[] _prec, DelegateArchivItemComplete _onItemComplete, DelegateArchivComplete _onComplete)
        {
            // When no host callback is set, the method returns without ever invoking
            // _onItemComplete or _onComplete, so callers must not wait on _onComplete arriving.
            if (_cbGetArchiv != null)
            {
                _cbGetArchiv(_start, _blockSize, _blockCount, _keys, _prec, _onItemComplete, _onComplete);
            }
        }
        /// <summary>
        /// Hole Meldungs-Archiv
        /// Callback-Function ist gesetzt, wenn _cbGetMsgArchiv existiert.
        /// </summary>
        /// <param name="_key">Archiv-Key</param>
        /// <param name="_count">Anzahl der angefragten Archiveinträge</param>
        /// <param name="_onComplete">Callback nach Beenden der Anfrage</param>
        public void getMsgArchiv(int _key, int _count, DelegateMsgArchivComplete _onComplete)
        {
            // When unset, _onComplete is never called.
            if (_cbGetMsgArchiv != null)
            {
                _cbGetMsgArchiv(_key, _count, _onComplete);
            }
        }
        /// <summary>
        /// Hole Kamera-Archiv
        /// Callback-Function ist gesetzt, wenn _cbGetCamArchiv gesetzt ist.
        /// </summary>
        /// <param name="_key">Kamera-Key [.key-Datei]</param>
        /// <param name="_onComplete">Callback nach Beenden der Anfrage</param>
        public void getCamArchiv(int _key, DelegateCamArchivComplete _onComplete)
        {
            // When unset, _onComplete is never called.
            if (_cbGetCamArchiv != null)
            {
                _cbGetCamArchiv(_key, _onComplete);
            }
        }
        /// <summary>
        /// baue vollständige URL für Bilder zu Kameras
        /// Callback-Function ist gesetzt, wenn _cbBuildCamArchivPicUrl gesetzt ist.
        /// </summary>
        /// <param name="_archivKey">Kamera-Key [.key-Datei]</param>
        /// <param name="_picKey">Bild-Key, ermittelt durch getCamArchiv-Callback</param>
        public Uri buildCamArchivPicUrl(int _archivKey, int _picKey)
        {
            if (_cbBuildCamArchivPicUrl != null)
            {
                return _cbBuildCamArchivPicUrl(_archivKey, _picKey);
            }
            // Callers receive null when no URL builder is registered and must handle that before
            // loading an image.
            return null;
        }

        /// <summary>
        /// Subscribers are called in registration order, and the same delegate can be added more
        /// than once. Only the room-selection list has an unregister method.
        /// </summary>
        private List<DelegateOnForegroundChanged> foregroundChangeList = new List<DelegateOnForegroundChanged>();
        private List<DelegateOnClearPopups> clearPopupsList = new List<DelegateOnClearPopups>();
        private List<DelegateOnSetSelectedRoom> onSelectRoomEventList = new List<DelegateOnSetSelectedRoom>();

        /// <summary>
        /// Starts as true and afterwards holds the last value passed to forgroundChanged, so new
        /// subscribers get the current state.
        /// </summary>
        private bool isFront = true;
        public delegate void DelegateOnForegroundChanged(bool _isFront);
        public delegate void DelegateOnClearPopups();
        public delegate void DelegateOnSetSelectedRoom(int _deviceGroupID, string _title);

        /// <summary>
        /// Registriere für Änderung wechsel im Vordergrund
        /// </summary>
        public void registerForegroundChange(DelegateOnForegroundChanged _onForegroundChanged)
        {
            // Adds the subscriber and then calls it at once with the current state, so it is in
            // sync without waiting for the next change. Because Add runs before the call, a
            // subscriber whose first call throws still stays registered; the exception is only
            // logged.
            try
            {
                if (_onForegroundChanged != null)
                {
                    foregroundChangeList.Add(_onForegroundChanged);
                    _onForegroundChanged(isFront);
                }
            }
            catch (Exception exc)
            {
                CLog.logError(exc.ToString());
            }
        }
        /// <summary>
        /// Registriere für ClearPopups
        /// </summary>
        public void registerClearPopups(DelegateOnClearPopups _onClearPopups)
        {
            // Unlike registerForegroundChange, this makes no initial call; subscribers hear only
            // about later clearPopups calls.
            try
            {
                if (_onClearPopups != null)
                {
                    clearPopupsList.Add(_onClearPopups);
                }
            }
            catch (Exception exc)
            {
                CLog.logError(exc.ToString());
            }
        }
        /// <summary>
        /// Wird aufgerufen, wenn der Vordergrund/Hintergrund gewechselt wird.
        /// </summary>
        public void forgroundChanged(Boolean _isFront)
        {
            // The new state is stored before notifying, so a subscriber that registers afterwards
            // receives this value in its initial call.
            isFront = _isFront;
            foreach (DelegateOnForegroundChanged del in foregroundChangeList)
            {
                // The try sits inside the loop, so one failing subscriber is logged and the rest
                // are still notified.
                try
                {
                    del(isFront);
                }
                catch (Exception exc)
                {
                    CLog.logError(exc.ToString());
                }
            }
            ;
        }
        public void clearPopups()
        {
            // Each subscriber runs in its own try block, so one exception does not stop the
            // remaining ones.
            foreach (DelegateOnClearPopups del in clearPopupsList)
            {
                try
                {
                    del();
                }
                catch (Exception exc)
                {
                    CLog.logError(exc.ToString());
                }
            }
            ;
        }
        /// <summary>
        /// The room is only passed on, not stored, so subscribers registered later do not learn the
        /// current selection.
        /// </summary>
        public void selectedRoomChanged(int _deviceGroupID, string _title)
        {
            foreach (DelegateOnSetSelectedRoom del in onSelectRoomEventList)
            {
                try
                {
                    del(_deviceGroupID, _title);
                }
                catch (Exception exc)
                {
                    CLog.logError(exc.ToString());
                }
            }
        }

        /// <summary>
        /// No initial call is made; the subscriber hears only about later selectedRoomChanged
        /// calls.
        /// </summary>
        public void registerChangeSelectedRoom(DelegateOnSetSelectedRoom _onSetSelectedRoom)
        {
            try
            {
                if (_onSetSelectedRoom != null)
                {
                    onSelectRoomEventList.Add(_onSetSelectedRoom);
                }
            }
            catch (Exception exc)
            {
                CLog.logError(exc.ToString());
            }
        }

        public void unregisterChangeSelectedRoom(DelegateOnSetSelectedRoom _onSetSelectedRoom)
        {
            try
            {
                if (_onSetSelectedRoom != null)
                {
                    // List.Remove drops only the first equal delegate (same target and method), so
                    // a delegate registered twice stays registered once.
                    onSelectRoomEventList.Remove(_onSetSelectedRoom);
                }
            }
            catch (Exception exc)
            {
                CLog.logError(exc.ToString());
            }
        }

        /// <summary>
        /// Does nothing when cbZoom is unset or has no entry for mode; args defaults to null and is
        /// passed to the handler unchanged.
        /// </summary>
        public void Zoom(UI.Panel.Mode mode, FrameworkElement control, Panel parent, UI.Panel.ZoomActions args = null)
        {
            if (cbZoom != null)
            {
                Action<FrameworkElement, Panel, UI.Panel.ZoomActions> action;
                // On a miss, TryGetValue sets action to null, which the check below relies on.
                cbZoom.TryGetValue(mode, out action);

                if (action != null)
                    action(control, parent, args);
            }
        }
    }
}
