/*
 * Player mirrors one media player's state through numbered tags on CQuadEnvironment._item and
 * sends commands back through other tags. The constructor reads the tag numbers from the
 * attributes of an XML element, then RegisterTags subscribes onTagChanged to every configured read
 * tag. onTagChanged stores each incoming value in a field and forwards it to the one handler that
 * the matching register method installed. Command methods such as TogglePlay, Volume or Mute write
 * numeric values to the command tags. A tag number of 0 means the feature is not configured, and
 * ReleaseTags must be called with the same tag numbers to end the subscriptions.
 */
using System;
using System.Xml;

using dalnetix;
using fastJSON;


namespace beldalio
{
    /// <summary>
    /// The player class. This class registers for all up and down events, and provides for each event 
    /// handler. 
    /// </summary>
    /// <list type="bullet">
    ///		<item><term>Artist</term><description>Registers for ArtistChanged event handler</description></item>
    ///		<item><term>Title</term><description>Registers for TitleChanged event handler</description></item>
    ///		<item><term>Playlists</term><description>Registers for PlaylistChanged data change</description></item>
    ///		<item><term>Control </term><description>Registers for several state changed events</description></item>
    ///	</list>
    public sealed class Player 
    {
        #region Fields
        /// <summary>
        /// Metadata last received from the tags. The constructor sets artist, title, album and
        /// coverArtURL to empty strings, while playlistName and roomName stay null until their tags
        /// report a value.
        /// </summary>
        private string artist;
        private string title;
        private string album;
        private string coverArtURL;
        private string playlistName;
        private string roomName;

        /// <summary>
        /// Last value reported by coVolumeRM, cut to an int by onTagChanged.
        /// </summary>
        private int volume;

        /// <summary>
        /// Set only from the sonosPlayer configuration attribute; no tag changes it.
        /// </summary>
        private Boolean isSonosPlayer;
        /// <summary>
        /// These state flags are written by onTagChanged, where any numValue above 0 counts as
        /// true. The toggle commands read them to decide which value to write.
        /// </summary>
        private Boolean isMuted;
        private bool isPlaying;
        private bool isPaused;
        private bool isStopped;
        private bool canPlay;
        private bool canPause;
        private bool canStop;
        private bool canPrevious;
        private bool canNext;
        private bool canRandom;
        private bool canRepeat;
        private bool isRandom;
        private bool isRepeated;
        private bool isSlaveMode;
        private bool isConnected;
        private bool isPowerOn;
        /// <summary>
        /// Computed in RegisterTags, and the UsePowerFunction setter can override it afterwards.
        /// </summary>
        private bool usePowerFunction;
        /// <summary>
        /// Filled by bool.TryParse, so a missing or unparsable attribute leaves the option false.
        /// </summary>
        private bool useStopButton;
        private bool useMuteOption;
        /// <summary>
        /// Mute state saved by Mute(true) or ToggleMute, which Mute(false) writes back.
        /// </summary>
        private bool lastMuteState;


        /// <summary>
        /// Tag numbers read by readObject, which gives 0 for a missing or non-numeric attribute.
        /// Registering and writing happen only for numbers above 0. For mute, volume, random,
        /// repeat, slave mode and power, the plain field is the tag that gets written and the RM
        /// field is the tag that gets listened to.
        /// </summary>
        private int coArtist;
        private int coAlbum;
        private int coTitle;
        private int coCoverArtURL;
        private int coPlay;
        private int coPause;
        private int coStop;
        private int coNext;
        private int coPrevious;
        private int coVolumeUp;
        private int coVolumeDown;
        private int coMute;
        private int coMuteRM;
        private int coVolume;
        private int coVolumeRM;
        private int coIsPlaying;
        private int coIsPaused;
        private int coIsStopped;
        private int coCanPlay;
        private int coCanPause;
        private int coCanStop;
        private int coCanPrevious;
        private int coCanNext;
        private int coCanRandom;
        private int coCanRepeat;
        private int coConnected;
        private int coPower;
        private int coPowerRM;
        private int coSelectPlayList;
        private int coPlaylistName;
        private int coRoomName;
        private int coRandom;
        private int coRandomRM;
        private int coRepeat;
        private int coRepeatRM;
        private int coSlaveMode;
        private int coSlaveModeRM;
        /// <summary>
        /// Exposed only through RoomID; it is not used as a tag number here.
        /// </summary>
        private int roomID;
        #endregion

