/*
 * Defines one configurable media-player item for the configuration editor. It builds the editing
 * grid with four field groups and holds one plugin link for each player command, each status value
 * and each metadata value. It saves and restores these as attributes of an XML "item" element. The
 * constructor creates every link and field, registers each link in the inherited Links table under
 * consecutive IDs, and sorts the fields into the groups that AppendFields hands to the grid. Two
 * flags drive the grid: SonosPlayer shows or hides the two slave-mode fields, and UseConnection
 * hides the switch, status and meta groups when set. LoadData and WriteData choose between two
 * layouts on UseConnection: a connection string plus the room, or the room plus one ID attribute
 * per link.
 */
#define TRACE
using de.cyteza.config_framework;
using de.cyteza.config_net.data;
using de.cyteza.config_net.data.type;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace hs_config_universalplayer
{
    // ReSharper disable once UnusedMember.Global
    public sealed class PlayerItem : CTagItem
    {
        // ------------------------------------------------------------------------------
        // Player - Fields
        // ------------------------------------------------------------------------------

        internal static int InstanceID;

        // Gruppen
        private CGridFieldGroup playerGroup;
        /// <summary>
        /// Holds the command fields together with the room name, connection state, playlist
        /// selection and slave-mode fields. ActivateTags shows and hides this group together with
        /// the status and meta groups.
        /// </summary>
        private CGridFieldGroup switchGroup;
        /// <summary>
        /// Holds the status feedback fields, including the playlist name and slave-mode feedback
        /// fields.
        /// </summary>
        private CGridFieldGroup statusGroup;
        /// <summary>
        /// Holds only the cover art, artist, album and title fields.
        /// </summary>
        private CGridFieldGroup metaGroup;

        // Felder
        private CGridFieldCheckbox sonosPlayerField;
        /// <summary>
        /// Checkbox paired with the UseStopButton property by its property-name string. It gets the
        /// same field ID as the other two checkboxes; see the constructor.
        /// </summary>
        private CGridFieldCheckbox useStopButtonField;
        /// <summary>
        /// Checkbox paired with the UseMuteOption property, with the same shared field ID as the
        /// other two checkboxes.
        /// </summary>
        private CGridFieldCheckbox useMuteOptionField;
        /// <summary>
        /// Room picker for the Room link. It sits in the player group, which ActivateTags never
        /// touches, so it stays visible in connection mode.
        /// </summary>
        private CGridFieldQuadClientRoom roomField;

        // Switch
        private CGridFieldCobject powerField;
        /// <summary>
        /// Power feedback field. Like every CGridFieldCobject field here, it is created without
        /// label text and labelled afterwards through Label.
        /// </summary>
        private CGridFieldCobject powerRMField;
        /// <summary>
        /// The command fields from play to repeat all go into the switch group.
        /// </summary>
        private CGridFieldCobject playField;
        private CGridFieldCobject pauseField;
        private CGridFieldCobject stopField;
        private CGridFieldCobject nextField;
        private CGridFieldCobject previousField;
        private CGridFieldCobject volumeUpField;
        private CGridFieldCobject volumeDownField;
        private CGridFieldCobject muteField;
        private CGridFieldCobject randomField;
        private CGridFieldCobject repeatField;

        // Status
        private CGridFieldCobject isPlayingField;
        /// <summary>
        /// The status fields from isPlaying to volumeRM all go into the status group.
        /// </summary>
        private CGridFieldCobject isPausedField;
        private CGridFieldCobject isStoppedField;
        private CGridFieldCobject canPlayField;
        private CGridFieldCobject canPauseField;
        private CGridFieldCobject canStopField;
        private CGridFieldCobject canNextField;
        private CGridFieldCobject canPreviousField;
        private CGridFieldCobject canRandomField;
        private CGridFieldCobject canRepeatField;
        private CGridFieldCobject muteRMField;
        private CGridFieldCobject randomRMField;
        private CGridFieldCobject repeatRMField;
        private CGridFieldCobject volumeRMField;
        /// <summary>
        /// slaveModeField and slaveModeRMField are the only fields that SonosPlayer toggles. The
        /// first is in the switch group and the second in the status group.
        /// </summary>
        private CGridFieldCobject slaveModeField;
        private CGridFieldCobject slaveModeRMField;

        // Meta
        private CGridFieldCobject coverArtField;
        private CGridFieldCobject artistField;
        private CGridFieldCobject albumField;
        private CGridFieldCobject titleField;
        private CGridFieldCobject playlistNameField;
        /// <summary>
        /// Placed in the switch group, while playlistNameField goes into the status group.
        /// </summary>
        private CGridFieldCobject selectPlaylistField;
        private CGridFieldCobject connectedField;
        /// <summary>
        /// Bound to the RoomName link and added first to the switch group, ahead of the connection
        /// field and the commands.
        /// </summary>
        private CGridFieldCobject roomNameFiled;
        
        /// <summary>
        /// Changed only through the SonosPlayer setter, so the slave-mode fields are re-toggled on
        /// every change.
        /// </summary>
        private bool sonosPlayer;
        /// <summary>
        /// Backing field for UseConnection. LoadData also writes it directly through TryParse's out
        /// parameter, and that write skips the setter.
        /// </summary>
        private bool useConnection;
        /// <summary>
        /// Set directly by the constructor and by TryParse in LoadData. No field visibility depends
        /// on it in this class.
        /// </summary>
        private bool useStopButton;
        /// <summary>
        /// Never assigned in the constructor, so it starts as false, the bool default.
        /// </summary>
        private bool useMuteOption;

        /// <summary>
        /// Passes 25 and the next value of the static InstanceID counter to the base constructor.
        /// The counter is shared by all instances and is incremented before use, so the first item
        /// gets 1 and the second gets 2. Nothing in this class resets or decrements it.
        /// </summary>
        public PlayerItem(string name = null)
            : base(25, ++InstanceID)
        {
            // Only a null name falls back to the translated player label. An empty string is kept
            // as given.
            this.Name = name ?? CQConfig.FW.Translate("#1-25.player");

            // Gruppen
            this.playerGroup = new CGridFieldGroup(this.ItemID + 1, CQConfig.FW.Translate("#1-25.player"), true);
            // Group IDs are ItemID plus 1 to 4. For an ItemID of 500, the player, switch, status
            // and meta groups get 501, 502, 503 and 504.
            this.switchGroup = new CGridFieldGroup(this.ItemID + 2, CQConfig.FW.Translate("#1-25.switch"), true);
            // The status and meta groups pass false as the third argument, while the player and
            // switch groups pass true.
            this.statusGroup = new CGridFieldGroup(this.ItemID + 3, CQConfig.FW.Translate("#1-25.status"), false);
            this.metaGroup = new CGridFieldGroup(this.ItemID + 4, CQConfig.FW.Translate("#1-25.meta"), false);

            // General Field
            int parity;
            // LinkID is advanced once, and CalculateFieldID turns it into the starting ID kept in
            // parity. The three checkboxes all reuse that ID. Every link after them takes the next
            // value through ++parity. Example: if CalculateFieldID returns 100, the checkboxes get
            // 100, Room 101, Power 102 and PowerRM 103, and the 37 links end at 137 with RoomName.
            this.sonosPlayerField = new CGridFieldCheckbox(parity = this.CalculateFieldID(++this.LinkID),
                CQConfig.FW.Translate("#1-25.sonosPlayer"),
                CQConfig.FW.Translate("#1-25.sonosPlayer.info"), this, "SonosPlayer");

            // Reuses parity without incrementing it, so this checkbox has the same ID as the Sonos
            // checkbox. The string matches the UseStopButton property name.
            this.useStopButtonField = new CGridFieldCheckbox(parity,
                CQConfig.FW.Translate("#1-25.useStopButton"),
                CQConfig.FW.Translate("#1-25.useStopButton.info"), this, "UseStopButton");

            // Third checkbox on the same ID. The string matches the UseMuteOption property name.
            this.useMuteOptionField = new CGridFieldCheckbox(parity,
                CQConfig.FW.Translate("#1-25.useMuteOption"),
                CQConfig.FW.Translate("#1-25.useMuteOption.info"), this, "UseMuteOption");

            // Each link is stored in the inherited Links table at the pre-incremented parity, and
            // its field is built with that same value. This keeps the table index and the field ID
            // paired. Reordering these blocks shifts the index of every later link.
            this.Room = new CPluginLinkQuadClientRoom();
            this.Links[++parity] = this.Room;
            this.roomField = new CGridFieldQuadClientRoom(parity, null, null, this, "Room");
            // The field is created with null label and info text. Label then supplies the
            // translation keys together with the item and the link.
            this.roomField.Label("#1-25.room", "#1-25.room.info", this, this.Room);

            // Clears the inherited Tag1 link and its field. AppendFields never adds a Tag1 field,
            // so only the links declared below are edited.
            this.Tag1 = null;
            this.Tag1Field = null;

            // Switch
            this.Power = new CPluginLinkCObject();
            this.Links[++parity] = this.Power;
            this.powerField = new CGridFieldCobject(parity, null, null, this, "Power");
            this.powerField.Label("#1-25.power", "#1-25.power.info", this, this.Power);

            // Power feedback link. It goes into the player group next to Power, not into the
            // status group with the other feedback links.
            this.PowerRM = new CPluginLinkCObject();
            this.Links[++parity] = this.PowerRM;
            this.powerRMField = new CGridFieldCobject(parity, null, null, this, "PowerRM");
            this.powerRMField.Label("#1-25.power_rm", "#1-25.power_rm.info", this, this.PowerRM);


            // The command links from Play to Repeat take the next ten IDs in this order. With the
            // example start of 100, they run from 104 to 113.
            this.Play = new CPluginLinkCObject();
            this.Links[++parity] = this.Play;
            this.playField = new CGridFieldCobject(parity, null, null, this, "Play");
            this.playField.Label("#1-25.play", "#1-25.play.info", this, this.Play);

            this.Pause = new CPluginLinkCObject();
            this.Links[++parity] = this.Pause;
            this.pauseField = new CGridFieldCobject(parity, null, null, this, "Pause");
            this.pauseField.Label("#1-25.pause", "#1-25.pause.info", this, this.Pause);

            this.Stop = new CPluginLinkCObject();
            this.Links[++parity] = this.Stop;
            this.stopField = new CGridFieldCobject(parity, null, null, this, "Stop");
            this.stopField.Label("#1-25.stop", "#1-25.stop.info", this, this.Stop);

            this.Next = new CPluginLinkCObject();
            this.Links[++parity] = this.Next;
            this.nextField = new CGridFieldCobject(parity, null, null, this, "Next");
            this.nextField.Label("#1-25.next", "#1-25.next.info", this, this.Next);

            this.Previous = new CPluginLinkCObject();
            this.Links[++parity] = this.Previous;
            this.previousField = new CGridFieldCobject(parity, null, null, this, "Previous");
            this.previousField.Label("#1-25.previous", "#1-25.previous.info", this, this.Previous);

            this.VolumeUp = new CPluginLinkCObject();
            this.Links[++parity] = this.VolumeUp;
            this.volumeUpField = new CGridFieldCobject(parity, null, null, this, "VolumeUp");
            this.volumeUpField.Label("#1-25.volumeUp", "#1-25.volumeUp.info", this, this.VolumeUp);

            this.VolumeDown = new CPluginLinkCObject();
            this.Links[++parity] = this.VolumeDown;
            this.volumeDownField = new CGridFieldCobject(parity, null, null, this, "VolumeDown");
            this.volumeDownField.Label("#1-25.volumeDown", "#1-25.volumeDown.info", this, this.VolumeDown);

            this.Mute = new CPluginLinkCObject();
            this.Links[++parity] = this.Mute;
            this.muteField = new CGridFieldCobject(parity, null, null, this, "Mute");
            this.muteField.Label("#1-25.mute", "#1-25.mute.info", this, this.Mute);


            this.Random = new CPluginLinkCObject();
            this.Links[++parity] = this.Random;
            this.randomField = new CGridFieldCobject(parity, null, null, this, "Random");
            this.randomField.Label("#1-25.random", "#1-25.random.info", this, this.Random);

            this.Repeat = new CPluginLinkCObject();
            this.Links[++parity] = this.Repeat;
            this.repeatField = new CGridFieldCobject(parity, null, null, this, "Repeat");
            this.repeatField.Label("#1-25.repeat", "#1-25.repeat.info", this, this.Repeat);

            // Status
            this.IsPlaying = new CPluginLinkCObject();
            // The status links from IsPlaying to VolumeRM take 114 to 127 in the example
            // numbering.
            this.Links[++parity] = this.IsPlaying;
            this.isPlayingField = new CGridFieldCobject(parity, null, null, this, "IsPlaying");
            this.isPlayingField.Label("#1-25.isPlaying", "#1-25.isPlaying.info", this, this.IsPlaying);

            this.IsPaused = new CPluginLinkCObject();
            this.Links[++parity] = this.IsPaused;
            this.isPausedField = new CGridFieldCobject(parity, null, null, this, "IsPaused");
            this.isPausedField.Label("#1-25.isPaused", "#1-25.isPaused.info", this, this.IsPaused);

            this.IsStopped = new CPluginLinkCObject();
            this.Links[++parity] = this.IsStopped;
            this.isStoppedField = new CGridFieldCobject(parity, null, null, this, "IsStopped");
            this.isStoppedField.Label("#1-25.isStopped", "#1-25.isStopped.info", this, this.IsStopped);

            this.CanPlay = new CPluginLinkCObject();
            this.Links[++parity] = this.CanPlay;
            this.canPlayField = new CGridFieldCobject(parity, null, null, this, "CanPlay");
            this.canPlayField.Label("#1-25.canPlay", "#1-25.canPlay.info", this, this.CanPlay);

            this.CanPause = new CPluginLinkCObject();
            this.Links[++parity] = this.CanPause;
            this.canPauseField = new CGridFieldCobject(parity, null, null, this, "CanPause");
            this.canPauseField.Label("#1-25.canPause", "#1-25.canPause.info", this, this.CanPause);

            this.CanStop = new CPluginLinkCObject();
            this.Links[++parity] = this.CanStop;
            this.canStopField = new CGridFieldCobject(parity, null, null, this, "CanStop");
            this.canStopField.Label("#1-25.canStop", "#1-25.canStop.info", this, this.CanStop);

            this.CanNext = new CPluginLinkCObject();
            this.Links[++parity] = this.CanNext;
            this.canNextField = new CGridFieldCobject(parity, null, null, this, "CanNext");
            this.canNextField.Label("#1-25.canNext", "#1-25.canNext.info", this, this.CanNext);

            this.CanPrevious = new CPluginLinkCObject();
            this.Links[++parity] = this.CanPrevious;
            this.canPreviousField = new CGridFieldCobject(parity, null, null, this, "CanPrevious");
            this.canPreviousField.Label("#1-25.canPrevious", "#1-25.canPrevious.info", this, this.CanPrevious);

            this.CanRandom = new CPluginLinkCObject();
            this.Links[++parity] = this.CanRandom;
            this.canRandomField = new CGridFieldCobject(parity, null, null, this, "CanRandom");
            this.canRandomField.Label("#1-25.canRandom", "#1-25.canRandom.info", this, this.CanRandom);

            this.CanRepeat = new CPluginLinkCObject();
            this.Links[++parity] = this.CanRepeat;
            this.canRepeatField = new CGridFieldCobject(parity, null, null, this, "CanRepeat");
            this.canRepeatField.Label("#1-25.canRepeat", "#1-25.canRepeat.info", this, this.CanRepeat);

            this.MuteRM = new CPluginLinkCObject();
            this.Links[++parity] = this.MuteRM;
            this.muteRMField = new CGridFieldCobject(parity, null, null, this, "MuteRM");
            this.muteRMField.Label("#1-25.muteRM", "#1-25.muteRM.info", this, this.MuteRM);

            this.RandomRM = new CPluginLinkCObject();
            this.Links[++parity] = this.RandomRM;
            this.randomRMField = new CGridFieldCobject(parity, null, null, this, "RandomRM");
            this.randomRMField.Label("#1-25.randomRM", "#1-25.randomRM.info", this, this.RandomRM);

            this.RepeatRM = new CPluginLinkCObject();
            this.Links[++parity] = this.RepeatRM;
            this.repeatRMField = new CGridFieldCobject(parity, null, null, this, "RepeatRM");
            this.repeatRMField.Label("#1-25.repeatRM", "#1-25.repeatRM.info", this, this.RepeatRM);

            this.VolumeRM = new CPluginLinkCObject();
            this.Links[++parity] = this.VolumeRM;
            this.volumeRMField = new CGridFieldCobject(parity, null, null, this, "VolumeRM");
            this.volumeRMField.Label("#1-25.volumeRM", "#1-25.volumeRM.info", this, this.VolumeRM);

            // Sonos
            this.SlaveMode = new CPluginLinkCObject();
            // SlaveMode and SlaveModeRM follow at 128 and 129. They are always created;
            // SonosPlayer only controls whether their fields are enabled and visible.
            this.Links[++parity] = this.SlaveMode;
            this.slaveModeField = new CGridFieldCobject(parity, null, null, this, "SlaveMode");
            this.slaveModeField.Label("#1-25.slaveMode", "#1-25.slaveMode.info", this, this.SlaveMode);

            this.SlaveModeRM = new CPluginLinkCObject();
            this.Links[++parity] = this.SlaveModeRM;
            this.slaveModeRMField = new CGridFieldCobject(parity, null, null, this, "SlaveModeRM");
            this.slaveModeRMField.Label("#1-25.slaveModeRM", "#1-25.slaveModeRM.info", this, this.SlaveModeRM);

            // Meta
            this.CoverArtURL = new CPluginLinkCObject();
            // CoverArtURL through RoomName close the range at 130 to 137 in the example numbering.
            this.Links[++parity] = this.CoverArtURL;
            this.coverArtField = new CGridFieldCobject(parity, null, null, this, "CoverArtURL");
            this.coverArtField.Label("#1-25.coverArtURL", "#1-25.coverArtURL.info", this, this.CoverArtURL);

            this.Artist = new CPluginLinkCObject();
            this.Links[++parity] = this.Artist;
            this.artistField = new CGridFieldCobject(parity, null, null, this, "Artist");
            this.artistField.Label("#1-25.artist", "#1-25.artist.info", this, this.Artist);

            this.Album = new CPluginLinkCObject();
            this.Links[++parity] = this.Album;
            this.albumField = new CGridFieldCobject(parity, null, null, this, "Album");
            this.albumField.Label("#1-25.album", "#1-25.album.info", this, this.Album);

            this.Title = new CPluginLinkCObject();
            this.Links[++parity] = this.Title;
            this.titleField = new CGridFieldCobject(parity, null, null, this, "Title");
            this.titleField.Label("#1-25.title", "#1-25.title.info", this, this.Title);

            this.PlaylistName = new CPluginLinkCObject();
            this.Links[++parity] = this.PlaylistName;
            this.playlistNameField = new CGridFieldCobject(parity, null, null, this, "PlaylistName");
            this.playlistNameField.Label("#1-25.playlistname", "#1-25.playlistname.info", this, this.PlaylistName);

            this.SelectPlaylist = new CPluginLinkCObject();
            this.Links[++parity] = this.SelectPlaylist;
            this.selectPlaylistField = new CGridFieldCobject(parity, null, null, this, "SelectPlaylist");
            this.selectPlaylistField.Label("#1-25.selectplaylist", "#1-25.selectplaylist.info", this, this.SelectPlaylist);

            this.Connected = new CPluginLinkCObject();
            this.Links[++parity] = this.Connected;
            this.connectedField = new CGridFieldCobject(parity, null, null, this, "Connected");
            this.connectedField.Label("#1-25.connected", "#1-25.connected.info", this, this.Connected);

            this.RoomName = new CPluginLinkCObject();
            this.Links[++parity] = this.RoomName;
            this.roomNameFiled = new CGridFieldCobject(parity, null, null, this, "RoomName");
            this.roomNameFiled.Label("#1-25.roomname", "#1-25.roomname.info", this, this.RoomName);

            // Gruppen befuellen:
            // Player
            this.playerGroup.Add(this.sonosPlayerField);
            // The player group gets the three checkboxes, the room picker and both power fields.
            // ActivateTags never touches this group, so these fields stay visible in connection
            // mode.
            this.playerGroup.Add(this.useStopButtonField);
            this.playerGroup.Add(this.useMuteOptionField);
            this.playerGroup.Add(this.roomField);
            this.playerGroup.Add(this.powerField);
            this.playerGroup.Add(this.powerRMField);

            // Switch
            this.switchGroup.Add(this.roomNameFiled);
            // The switch group opens with the room name and connection fields before the command
            // fields. The slave-mode field is added last.
            this.switchGroup.Add(this.connectedField);
            this.switchGroup.Add(this.playField);
            this.switchGroup.Add(this.pauseField);
            this.switchGroup.Add(this.stopField);
            this.switchGroup.Add(this.nextField);
            this.switchGroup.Add(this.previousField);
            this.switchGroup.Add(this.volumeUpField);
            this.switchGroup.Add(this.volumeDownField);
            this.switchGroup.Add(this.muteField);
            this.switchGroup.Add(this.randomField);
            this.switchGroup.Add(this.repeatField);
            this.switchGroup.Add(this.selectPlaylistField);
            // Sonos
            this.switchGroup.Add(this.slaveModeField);


            // Status
            this.statusGroup.Add(this.isPlayingField);
            // The playlist name field and the slave-mode feedback field are also added to this
            // group, after the volume feedback field.
            this.statusGroup.Add(this.isPausedField);
            this.statusGroup.Add(this.isStoppedField);
            this.statusGroup.Add(this.canPlayField);
            this.statusGroup.Add(this.canPauseField);
            this.statusGroup.Add(this.canStopField);
            this.statusGroup.Add(this.canNextField);
            this.statusGroup.Add(this.canPreviousField);
            this.statusGroup.Add(this.canRandomField);
            this.statusGroup.Add(this.canRepeatField);
            this.statusGroup.Add(this.muteRMField);
            this.statusGroup.Add(this.randomRMField);
            this.statusGroup.Add(this.repeatRMField);
            this.statusGroup.Add(this.volumeRMField);
            this.statusGroup.Add(this.playlistNameField);
            // Sonos
            this.statusGroup.Add(this.slaveModeRMField);
            
            // Meta
            this.metaGroup.Add(this.coverArtField);
            // Only four fields go into the meta group. The connection and room name fields were
            // put into the switch group.
            this.metaGroup.Add(this.artistField);
            this.metaGroup.Add(this.albumField);
            this.metaGroup.Add(this.titleField);

            // Default Einstellungen
            this.SonosPlayer = true;
            // The defaults run last because the setters reach into the fields created above. The
            // SonosPlayer assignment calls ActivateSonosTags on the slave-mode fields, and this
            // assignment calls ActivateTags on the groups. Moved earlier, either call would meet
            // null fields. useStopButton is set on its backing field, which has the same effect as
            // its plain setter.
            this.UseConnection = false;
            this.useStopButton = false;
        }

        // ------------------------------------------------------------------------------
        // Player - Properties
        // ------------------------------------------------------------------------------
        public CPluginLinkQuadClientRoom Room { get; set; }

        // Switch
        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Power { get; set; }

        /// <summary>
        /// Room has no COType or Validation attribute. Every CObject link has both, all with
        /// LevelAOk validation. VolumeRM alone uses Format1, SelectPlaylist FormatX, the text links
        /// FormatS, and the rest Format0.
        /// </summary>
        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject PowerRM { get; set; }


        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Play { get; set; }
    

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Pause { get; set; }
        
        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Stop { get; set; }
        

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Next { get; set; }
        

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Previous { get; set; }
       

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject VolumeUp { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject VolumeDown { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Mute { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Random { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Repeat { get; set; }

        // Status
        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject IsPlaying { get; set; }
        
        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject IsPaused { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject IsStopped { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject CanPlay { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject CanPause { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject CanStop { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject CanNext { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject CanPrevious { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject CanRandom { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject CanRepeat { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject MuteRM { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject RandomRM { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject RepeatRM { get; set; }

        /// <summary>
        /// The only link typed Format1. All other status links use Format0.
        /// </summary>
        [COType(COFormatType.Format1)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject VolumeRM { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject SlaveMode { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject SlaveModeRM { get; set; }

        // Meta
        [COType(COFormatType.FormatS)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject CoverArtURL { get; set; }

        [COType(COFormatType.FormatS)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Artist { get; set; }

        [COType(COFormatType.FormatS)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Album { get; set; }

        [COType(COFormatType.FormatS)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Title { get; set; }

        [COType(COFormatType.FormatS)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject PlaylistName { get; set; }

        /// <summary>
        /// The only link typed FormatX.
        /// </summary>
        [COType(COFormatType.FormatX)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject SelectPlaylist { get; set; }

        [COType(COFormatType.Format0)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject Connected { get; set; }

        [COType(COFormatType.FormatS)]
        [Validation(Validation.Level.LevelAOk)]
        public CPluginLinkCObject RoomName { get; set; }


        /// <summary>
        /// Used only in connection mode: LoadData reads it and WriteData writes it only when
        /// UseConnection is true. Nothing in this class checks it for null or empty.
        /// </summary>
        public string Connection { get; set; }

        /// <summary>
        /// Assigning this re-applies the slave-mode field state even when the value does not
        /// change.
        /// </summary>
        public bool SonosPlayer
        {
            get
            {
                return this.sonosPlayer;
            }
            set
            {
                this.sonosPlayer = value;
                this.ActivateSonosTags(value);
            }
        }

        /// <summary>
        /// The flag is inverted when passed on. True disables and hides the switch, status and meta
        /// groups, and false enables and shows them. Setting it clears no link, so IDs entered
        /// earlier stay in memory, but WriteData skips them in connection mode.
        /// </summary>
        public bool UseConnection
        {
            get
            {
                return this.useConnection;
            }
            set
            {
                this.useConnection = value;
                this.ActivateTags(!value);
            }
        }
        /// <summary>
        /// A plain stored flag with no effect on the grid in this class. It is only saved and
        /// restored.
        /// </summary>
        public bool UseStopButton
        {
            get { return this.useStopButton; }
            set { this.useStopButton = value; }
        }

        /// <summary>
        /// A plain stored flag, like UseStopButton, that is only saved and restored.
        /// </summary>
        public bool UseMuteOption
        {
            get { return this.useMuteOption; }
            set { this.useMuteOption = value; }
        }

        // ------------------------------------------------------------------------------
        // Player - Methoden
        // ------------------------------------------------------------------------------
        public override void AppendFields(CGridFields fields)
        {
            // Fields are appended in a fixed order: the inherited name field, then the player,
            // switch, status and meta groups. In connection mode the three other groups are still
            // appended; only their Visible and Enabled flags differ.
            fields.Title = CQConfig.FW.Translate("#1-25.player");
            fields.Fields.Add(this.NameField);
            fields.Fields.Add(this.playerGroup);
            fields.Fields.Add(this.switchGroup);
            fields.Fields.Add(this.statusGroup);
            fields.Fields.Add(this.metaGroup);
        }

        /// <summary>
        /// Appends every non-null link to the caller's list without clearing it, so two calls with
        /// one list add each link twice. The order differs from the constructor's: SlaveMode
        /// follows Repeat, SlaveModeRM comes before VolumeRM, SelectPlaylist comes before
        /// PlaylistName, and Room is last. Links are reported regardless of UseConnection.
        /// </summary>
        public override void GetLinks(ref List<CPluginLink> links)
        {
            if (this.Power != null)
            {
                links.Add(this.Power);
            }
            if (this.PowerRM != null)
            {
                links.Add(this.PowerRM);
            }
            if (this.Play != null)
            {
                links.Add(this.Play);
            }
            if (this.Pause != null)
            {
                links.Add(this.Pause);
            }
            if (this.Stop != null)
            {
                links.Add(this.Stop);
            }
            if (this.Next != null)
            {
                links.Add(this.Next);
            }
            if (this.Previous != null)
            {
                links.Add(this.Previous);
            }
            if (this.VolumeUp != null)
            {
                links.Add(this.VolumeUp);
            }
            if (this.VolumeDown != null)
            {
                links.Add(this.VolumeDown);
            }
            if (this.Mute != null)
            {
                links.Add(this.Mute);
            }
            if (this.Random != null)
            {
                links.Add(this.Random);
            }
            if (this.Repeat != null)
            {
                links.Add(this.Repeat);
            }

            // Reported even when SonosPlayer is false; only its field is hidden then.
            if (this.SlaveMode != null)
            {
                links.Add(this.SlaveMode);
            }

            if (this.IsPlaying != null)
            {
                links.Add(this.IsPlaying);
            }
            if (this.IsPaused != null)
            {
                links.Add(this.IsPaused);
            }
            if (this.IsStopped != null)
            {
                links.Add(this.IsStopped);
            }
            if (this.CanPlay != null)
            {
                links.Add(this.CanPlay);
            }
            if (this.CanPause != null)
            {
                links.Add(this.CanPause);
            }
            if (this.CanStop != null)
            {
                links.Add(this.CanStop);
            }
            if (this.CanNext != null)
            {
                links.Add(this.CanNext);
            }
            if (this.CanPrevious != null)
            {
                links.Add(this.CanPrevious);
            }
            if (this.CanRandom != null)
            {
                links.Add(this.CanRandom);
            }
            if (this.CanRepeat != null)
            {
                links.Add(this.CanRepeat);
            }
            if (this.MuteRM != null)
            {
                links.Add(this.MuteRM);
            }
           
            if (this.RandomRM != null)
            {
                links.Add(this.RandomRM);
            }
            if (this.RepeatRM != null)
            {
                links.Add(this.RepeatRM);
            }

            if (this.SlaveModeRM != null)
            {
                links.Add(this.SlaveModeRM);
            }
            if (this.VolumeRM != null)
            {
                links.Add(this.VolumeRM);
            }
            if (this.CoverArtURL != null)
            {
                links.Add(this.CoverArtURL);
            }
            if (this.Artist != null)
            {
                links.Add(this.Artist);
            }
            if (this.Album != null)
            {
                links.Add(this.Album);
            }
            if (this.Title != null)
            {
                links.Add(this.Title);
            }
            if (this.SelectPlaylist != null)
            {
                links.Add(this.SelectPlaylist);
            }
            if (this.PlaylistName != null)
            {
                links.Add(this.PlaylistName);
            }
            if (this.Connected != null)
            {
                links.Add(this.Connected);
            }
            if (this.RoomName != null)
            {
                links.Add(this.RoomName);
            }
            // Room is reported last, after all CObject links.
            if (this.Room != null)
            {
                links.Add(this.Room);
            }
        }

        
        /// <summary>
        /// The base class reads from the current element first; this item's flags and links are
        /// then read from the same element.
        /// </summary>
        public override void LoadData(System.Xml.XmlReader xml)
        {
            base.LoadData(xml);
            

            bool sonos;
            // The Sonos flag is parsed into a local, so the backing field changes only through the
            // setter. A missing or unreadable attribute leaves the current value, which is true
            // for a fresh item.
            if (bool.TryParse(xml.GetAttribute("sonosPlayer"), out sonos))
            {
                this.SonosPlayer = sonos;
            }
            // TryParse writes straight into useConnection. If the attribute is missing or not a
            // valid boolean string, it sets the field to false and the setter is not called, so
            // the groups keep their previous visibility. On success, the setter is called with the
            // parsed value to update the groups.
            if (bool.TryParse(xml.GetAttribute("useConnection"), out this.useConnection))
            {
                this.UseConnection = this.useConnection;
            }
            // Same pattern as useConnection. Since this setter only stores the value, the
            // reassignment changes nothing further, and a missing attribute leaves false in the
            // field.
            if (bool.TryParse(xml.GetAttribute("useStopButton"), out this.useStopButton))
            {
                this.UseStopButton = this.useStopButton;
            }
            // Same as useStopButton: a failed parse leaves false in useMuteOption.
            if (bool.TryParse(xml.GetAttribute("useMuteOption"), out this.useMuteOption))
            {
                this.UseMuteOption = this.useMuteOption;
            }

            // The branch depends on the flag just read. Connection mode reads only the connection
            // string and the room link and ignores any co attributes present.
            if (this.UseConnection)
            {
                this.Connection = xml.GetAttribute("connection");
                // The fourth argument true is passed only for the room link, in both branches.
                CBaseItem.LoadLink(this.Room, xml, "roomid", true);
            }
            else
            {
                // Each link is read from the attribute named after it with a co prefix. These
                // names must match the ones WriteData writes, or a saved link is not restored.
                CBaseItem.LoadLink(this.Power, xml, "coPower");
                CBaseItem.LoadLink(this.PowerRM, xml, "coPowerRM");

                CBaseItem.LoadLink(this.Play, xml, "coPlay");
                CBaseItem.LoadLink(this.Pause, xml, "coPause");
                CBaseItem.LoadLink(this.Stop, xml, "coStop");
                CBaseItem.LoadLink(this.Next, xml, "coNext");
                CBaseItem.LoadLink(this.Previous, xml, "coPrevious");

                CBaseItem.LoadLink(this.VolumeUp, xml, "coVolumeUp");
                CBaseItem.LoadLink(this.VolumeDown, xml, "coVolumeDown");
                CBaseItem.LoadLink(this.Mute, xml, "coMute");
                CBaseItem.LoadLink(this.Random, xml, "coRandom");
                CBaseItem.LoadLink(this.Repeat, xml, "coRepeat");
                CBaseItem.LoadLink(this.SlaveMode, xml, "coSlaveMode");

                CBaseItem.LoadLink(this.IsPlaying, xml, "coIsPlaying");
                CBaseItem.LoadLink(this.IsPaused, xml, "coIsPaused");
                CBaseItem.LoadLink(this.IsStopped, xml, "coIsStopped");
                CBaseItem.LoadLink(this.CanPlay, xml, "coCanPlay");
                CBaseItem.LoadLink(this.CanPause, xml, "coCanPause");
                CBaseItem.LoadLink(this.CanStop, xml, "coCanStop");
                CBaseItem.LoadLink(this.CanNext, xml, "coCanNext");
                CBaseItem.LoadLink(this.CanPrevious, xml, "coCanPrevious");
                CBaseItem.LoadLink(this.CanRandom, xml, "coCanRandom");
                CBaseItem.LoadLink(this.CanRepeat, xml, "coCanRepeat");
                CBaseItem.LoadLink(this.MuteRM, xml, "coMuteRM");
                CBaseItem.LoadLink(this.RandomRM, xml, "coRandomRM");
                CBaseItem.LoadLink(this.RepeatRM, xml, "coRepeatRM");
                CBaseItem.LoadLink(this.SlaveModeRM, xml, "coSlaveModeRM");
                CBaseItem.LoadLink(this.VolumeRM, xml, "coVolumeRM");
                CBaseItem.LoadLink(this.CoverArtURL, xml, "coCoverArtURL");
                CBaseItem.LoadLink(this.Artist, xml, "coArtist");
                CBaseItem.LoadLink(this.Album, xml, "coAlbum");
                CBaseItem.LoadLink(this.Title, xml, "coTitle");
                CBaseItem.LoadLink(this.PlaylistName, xml, "coPlaylistName");
                CBaseItem.LoadLink(this.SelectPlaylist, xml, "coSelectPlaylist");
                CBaseItem.LoadLink(this.Connected, xml, "coConnected");
                CBaseItem.LoadLink(this.RoomName, xml, "coRoomName");
                // The room link is read in both branches with the same roomid attribute.
                CBaseItem.LoadLink(this.Room, xml, "roomid", true);
            }
        }

        /// <summary>
        /// Writes its own complete item element, name included, and does not call the base method.
        /// The boolean flags are written with ToString as "True" or "False", which bool.TryParse in
        /// LoadData accepts.
        /// </summary>
        public override void WriteData(System.Xml.XmlWriter xml)
        {
            xml.WriteStartElement("item");
            xml.WriteAttributeString("name", this.Name);
            xml.WriteAttributeString("sonosPlayer", this.sonosPlayer.ToString());
            xml.WriteAttributeString("useConnection", this.useConnection.ToString());
            xml.WriteAttributeString("useStopButton", this.useStopButton.ToString());
            xml.WriteAttributeString("useMuteOption", this.useMuteOption.ToString());
            // roomid is written in both modes, before the branch, so Room must be non-null here
            // even though GetLinks skips a null Room.
            xml.WriteAttributeString("roomid", this.Room.ID.ToString());

            if (this.UseConnection == true)
            {
                // Connection mode writes only the connection string besides the flags and room, so
                // the link IDs are not saved.
                xml.WriteAttributeString("connection", this.Connection);
            }
            else
            {
                // Each link's ID is read without a null check, so every link property must be
                // non-null when saving outside connection mode.
                xml.WriteAttributeString("coPower", this.Power.ID.ToString());
                xml.WriteAttributeString("coPowerRM", this.PowerRM.ID.ToString());

                xml.WriteAttributeString("coPlay", this.Play.ID.ToString());
                xml.WriteAttributeString("coPause", this.Pause.ID.ToString());
                xml.WriteAttributeString("coStop", this.Stop.ID.ToString());
                xml.WriteAttributeString("coNext", this.Next.ID.ToString());
                xml.WriteAttributeString("coPrevious", this.Previous.ID.ToString());

                xml.WriteAttributeString("coVolumeUp", this.VolumeUp.ID.ToString());
                xml.WriteAttributeString("coVolumeDown", this.VolumeDown.ID.ToString());
                xml.WriteAttributeString("coMute", this.Mute.ID.ToString());
                xml.WriteAttributeString("coRandom", this.Random.ID.ToString());
                xml.WriteAttributeString("coRepeat", this.Repeat.ID.ToString());
                xml.WriteAttributeString("coSlaveMode", this.SlaveMode.ID.ToString());
                // Written here next to the commands, while LoadData reads it among the status
                // links. Both use the same attribute name.
                xml.WriteAttributeString("coSlaveModeRM", this.SlaveModeRM.ID.ToString());

                xml.WriteAttributeString("coIsPlaying", this.IsPlaying.ID.ToString());
                xml.WriteAttributeString("coIsPaused", this.IsPaused.ID.ToString());
                xml.WriteAttributeString("coIsStopped", this.IsStopped.ID.ToString());
                xml.WriteAttributeString("coCanPlay", this.CanPlay.ID.ToString());
                xml.WriteAttributeString("coCanPause", this.CanPause.ID.ToString());
                xml.WriteAttributeString("coCanStop", this.CanStop.ID.ToString());
                xml.WriteAttributeString("coCanNext", this.CanNext.ID.ToString());
                xml.WriteAttributeString("coCanPrevious", this.CanPrevious.ID.ToString());
                xml.WriteAttributeString("coCanRandom", this.CanRandom.ID.ToString());
                xml.WriteAttributeString("coCanRepeat", this.CanRepeat.ID.ToString());
                xml.WriteAttributeString("coMuteRM", this.MuteRM.ID.ToString());
                xml.WriteAttributeString("coRandomRM", this.RandomRM.ID.ToString());
                xml.WriteAttributeString("coRepeatRM", this.RepeatRM.ID.ToString());
                xml.WriteAttributeString("coVolumeRM", this.VolumeRM.ID.ToString());

                xml.WriteAttributeString("coCoverArtURL", this.CoverArtURL.ID.ToString());
                xml.WriteAttributeString("coArtist", this.Artist.ID.ToString());
                xml.WriteAttributeString("coAlbum", this.Album.ID.ToString());
                xml.WriteAttributeString("coTitle", this.Title.ID.ToString());
                xml.WriteAttributeString("coPlaylistName", this.PlaylistName.ID.ToString());
                xml.WriteAttributeString("coSelectPlaylist", this.SelectPlaylist.ID.ToString());
                xml.WriteAttributeString("coConnected", this.Connected.ID.ToString());
                xml.WriteAttributeString("coRoomName", this.RoomName.ID.ToString());
            }
            // Both branches end here, closing the item element opened at the start.
            xml.WriteEndElement();
        }
        /// <summary>
        /// Enables and shows, or disables and hides, the switch, status and meta groups together.
        /// The player group with the room and power fields is never touched. Called only from the
        /// UseConnection setter, with the inverted flag.
        /// </summary>
        private void ActivateTags(bool enable)
        {
            this.switchGroup.Enabled = enable;
            this.switchGroup.Visible = enable;
            this.statusGroup.Enabled = enable;
            this.statusGroup.Visible = enable;
            this.metaGroup.Enabled = enable;
            this.metaGroup.Visible = enable;
        }

        /// <summary>
        /// Toggles only the two slave-mode fields. Their links stay in Links and in the GetLinks
        /// output, and are saved outside connection mode whatever the flag.
        /// </summary>
        private void ActivateSonosTags(bool enable)
        {
            this.slaveModeField.Enabled = enable;
            this.slaveModeField.Visible = enable;
            this.slaveModeRMField.Enabled = enable;
            this.slaveModeRMField.Visible = enable;
        }
    }
}
