/*
 * Holds one room read from project XML: its caption, identifiers, user-group bits, background
 * image and per-client visibility flags, plus per-device settings for the devices placed in it.
 * Read takes the reader at the room element and copies the room's attributes into the fields. It
 * then walks the following nodes and records each roomdevice element into the dictionaries keyed
 * by device ID. The dictionaries keyed by Device objects are created empty by the constructor, and
 * Read does not fill them. GetRoomByID looks a room up in a collection by its ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Velvalin.Datatypes
{
    public class Room
    {
        /// <summary>
        /// Read passes these fields directly as out arguments to TryParse, which properties could
        /// not take.
        /// </summary>
        private long id, floorID, userGroups;
        private bool isVisible;
        private bool visibleInAndroid, visibleInIPhone, visibleInQC, visibleInNCP;

        /// <summary>
        /// Every visibility flag starts true, the same value Read falls back to when an attribute
        /// is missing or not a boolean. All dictionaries start empty but non-null.
        /// </summary>
        public Room()
        {
            this.DeviceIDsToID = new Dictionary<Int64, Int64>();
            this.DevicesToID = new Dictionary<Device, Int64>();
            this.DeviceIDsToUsergroup = new Dictionary<Int64, Int64>();
            this.DevicesToUsergroup = new Dictionary<Device, Int64>();
            this.DeviceIDsToCaption = new Dictionary<Int64, string>();
            this.DevicesToCaption = new Dictionary<Device, string>();
            this.DeviceIDsToQCVisibility = new Dictionary<Int64, bool>();
            this.DevicesToQCVisibility = new Dictionary<Device, bool>();
            this.DeviceIDsToIphoneVisibility = new Dictionary<Int64, bool>();
            this.DevicesToIphoneVisibility = new Dictionary<Device, bool>();
            this.DeviceIDsToAndroidVisibility = new Dictionary<Int64, bool>();
            this.DevicesToAndroidVisibility = new Dictionary<Device, bool>();
            this.DeviceIDsToNCPVisibility = new Dictionary<Int64, bool>();
            this.DevicesToNCPVisibility = new Dictionary<Device, bool>();
            this.DeviceIDsToVisibility = new Dictionary<Int64, Int64>();
            this.DevicesToVisibility = new Dictionary<Device, Int64>();

            this.isVisible = true;
            this.visibleInAndroid = true;
            this.visibleInIPhone = true;
            this.visibleInQC = true;
            this.visibleInNCP = true;
        }

        #region Properties

        public Int64 ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public Int64 FloorID
        {
            get { return this.floorID; }
            set { this.floorID = value; }
        }

        public string Text { get; set; }

        public string FText { get; private set; }

        internal Int64 UserGroups
        {
            get { return this.userGroups; }
            set { this.userGroups = value; }
        }

        internal string BackgroundImage { get; private set; }

        internal bool IsVisible
        {
            get { return this.isVisible; }
        }

        internal bool VisibleInAndroid
        {
            get { return this.visibleInAndroid; }
        }

        internal bool VisibleInIPhone
        {
            get { return this.visibleInIPhone; }
        }

        internal bool VisibleInQC
        {
            get { return this.visibleInQC; }
        }

        internal bool VisibleInNCP
        {
            get { return this.visibleInNCP; }
        }

        internal Dictionary<Int64, Int64> DeviceIDsToID { get; private set; }

        internal Dictionary<Device, Int64> DevicesToID { get; private set; }

        internal Dictionary<Int64, Int64> DeviceIDsToUsergroup { get; private set; }

        internal Dictionary<Device, Int64> DevicesToUsergroup { get; private set; }

        internal Dictionary<Int64, string> DeviceIDsToCaption { get; private set; }

        internal Dictionary<Device, string> DevicesToCaption { get; private set; }

        internal Dictionary<Int64, bool> DeviceIDsToQCVisibility { get; private set; }

        internal Dictionary<Device, bool> DevicesToQCVisibility { get; private set; }

        internal Dictionary<Int64, bool> DeviceIDsToIphoneVisibility { get; private set; }

        internal Dictionary<Device, bool> DevicesToIphoneVisibility { get; private set; }

        internal Dictionary<Int64, bool> DeviceIDsToAndroidVisibility { get; private set; }

        internal Dictionary<Int64, bool> DeviceIDsToNCPVisibility { get; private set; }

        internal Dictionary<Device, bool> DevicesToAndroidVisibility { get; private set; }

        internal Dictionary<Device, bool> DevicesToNCPVisibility { get; private set; }

        internal Dictionary<Int64, Int64> DeviceIDsToVisibility { get; private set; }

        internal Dictionary<Device, Int64> DevicesToVisibility { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns the first room whose ID matches, in enumeration order. Returns null when the
        /// collection is null or holds no match.
        /// </summary>
        public static Room GetRoomByID(Int64 id, ICollection<Room> floors)
        {
            if (floors == null) return null;
            return floors.FirstOrDefault(x => x.ID == id);
        }

        #endregion Methods

        #region Overrides

        public override string ToString()
        {
            // A null Text concatenates as empty, so a room with ID 7 and no caption prints " [7]",
            // and with Text "Kitchen" it prints "Kitchen [7]".
            return this.Text + " [" + this.ID + "]";
        }

        #endregion Overrides

        #region Read

        internal void Read(XmlReader xml)
        {
            // Skips any declaration, comments or whitespace so the attribute reads below see the
            // room element itself.
            xml.MoveToContent();
            if (xml.HasAttributes)
            {
                this.Text = xml.GetAttribute("caption");
                this.FText = xml.GetAttribute("ftext");
                // A missing or non-numeric id, usergrps or floorid leaves the field at 0, because
                // Int64.TryParse writes 0 on failure.
                Int64.TryParse(xml.GetAttribute("id"), out this.id);
                Int64.TryParse(xml.GetAttribute("usergrps"), out this.userGroups);
                Int64.TryParse(xml.GetAttribute("floorid"), out this.floorID);

                // bool.TryParse writes false on failure, so a missing or unparsable value must be
                // set back to true explicitly. "False" in any letter case still gives false.
                if (!bool.TryParse(xml.GetAttribute("visible"), out this.isVisible))
                    this.isVisible = true;

                if (!bool.TryParse(xml.GetAttribute("qc"), out this.visibleInQC)) this.visibleInQC = true;
                if (!bool.TryParse(xml.GetAttribute("gipc"), out this.visibleInIPhone)) this.visibleInIPhone = true;
                if (!bool.TryParse(xml.GetAttribute("gac"), out this.visibleInAndroid)) this.visibleInAndroid = true;
                if (!bool.TryParse(xml.GetAttribute("ncp"), out this.visibleInNCP)) this.visibleInNCP = true;

                this.BackgroundImage = xml.GetAttribute("bg");
            }

            // Reads every remaining node until the reader ends, so any roomdevice element the
            // reader still yields is added to this room, even one after the room's end tag. All
            // other nodes are skipped.
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            switch (xml.Name)
                            {
                                case "roomdevice":
                                    {
                                        // Each device is keyed by its deviceid: a repeated
                                        // deviceid overwrites the earlier entries, and a missing
                                        // or non-numeric one is stored under key 0.
                                        Int64 pid = 0, deviceID = 0, groupID = 0, ownVisibilityFlags = 0;
                                        Int64.TryParse(xml.GetAttribute("id"), out pid);
                                        Int64.TryParse(xml.GetAttribute("deviceid"), out deviceID);
                                        Int64.TryParse(xml.GetAttribute("usergrps"), out groupID);
                                        this.DeviceIDsToID[deviceID] = pid;
                                        this.DeviceIDsToUsergroup[deviceID] = groupID;
                                        this.DeviceIDsToCaption[deviceID] = xml.GetAttribute("caption");
                                        // coVisible is kept as a raw number, 0 when absent or
                                        // non-numeric.
                                        Int64.TryParse(xml.GetAttribute("coVisible"), out ownVisibilityFlags);
                                        this.DeviceIDsToVisibility[deviceID] = ownVisibilityFlags;

                                        // Device flags compare the lowercased text with "true". An
                                        // absent attribute means visible, and any other present
                                        // value, such as "yes", means hidden.
                                        var deviceVisibilityInQC = xml.GetAttribute("qc");
                                        this.DeviceIDsToQCVisibility[deviceID] = ((deviceVisibilityInQC == null) || deviceVisibilityInQC.ToLower().Equals("true")); // deafult true
                                        var deviceVisibilityInIPhone = xml.GetAttribute("gipc");
                                        this.DeviceIDsToIphoneVisibility[deviceID] = ((deviceVisibilityInIPhone == null) || deviceVisibilityInIPhone.ToLower().Equals("true")); // deafult true
                                        var deviceVisibilityInAndroid = xml.GetAttribute("gac");
                                        // Missing client flags inherit down a chain: gac falls
                                        // back to the iPhone value and ncp to the Android value,
                                        // which is why they are computed in this order. Example:
                                        // gipc="false" with no gac and no ncp gives false for
                                        // iPhone, Android and NCP, while an absent qc stays true.
                                        this.DeviceIDsToAndroidVisibility[deviceID] = ((deviceVisibilityInAndroid == null) ? this.DeviceIDsToIphoneVisibility[deviceID] : deviceVisibilityInAndroid.ToLower().Equals("true")); // default IPhone visibility
                                        var deviceVisibilityInNCP = xml.GetAttribute("ncp");
                                        this.DeviceIDsToNCPVisibility[deviceID] = ((deviceVisibilityInNCP == null) ? this.DeviceIDsToAndroidVisibility[deviceID] : deviceVisibilityInNCP.ToLower().Equals("true"));    // default Android visibility

                                        Logger.LogInfo("READ roomdevice: [" + deviceID + "]");
                                        break;
                                    }
                            }
                            break;
                        }
                }
            }
        }

        #endregion Read
    }
}