        #region Events 
        /// <summary>
        /// Each event holds at most one handler, because the register methods below assign with =
        /// instead of +=, so a second registration replaces the first.
        /// </summary>
        internal event MetaDataChangedEventHandler ArtistChanged;
        internal event MetaDataChangedEventHandler TitleChanged;
        internal event MetaDataChangedEventHandler AlbumChanged;
        internal event MetaDataChangedEventHandler CoverArtChanged;
        internal event MetaDataChangedEventHandler PlaylistNameChanged;

        internal event ValueChangedEventHandler VolumeChanged;

        internal event StateChangedEventHandler MuteChanged;
        /// <summary>
        /// Raised with isPlaying whenever the coIsPlaying tag changes.
        /// </summary>
        internal event StateChangedEventHandler PayingChanged;
        internal event StateChangedEventHandler PausedChanged;
        internal event StateChangedEventHandler StoppedChanged;
        internal event StateChangedEventHandler CanPlayChanged;
        internal event StateChangedEventHandler CanPauseChanged;
        internal event StateChangedEventHandler CanStopChanged;
        internal event StateChangedEventHandler CanPreviousChanged;
        internal event StateChangedEventHandler CanRandomChanged;
        internal event StateChangedEventHandler CanRepeatChanged;
        internal event StateChangedEventHandler CanNextChanged;
        internal event StateChangedEventHandler RandomChanged;
        internal event StateChangedEventHandler RepeatChanged;
        internal event StateChangedEventHandler SlaveModeChanged;
        internal event StateChangedEventHandler ConnectedChanged;
        internal event StateChangedEventHandler PowerStateChanged;
        #endregion

        #region Constructor and Destructor
        /// <summary>
        /// Creates a new media player from the attributes of its configuration element and registers
        /// the configured tags.
        /// </summary>
        /// <param name="xml">Reader positioned on the player's configuration element.</param>
        public Player(XmlReader xml, string l10nPrefix, int position)
        {
            // The configuration must be loaded first, because RegisterTags decides from the loaded
            // tag numbers which tags to subscribe.
            LoadConfigurationData(xml, l10nPrefix, position);

            // The empty strings mean that a register method called before any tag value arrives
            // passes "" to the handler, not null.
            this.artist = "";
            this.album = "";
            this.title = "";
            this.coverArtURL = "";
            RegisterTags();
        }
        #endregion

        /// <summary>
        /// Example: an attribute of "17" gives 17, while "abc" or a missing attribute (GetAttribute
        /// returns null) fails TryParse and gives 0. "-3" parses to -3, which the &gt; 0 checks in
        /// RegisterTags and WriteTag then skip.
        /// </summary>
        private int readObject(XmlReader xml, string attributeName)
        {
            int result = 0;
            if (int.TryParse(xml.GetAttribute(attributeName), out result))
                return result;
            return 0;
        }

        private void LoadConfigurationData(XmlReader xml, string l10nPrefix, int position)
        {
            // This moves the reader onto the element, so the GetAttribute calls below read that
            // element's attributes.
            xml.MoveToContent();
            // This is the initial caption only; a non-empty room name tag replaces it later.
            this.Caption = xml.GetAttribute("name");
            // The comparison is case-insensitive, so "TRUE" and "True" both turn the flag on, and
            // any other text turns it off. A missing attribute leaves the default false.
            string useSonosPlayer = xml.GetAttribute("sonosPlayer");
            if (!string.IsNullOrEmpty(useSonosPlayer))
                this.isSonosPlayer = useSonosPlayer.ToLower() == "true";
            this.coArtist = readObject(xml, "coArtist");
            this.coAlbum = readObject(xml, "coAlbum");
            this.coTitle = readObject(xml, "coTitle");
            this.coCoverArtURL = readObject(xml, "coCoverArtURL");
            this.coPlay = readObject(xml, "coPlay");
            this.coPause = readObject(xml, "coPause");
            this.coStop = readObject(xml, "coStop");
            this.coNext = readObject(xml, "coNext");
            this.coPrevious = readObject(xml, "coPrevious");
            this.coVolumeUp = readObject(xml, "coVolumeUp");
            this.coVolumeDown = readObject(xml, "coVolumeDown");
            this.coMute = readObject(xml, "coMute");
            this.coMuteRM = readObject(xml, "coMuteRM");
            this.coVolume = readObject(xml, "coVolume");
            this.coVolumeRM = readObject(xml, "coVolumeRM");
            this.coIsPlaying = readObject(xml, "coIsPlaying");
            this.coIsPaused = readObject(xml, "coIsPaused");
            this.coIsStopped = readObject(xml, "coIsStopped");
            this.coCanPlay = readObject(xml, "coCanPlay");
            this.coCanPause = readObject(xml, "coCanPause");
            this.coCanStop = readObject(xml, "coCanStop");
            this.coCanNext = readObject(xml, "coCanNext");
            this.coCanPrevious = readObject(xml, "coCanPrevious");
            this.coCanRandom = readObject(xml, "coCanRandom");
            this.coCanRepeat = readObject(xml, "coCanRepeat");
            // The attribute is spelled coSelectPlaylist even though the field is coSelectPlayList.
            this.coSelectPlayList = readObject(xml, "coSelectPlaylist");
            this.coConnected = readObject(xml, "coConnected");
            this.coPower = readObject(xml, "coPower");
            this.coPowerRM = readObject(xml, "coPowerRM");
            this.coPlaylistName = readObject(xml, "coPlaylistName");
            this.coRandom = readObject(xml, "coRandom");
            this.coRandomRM = readObject(xml, "coRandomRM");
            this.coRepeat = readObject(xml, "coRepeat");
            this.coRepeatRM = readObject(xml, "coRepeatRM");
            this.coSlaveMode = readObject(xml, "coSlaveMode");
            this.coSlaveModeRM = readObject(xml, "coSlaveModeRM");
            this.coRoomName = readObject(xml, "coRoomName");
            this.roomID = readObject(xml, "roomid");

            // When TryParse fails it still sets the out field to false, so each option is off
            // unless the attribute holds a valid boolean.
            bool.TryParse(xml.GetAttribute("useStopButton"), out this.useStopButton);
            bool.TryParse(xml.GetAttribute("useMuteOption"), out this.useMuteOption);
        }

        /// <summary>
        /// Registers the configured tags for metadata, volume and all of the player states, so that
        /// their changes are reported to onTagChanged.
        /// </summary>
        internal void RegisterTags()
        {
            // Every configured read tag goes to the same callback, so onTagChanged has to tell
            // tags apart by number. The command-only tags (coPlay, coPause, coStop, coNext,
            // coPrevious, coVolumeUp, coVolumeDown, coMute, coVolume, coRandom, coRepeat,
            // coSlaveMode, coPower) are never registered.
            if (coArtist > 0) { CQuadEnvironment._item.registerTag(coArtist, onTagChanged); }
            if (coAlbum > 0) { CQuadEnvironment._item.registerTag(coAlbum, onTagChanged); }
            if (coTitle > 0) { CQuadEnvironment._item.registerTag(coTitle, onTagChanged); }
            if (coCoverArtURL > 0) { CQuadEnvironment._item.registerTag(coCoverArtURL, onTagChanged); }
            if (coVolumeRM > 0) { CQuadEnvironment._item.registerTag(coVolumeRM, onTagChanged); }
            if (coMuteRM > 0) { CQuadEnvironment._item.registerTag(coMuteRM, onTagChanged); }
            if (coIsPlaying > 0) { CQuadEnvironment._item.registerTag(coIsPlaying, onTagChanged); }
            if (coIsPaused > 0) { CQuadEnvironment._item.registerTag(coIsPaused, onTagChanged); }
            if (coIsStopped > 0) { CQuadEnvironment._item.registerTag(coIsStopped, onTagChanged); }
            if (coCanPlay > 0) { CQuadEnvironment._item.registerTag(coCanPlay, onTagChanged); }
            if (coCanPause > 0) { CQuadEnvironment._item.registerTag(coCanPause, onTagChanged); }
            if (coCanStop > 0) { CQuadEnvironment._item.registerTag(coCanStop, onTagChanged); }
            if (coCanNext > 0) { CQuadEnvironment._item.registerTag(coCanNext, onTagChanged); }
            if (coCanPrevious > 0) { CQuadEnvironment._item.registerTag(coCanPrevious, onTagChanged); }
            if (coCanRandom > 0) { CQuadEnvironment._item.registerTag(coCanRandom, onTagChanged); }
            if (coCanRepeat > 0) { CQuadEnvironment._item.registerTag(coCanRepeat, onTagChanged); }
            if (coConnected > 0) { CQuadEnvironment._item.registerTag(coConnected, onTagChanged); }
            if (coPlaylistName > 0) { CQuadEnvironment._item.registerTag(coPlaylistName, onTagChanged); }
            if (coSelectPlayList > 0) { CQuadEnvironment._item.registerTag(coSelectPlayList, onTagChanged); }
            if (coRoomName > 0) { CQuadEnvironment._item.registerTag(coRoomName, onTagChanged); }
            if (coRepeatRM > 0) { CQuadEnvironment._item.registerTag(coRepeatRM, onTagChanged); }
            if (coRandomRM > 0) { CQuadEnvironment._item.registerTag(coRandomRM, onTagChanged); }
            if (coSlaveModeRM > 0) { CQuadEnvironment._item.registerTag(coSlaveModeRM, onTagChanged); ; }
            if (coPowerRM > 0) { CQuadEnvironment._item.registerTag(coPowerRM, onTagChanged); ; }

            // Power control needs both a state tag and a command tag. Example: coPowerRM 12 with
            // coPower 0 gives false, and 12 with 13 gives true.
            this.usePowerFunction = coPowerRM > 0 && coPower > 0;
        }

        /// <summary>
        /// Releases all of the subscribed events registered. This method is typically called upon closure of
        /// the program or the device itself.
        /// </summary>
        internal void ReleaseTags()
        {
            // This list and the callback must match RegisterTags exactly, or a subscription stays
            // active after release. A new read tag must be added to both methods.
            if (coArtist > 0) { CQuadEnvironment._item.releaseTag(coArtist, onTagChanged); }
            if (coAlbum > 0) { CQuadEnvironment._item.releaseTag(coAlbum, onTagChanged); }
            if (coTitle > 0) { CQuadEnvironment._item.releaseTag(coTitle, onTagChanged); }
            if (coCoverArtURL > 0) { CQuadEnvironment._item.releaseTag(coCoverArtURL, onTagChanged); }
            if (coVolumeRM > 0) { CQuadEnvironment._item.releaseTag(coVolumeRM, onTagChanged); }
            if (coMuteRM > 0) { CQuadEnvironment._item.releaseTag(coMuteRM, onTagChanged); }
            if (coIsPlaying > 0) { CQuadEnvironment._item.releaseTag(coIsPlaying, onTagChanged); }
            if (coIsPaused > 0) { CQuadEnvironment._item.releaseTag(coIsPaused, onTagChanged); }
            if (coIsStopped > 0) { CQuadEnvironment._item.releaseTag(coIsStopped, onTagChanged); }
            if (coCanPlay > 0) { CQuadEnvironment._item.releaseTag(coCanPlay, onTagChanged); }
            if (coCanPause > 0) { CQuadEnvironment._item.releaseTag(coCanPause, onTagChanged); }
            if (coCanStop > 0) { CQuadEnvironment._item.releaseTag(coCanStop, onTagChanged); }
            if (coCanNext > 0) { CQuadEnvironment._item.releaseTag(coCanNext, onTagChanged); }
            if (coCanPrevious > 0) { CQuadEnvironment._item.releaseTag(coCanPrevious, onTagChanged); }
            if (coCanRandom > 0) { CQuadEnvironment._item.releaseTag(coCanRandom, onTagChanged); }
            if (coCanRepeat > 0) { CQuadEnvironment._item.releaseTag(coCanRepeat, onTagChanged); }
            if (coConnected > 0) { CQuadEnvironment._item.releaseTag(coConnected, onTagChanged); }
            if (coPlaylistName > 0) { CQuadEnvironment._item.releaseTag(coPlaylistName, onTagChanged); }
            if (coSelectPlayList > 0) { CQuadEnvironment._item.releaseTag(coSelectPlayList, onTagChanged); }
            if (coRoomName > 0) { CQuadEnvironment._item.releaseTag(coRoomName, onTagChanged); }
            if (coRepeatRM > 0) { CQuadEnvironment._item.releaseTag(coRepeatRM, onTagChanged); }
            if (coRandomRM > 0) { CQuadEnvironment._item.releaseTag(coRandomRM, onTagChanged); }
            if (coSlaveModeRM > 0) { CQuadEnvironment._item.releaseTag(coSlaveModeRM, onTagChanged); }
            if (coPowerRM > 0) { CQuadEnvironment._item.releaseTag(coPowerRM, onTagChanged); ; }
        }
        #region EventHandler

        /// <summary>
        /// Determines the state of value changed events from the device playing information
        /// </summary>
        /// <param name="tagID"></param>
        /// <param name="numValue"></param>
        /// <param name="textValue"></param>
        private void onTagChanged(int tagID, double numValue, string textValue)
        {
            // Branches are checked in order and the first match wins, so if two configured fields
            // share a tag number, only the earlier branch handles it. The metadata branches ignore
            // a null textValue, which keeps the previous text.
            if (tagID == this.coArtist && textValue != null)
            {
                this.artist = textValue;
                if (this.ArtistChanged != null)
                    this.ArtistChanged(this, textValue);
            }
            else if (tagID == this.coAlbum && textValue != null)
            {
                this.album = textValue;
                if (this.AlbumChanged != null)
                    this.AlbumChanged(this, textValue);
            }
            else if (tagID == this.coTitle && textValue != null)
            {
                this.title = textValue;
                if (this.TitleChanged != null)
                    this.TitleChanged(this, textValue);
            }
            else if (tagID == this.coCoverArtURL && textValue != null)
            {
                this.coverArtURL = textValue;
                if (this.CoverArtChanged != null)
                    this.CoverArtChanged(this, textValue);
            }
            else if (tagID == this.coVolumeRM)
            {
                // The cast cuts toward zero, so 42.9 becomes 42.
                this.volume = (int)numValue;
                if (this.VolumeChanged != null)
                    this.VolumeChanged(this, this.volume);
            }
            else if (tagID == this.coMuteRM)
            {
                // Any value above 0 means muted; 0 or a negative value means unmuted.
                this.isMuted = numValue > 0;
                if (this.MuteChanged != null)
                    this.MuteChanged(this, this.isMuted);
            }
            else if (tagID == coIsPlaying)
            {
                this.isPlaying = numValue > 0;
                if (this.PayingChanged != null)
                    this.PayingChanged(this, this.isPlaying);
            }
            else if (tagID == coIsPaused)
            {
                this.isPaused = numValue > 0;
                if (this.PausedChanged != null)
                    this.PausedChanged(this, this.isPaused);
            }
            else if (tagID == coIsStopped)
            {
                this.isStopped = numValue > 0;
                if (this.StoppedChanged != null)
                    this.StoppedChanged(this, this.isStopped);
            }
            else if (tagID == coCanPlay)
            {
                this.canPlay = numValue > 0;
                if (this.CanPlayChanged != null)
                    this.CanPlayChanged(this, this.canPlay);
            }
            else if (tagID == coCanPause)
            {
                this.canPause = numValue > 0;
                if (this.CanPauseChanged != null)
                    this.CanPauseChanged(this, this.canPause);
            }
            else if (tagID == coCanStop)
            {
                this.canStop = numValue > 0;
                if (this.CanStopChanged != null)
                    this.CanStopChanged(this, this.canStop);
            }
            else if (tagID == coCanNext)
            {
                this.canNext = numValue > 0;
                if (this.CanNextChanged != null)
                    this.CanNextChanged(this, this.canNext);
            }
            else if (tagID == coCanPrevious)
            {
                this.canPrevious = numValue > 0;
                if (this.CanPreviousChanged != null)
                    this.CanPreviousChanged(this, this.canPrevious);
            }
            else if (tagID == coCanRandom)
            {
                this.canRandom = numValue > 0;
                if (this.CanRandomChanged != null)
                    this.CanRandomChanged(this, this.canRandom);
            }
            else if (tagID == coCanRepeat)
            {
                this.canRepeat = numValue > 0;
                if (this.CanRepeatChanged != null)
                    this.CanRepeatChanged(this, this.canRepeat);
            }
            else if (tagID == coConnected)
            {
                this.isConnected = numValue > 0;
                if (this.ConnectedChanged != null)
                    this.ConnectedChanged(this, this.isConnected);
            }
            else if (tagID == coRoomName)
            {
                // Caption changes only for a non-empty name, but roomName takes the raw value,
                // including null or "". This branch raises no event.
                if (!string.IsNullOrEmpty(textValue))
                    this.Caption = textValue;
                this.roomName = textValue;
            }
            else if (tagID == coPlaylistName)
            {
                // Unlike the other metadata branches, this one accepts null and passes it to the
                // handler.
                this.playlistName = textValue;
                if (this.PlaylistNameChanged != null)
                    this.PlaylistNameChanged(this, this.playlistName);
            }
            else if (tagID == coRepeatRM)
            {
                this.isRepeated = numValue > 0;
                if (this.RepeatChanged != null)
                    this.RepeatChanged(this, this.isRepeated);
            }
            else if (tagID == coRandomRM)
            {
                this.isRandom = numValue > 0;
                if (this.RandomChanged != null)
                    this.RandomChanged(this, this.isRandom);
            }
            else if (tagID == coSlaveModeRM)
            {
                this.isSlaveMode = numValue > 0;
                if (this.SlaveModeChanged != null)
                    this.SlaveModeChanged(this, this.isSlaveMode);
            }
            else if (tagID == coPowerRM)
            {
                this.isPowerOn = numValue > 0;
                if (this.PowerStateChanged != null)
                    this.PowerStateChanged(this, this.isPowerOn);
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The setter can override the value that RegisterTags computed; the next RegisterTags call
        /// recomputes it.
        /// </summary>
        public bool UsePowerFunction
        {
            get { return this.usePowerFunction; }
            set { this.usePowerFunction = value; }
        }

        public bool UseStopButton => this.useStopButton;
        public bool UseMuteOption => this.useMuteOption;

        /// <summary>
        /// A room within the house, user defined
        /// </summary>
        public string Caption { get; set; }
        public int RoomID => this.roomID;

        /// <summary>
        /// Returns the play state of an active media player
        /// </summary>
        /// <remarks>isPlaying false = the player is either in pause or stopped mode, a media may have not even been loaded from a stream source</remarks>
        public bool IsPlaying
        {
            // The setter changes only the local cache, which the next coIsPlaying tag overwrites.
            // Until then it changes which command TogglePlay sends.
            get { return this.isPlaying; }
            set { this.isPlaying = value; }
        }

        public bool IsSonosPlayer => this.isSonosPlayer;

        /// <summary>
        /// Reflects the last coSlaveModeRM value, so it stays false when that tag is not
        /// configured.
        /// </summary>
        public bool IsSlave => this.isSlaveMode;

        #endregion

        #region Register for UI events
        /// <summary>
        /// All register methods follow this pattern. The handler is stored only when the matching
        /// tag is configured. It replaces any earlier handler, and it is called at once with the
        /// cached value so the caller sees the current state without waiting for a tag change.
        /// Passing null clears the handler.
        /// </summary>
        internal void registerArtistChanged(MetaDataChangedEventHandler onArtistChanged)
        {
            if (this.coArtist != 0)
            {
                this.ArtistChanged = onArtistChanged;
                if (this.ArtistChanged != null)
                    this.ArtistChanged(this, this.artist);
            }
        }

        internal void registerAlbumChanged(MetaDataChangedEventHandler onAlbumChanged)
        {
            if (this.coAlbum != 0)
            {
                this.AlbumChanged = onAlbumChanged;
                if (this.AlbumChanged != null)
                    this.AlbumChanged(this, this.album);
            }
        }

        internal void registerTitleChanged(MetaDataChangedEventHandler onTitleChanged)
        {
            if (this.coTitle != 0)
            {
                this.TitleChanged = onTitleChanged;
                if (this.TitleChanged != null)
                    this.TitleChanged(this, this.title);
            }
        }

        internal void registerCoverArtChanged(MetaDataChangedEventHandler onCoverArtChanged)
        {
            if (this.coCoverArtURL != 0)
            {
                this.CoverArtChanged = onCoverArtChanged;
                if (this.CoverArtChanged != null)
                    this.CoverArtChanged(this, this.coverArtURL);
            }
        }

        internal void registerPlaylistChanged(MetaDataChangedEventHandler onPlaylistNameChanged)
        {
            if (this.coPlaylistName != 0)
            {
                this.PlaylistNameChanged = onPlaylistNameChanged;
                if (this.PlaylistNameChanged != null)
                    this.PlaylistNameChanged(this, this.playlistName);
            }
        }

        /// <summary>
        /// The handler goes into the PayingChanged event, which onTagChanged raises for
        /// coIsPlaying.
        /// </summary>
        internal void registerPlayingStateChanged(StateChangedEventHandler onPlayingChanged)
        {
            if (this.coIsPlaying != 0)
            {
                this.PayingChanged = onPlayingChanged;
                if (this.PayingChanged != null)
                    this.PayingChanged(this, this.isPlaying);
            }
        }

        internal void registerPausedStateChanged(StateChangedEventHandler onPausedChanged)
        {
            if (this.coIsPaused != 0)
            {
                this.PausedChanged = onPausedChanged;
                if (this.PausedChanged != null)
                    this.PausedChanged(this, this.isPaused);
            }
        }

        internal void registerStoppedStateChanged(StateChangedEventHandler onStoppedChanged)
        {
            if (this.coIsStopped != 0)
            {
                this.StoppedChanged = onStoppedChanged;
                if (this.StoppedChanged != null)
                    this.StoppedChanged(this, this.isStopped);
            }
        }

        /// <summary>
        /// This checks coRandomRM, the listened-to tag, rather than the coRandom command tag;
        /// registerRepeatStateChanged does the same with coRepeatRM.
        /// </summary>
        internal void registerRandomStateChanged(StateChangedEventHandler onRandomChanged)
        {
            if (this.coRandomRM != 0)
            {
                this.RandomChanged = onRandomChanged;
                if (this.RandomChanged != null)
                    this.RandomChanged(this, this.isRandom);
            }
        }

        internal void registerRepeatStateChanged(StateChangedEventHandler onRepeatChanged)
        {
            if (this.coRepeatRM != 0)
            {
                this.RepeatChanged = onRepeatChanged;
                if (this.RepeatChanged != null)
                    this.RepeatChanged(this, this.isRepeated);
            }
        }

        /// <summary>
        /// This returns the current slave state after replaying it to the handler, or false when
        /// coSlaveModeRM is not configured.
        /// </summary>
        internal bool registerSlaveModeChanged(StateChangedEventHandler onSlaveModeChanged)
        {
            if (this.coSlaveModeRM != 0)
            {
                this.SlaveModeChanged = onSlaveModeChanged;
                SlaveModeChanged?.Invoke(this, this.isSlaveMode);
                return this.isSlaveMode;
            }

            return false;
        }

        internal void registerConnectedStateChanged(StateChangedEventHandler onConnectedStateChanged)
        {
            if (this.coConnected != 0)
            {
                this.ConnectedChanged = onConnectedStateChanged;
                if (this.ConnectedChanged != null)
                    this.ConnectedChanged(this, this.isConnected);
            }
        }

        /// <summary>
        /// The handler is kept only when coPowerRM exists. It does not depend on coPower, even
        /// though usePowerFunction needs both.
        /// </summary>
        internal void registerPowserStateChanged(StateChangedEventHandler onPowerStateChanged)
        {
            if (this.coPowerRM != 0)
            {
                this.PowerStateChanged = onPowerStateChanged;
                if (this.PowerStateChanged != null)
                    this.PowerStateChanged(this, this.isPowerOn);
            }
        }

        internal void registerCanPlayChanged(StateChangedEventHandler onCanPlayChanged)
        {
            if (this.coCanPlay != 0)
            {
                this.CanPlayChanged = onCanPlayChanged;
                if (this.CanPlayChanged != null)
                    this.CanPlayChanged(this, this.canPlay);
            }
        }

        internal void registerCanPauseChanged(StateChangedEventHandler onCanPauseChanged)
        {
            if (this.coCanPause != 0)
            {
                this.CanPauseChanged = onCanPauseChanged;
                if (this.CanPauseChanged != null)
                    this.CanPauseChanged(this, this.canPause);
            }
        }

        internal void registerCanStopChanged(StateChangedEventHandler onCanStopChanged)
        {
            if (this.coCanStop != 0)
            {
                this.CanStopChanged = onCanStopChanged;
                if (this.CanStopChanged != null)
                    this.CanStopChanged(this, this.canStop);
            }
        }

        internal void registerCanNextChanged(StateChangedEventHandler onCanNextChanged)
        {
            if (this.coCanNext != 0)
            {
                this.CanNextChanged = onCanNextChanged;
                if (this.CanNextChanged != null)
                    this.CanNextChanged(this, this.canNext);
            }
        }

        internal void registerCanPreviousChanged(StateChangedEventHandler onCanPreviousChanged)
        {
            if (this.coCanPrevious != 0)
            {
                this.CanPreviousChanged = onCanPreviousChanged;
                if (this.CanPreviousChanged != null)
                    this.CanPreviousChanged(this, this.canPrevious);
            }
        }

        internal void registerCanRandomChanged(StateChangedEventHandler onCanRandomChanged)
        {
            if (this.coCanRandom != 0)
            {
                this.CanRandomChanged = onCanRandomChanged;
                if (this.CanRandomChanged != null)
                    this.CanRandomChanged(this, this.canRandom);
            }
        }

        internal void registerCanRepeatChanged(StateChangedEventHandler onCanRepeatChanged)
        {
            if (this.coCanRepeat != 0)
            {
                this.CanRepeatChanged = onCanRepeatChanged;
                if (this.CanRepeatChanged != null)
                    this.CanRepeatChanged(this, this.canRepeat);
            }
        }

        internal void registerMuteChanged(StateChangedEventHandler onMuteChanged)
        {
            if (this.coMuteRM != 0)
            {
                this.MuteChanged = onMuteChanged;
                if (this.MuteChanged != null)
                    this.MuteChanged(this, this.isMuted);
            }
        }

        /// <summary>
        /// The handler receives the int volume cached from coVolumeRM.
        /// </summary>
        internal void registerVolumeChanged(ValueChangedEventHandler onVolumeChanged)
        {
            if (this.coVolumeRM != 0)
            {
                this.VolumeChanged = onVolumeChanged;
                if (this.VolumeChanged != null)
                    this.VolumeChanged(this, this.volume);
            }
        }


        #endregion


        #region Tag operations

        /// <summary>
        /// A number of 0 or less writes nothing, so commands aimed at unconfigured tags do nothing
        /// without error. The default value 1 serves as a trigger for button-like tags.
        /// </summary>
        private void WriteTag(int co, float num = 1)
        {
            if (co > 0)
                CQuadEnvironment._item.writeTagNum(co, num);
        }

        /// <summary>
        /// The choice rests on the cached isPlaying: while playing it writes 1 to the pause tag,
        /// otherwise 1 to the play tag.
        /// </summary>
        internal void TogglePlay()
        {
            if (this.isPlaying)
                WriteTag(coPause, 1);
            else
                WriteTag(coPlay, 1);
        }

        /// <summary>
        /// These rely on WriteTag's &gt; 0 check instead of checking the tag number themselves.
        /// </summary>
        internal void Pause() => WriteTag(coPause, 1);
        internal void Stop() => WriteTag(coStop, 1);

        internal void Next()
        {
            if (this.coNext != 0)
                WriteTag(this.coNext, 1);
        }

        internal void Previous()
        {
            if (this.coPrevious != 0)
            {
                // When next and previous share one tag, the written value selects the direction.
                // Example: coNext = coPrevious = 30, so Next writes 1 and Previous writes 0 to tag
                // 30.
                if (this.coNext == this.coPrevious)
                    WriteTag(this.coPrevious, 0);
                else
                    WriteTag(this.coPrevious, 1);
            }
        }

        internal void VolumeUp()
        {
            if (this.coVolumeUp != 0)
                WriteTag(this.coVolumeUp, 1);
        }

        internal void VolumeDown()
        {
            if (this.coVolumeDown != 0)
            {
                // Same scheme as Previous: a shared up/down tag receives 1 for up and 0 for down.
                if (this.coVolumeDown == this.coVolumeUp)
                    WriteTag(this.coVolumeDown, 0);
                else
                    WriteTag(this.coVolumeDown, 1);
            }
        }

        internal void Volume(int value)
        {
            // Clamped to 0..100 before writing. Example: 130 writes 100, and -5 writes 0.
            if (value < 0)
                value = 0;
            else if (value > 100)
                value = 100;

            WriteTag(this.coVolume, value);
        }

        internal void ToggleMute()
        {
            // The command is the inverse of the cached state, and that requested state is also
            // saved for a later Mute(false).
            this.lastMuteState = !this.isMuted;
            WriteTag(this.coMute, this.isMuted ? 0 : 1);
        }

        internal void Mute(bool mute)
        {
            // Mute(true) saves the state it found and then forces mute. Mute(false) writes that
            // saved state back. Example: when unmuted, Mute(true) saves false and writes 1, then
            // Mute(false) writes 0. When already muted, both calls write 1, so the player stays
            // muted.
            if (mute)
            {
                this.lastMuteState = this.isMuted;
                WriteTag(this.coMute, 1);
            }
            else
                WriteTag(this.coMute, this.lastMuteState ? 1 : 0);
        }

        /// <summary>
        /// The playlist number itself is written as the tag value.
        /// </summary>
        internal void SelectPlaylist(int no) => WriteTag(this.coSelectPlayList, no);

        /// <summary>
        /// Each toggle writes the inverse of the state cached from the matching RM tag. When that
        /// RM tag is not configured the cache stays false, so every call writes 1.
        /// </summary>
        internal void ToggleRandom() => WriteTag(this.coRandom, this.isRandom ? 0 : 1);
        internal void ToggleSlaveMode() => WriteTag(this.coSlaveMode, this.isSlaveMode ? 0 : 1);
        internal void ToggleRepeat() => WriteTag(this.coRepeat, this.isRepeated ? 0 : 1);
        internal void TogglePower() => WriteTag(this.coPower, this.isPowerOn ? 0 : 1);

        #endregion
    }
}
