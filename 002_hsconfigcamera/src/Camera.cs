/*
 * Holds the settings of one camera for a configuration grid, and reads, writes and checks them as
 * a "cam" XML element. Camera builds its grid fields once in the constructor, handing each field
 * the camera itself and a property name, so edits in the grid land in Camera's properties. Setting
 * the codec or the authentication type shows or hides the dependent fields, so those setters need
 * the fields to exist already. Each camera owns six CKamButton slots, and each slot carries its
 * own field group. The static Sequence counter is shared by all cameras and hands out IDs, and the
 * grid field IDs and button IDs are derived from each camera's ID.
 */
using System.Linq;
using de.cyteza.config_framework;
using de.cyteza.config_framework.Core.Util;
using de.cyteza.config_net.data.type;
using System.Xml;
using System.Collections.Generic;
using System;
using System.Globalization;

namespace hs_config_camera
{
    /// <summary>
    /// A selectable button command: a numeric id and a translation key. WriteData treats an id of 0
    /// or less as no command, id 1 as "set" and any other positive id as "toggle".
    /// </summary>
    public class CCmd
    {
        internal int         id;
        internal string      caption = "";

        public CCmd(int id, string caption)
        {
            this.id = id;
            this.caption = caption;
        }

        /// <summary>
        /// Translates the key on every call rather than storing the result, so the list field shows
        /// the text for whatever translation is active at the time.
        /// </summary>
        public override string ToString()
        {
            return CQConfig.FW.Translate(caption);
        }
    } //CCmd

    /// <summary>
    /// One button slot of a camera. Its grid fields are given this object and the property names
    /// "caption", "value", "cmd" and "ko" as strings, so renaming those properties also means
    /// changing the strings in the constructor.
    /// </summary>
    class CKamButton
    {
        public CGridFieldGroup gridGroup;
        public string caption
        {
            get { return _caption; }
            set { _caption = value; }
        }
        private string _caption = "";
        private double _value;

        public double value
        {
            get { return _value; }
            set { _value = value; }
        }

        public CCmd cmd
        {
            get { return _cmd; }
            set { _cmd = value; }
        }

        /// <summary>
        /// Indexes ConfigCamera.Commands while the object is being initialised, so that list must
        /// already hold entries before any CKamButton, and therefore any Camera, is created.
        /// </summary>
        private CCmd _cmd = ConfigCamera.Commands[0];

        public CPluginLinkCObject ko
        {
            get { return _ko; }
            set { _ko = value; }
        }

        /// <summary>
        /// The linked object of the button. WriteData skips a button whose ko.ID is 0 or less, and
        /// LoadData fills it through SetID from the "tag" attribute.
        /// </summary>
        private CPluginLinkCObject _ko = new CPluginLinkCObject();

        /// <summary>
        /// Only the linked-object field uses id; the other three fields get 0. Example: camera ID 3
        /// and slot index 2 pass 3*100+2*10 = 320, so the ko field gets id 324.
        /// </summary>
        public CKamButton(int id)
        {
            gridGroup = new CGridFieldGroup(0, CQConfig.FW.Translate("#0-2_button"), false);
            gridGroup.Add(new CGridFieldStandard(0,
                CQConfig.FW.Translate("#0-2_button_caption"),
                CQConfig.FW.Translate("#0-2_button_caption_comment"),
                this,
                "caption"));
            gridGroup.Add(new CGridFieldStandard(0,
                CQConfig.FW.Translate("#0-2_button_value"),
                CQConfig.FW.Translate("#0-2_button_value_comment"),
                this,
                "value"));
            gridGroup.Add(new CGridFieldList(0,
                CQConfig.FW.Translate("#0-2_button_cmd"),
                CQConfig.FW.Translate("#0-2_button_cmd_comment"), ConfigCamera.Commands.ToArray(), this, "cmd"));
            gridGroup.Add(new CGridFieldCobject(id + 4,
                CQConfig.FW.Translate("#0-2_button_ko"),
                CQConfig.FW.Translate("#0-2_button_ko_comment"),
                this,
                "ko"));
        }
    } // CKamButton

    class Camera
    {
        /// <summary>
        /// Index 0 is the default set in the constructor. A mode whose integer value is above 1
        /// makes user and password visible, written and required.
        /// </summary>
        internal static readonly AuthenticationType[] AuthenticationTypes =
        {
            new AuthenticationType(AuthenticationType.Name.None),
            new AuthenticationType(AuthenticationType.Name.Digest),
            new AuthenticationType(AuthenticationType.Name.Basic)
        };

        /// <summary>
        /// The keys are translated display texts, so the codec list field shows them directly, and
        /// the two translations must differ for the initialiser to succeed. IsJpegOnlySelected and
        /// the constructor rely on First() returning the JPEG entry.
        /// </summary>
        internal static readonly Dictionary<string, VideoCodec> CodecNames = new Dictionary<string, VideoCodec>
        {
            {CQConfig.FW.Translate("#0-2.video.codec.JPEG"), new VideoCodec(VideoCodec.Name.JPEG)},
            {CQConfig.FW.Translate("#0-2.video.codec.MJPEG"), new VideoCodec(VideoCodec.Name.MJPEG)}
        };

        /// <summary>
        /// The choices for the multiview refresh interval, in milliseconds. Index 3 (10000 ms) is
        /// the default and the fallback in LoadData.
        /// </summary>
        private static readonly Interval[] Intervals =
        {
            new Interval(1000),
            new Interval(2000),
            new Interval(5000),
            new Interval(10000),
            new Interval(15000),
            new Interval(30000),
            new Interval(60000)
        };

        /// <summary>
        /// In milliseconds. Used when a camera is constructed, and in LoadData when neither refresh
        /// attribute parses as an integer.
        /// </summary>
        private const int DefaultRefreshRateFullScreen = 250;
        /// <summary>
        /// Shared by every Camera. It is incremented on each construction with createID, and it is
        /// passed by ref to ItemUtils.GetCommonID in LoadData.
        /// </summary>
        private static int Sequence = 1;
        private AuthenticationType authenticationType;
        private CGridFieldGroup buttonsGroup;
        private CGridFieldGroup mjpgGroup;
        private CGridFieldGroup jpgGroup;
        private CGridFieldStandard captionField;
        private CGridFieldStandard urlJpegField;
        private CGridFieldStandard paramsJpegFullField;
        private CGridFieldStandard paramsJpegQuadrantField;
        private CGridFieldStandard paramsJpegMultiviewField;
        private CGridFieldStandard paramsJpegAppFullField;
        private CGridFieldStandard paramsJpegAppMultiviewField;
        private CGridFieldStandard refreshRateFullScreenField;
        private CGridFieldStandard userField;
        private CGridFieldStandard passwordField;
        private CGridFieldStandard urlMjpgField;
        private CGridFieldStandard paramsMjpegFullField;
        private CGridFieldStandard paramsMjpegQuadField;
        private CGridFieldStandard paramsMjpegAppFullField;
        private CGridFieldList authenticationTypeField;
        private CGridFieldList codecField;
        private CGridFieldList refreshRateMultiviewField;
        private CGridFieldCheckbox useButtonsField;
        private bool useButtons = true;
        private string codecName;

        /// <summary>
        /// With createID false, ID stays 0 until LoadData sets it, so the buttons and fields built
        /// here use IDs based on 0 and LoadData rebuilds the buttons afterwards.
        /// </summary>
        public Camera(bool createID = true)
        {
            // Set through the backing field and not the CodecName setter: the setter calls
            // UpdateFieldVisibility, which touches mjpgGroup and other fields that are not created
            // yet.
            codecName = CodecNames.First().Key;

            if (createID)
            {
                ID = Sequence++;
            }

            Caption = string.Empty;
            UrlJpeg = string.Empty;

            Buttons = new CKamButton[6];

            for (var i = 0; i < Buttons.Length; i++)
            {
                // Each slot gets ID*100 + index*10. Example: ID 2 gives 200, 210, … 250.
                Buttons[i] = new CKamButton(ID*100 + i*10);
            }

            // All camera fields and groups below take consecutive IDs starting here. That is 21
            // IDs in all, so camera ID 2 uses 401 through 421.
            var id = ID*200 + 1;

            captionField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2_cam_caption"),
                CQConfig.FW.Translate("#0-2_cam_caption_comment"),
                this,
                nameof(Caption));
            // nameof(AuthenticationType) names the property, which has the same name as its type.
            authenticationTypeField = new CGridFieldList(id++,
                CQConfig.FW.Translate("#authenticationType"),
                CQConfig.FW.Translate("#authenticationType.info"),
                AuthenticationTypes,
                this,
                nameof(AuthenticationType));
            userField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#quser.user"),
                CQConfig.FW.Translate("#quser.user"),
                this,
                nameof(User));
            passwordField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#quser.pw"),
                CQConfig.FW.Translate("#quser.pw"),
                this,
                nameof(Password));

            codecField = new CGridFieldList(id++,
                CQConfig.FW.Translate("#video.codec"),
                CQConfig.FW.Translate("#video.codec.info"), CodecNames.Keys.ToArray(),
                this,
                nameof(CodecName));
            urlJpegField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2_cam_url"),
                CQConfig.FW.Translate("#0-2.url.caption.info"),
                this,
                nameof(UrlJpeg));
            paramsJpegFullField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2.params.jpg.fullscreen"),
                CQConfig.FW.Translate("#0-2.params.jpg.fullscreen.comment"),
                this,
                nameof(ParamsJpegFull));
            paramsJpegQuadrantField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2.params.jpg.quadrant"),
                CQConfig.FW.Translate("#0-2.params.jpg.quadrant.comment"),
                this,
                nameof(ParamsJpegQuadrant));
            paramsJpegMultiviewField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2.params.jpg.multiview"),
                CQConfig.FW.Translate("#0-2.params.jpg.multiview.comment"),
                this,
                nameof(ParamsJpegMultiview));
            paramsJpegAppFullField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2.params.jpg.app.fullscreen"),
                CQConfig.FW.Translate("#0-2.params.jpg.app.fullscreen.comment"),
                this,
                nameof(ParamsJpegAppFull));
            paramsJpegAppMultiviewField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2.params.jpg.app.multiview"),
                CQConfig.FW.Translate("#0-2.params.jpg.app.multiview.comment"),
                this,
                nameof(ParamsJpegAppMultiview));

            refreshRateFullScreenField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2.refresh"),
                CQConfig.FW.Translate("#0-2.refresh.info"),
                this,
                nameof(RefreshRateFullScreen));

            refreshRateMultiviewField = new CGridFieldList(id++,
                CQConfig.FW.Translate("#0-2.interval"),
                CQConfig.FW.Translate("#0-2.interval.info"),
                Intervals,
                this,
                nameof(RefreshRateMultiview));

            // The JPEG group holds the URL, all five JPEG parameter fields and both refresh
            // fields. UpdateFieldVisibility toggles only some of them.
            jpgGroup = new CGridFieldGroup(id++, CQConfig.FW.Translate("#video.codec.JPEG"), true);
            jpgGroup.Add(urlJpegField);
            jpgGroup.Add(paramsJpegFullField);
            jpgGroup.Add(paramsJpegQuadrantField);
            jpgGroup.Add(paramsJpegMultiviewField);
            jpgGroup.Add(paramsJpegAppFullField);
            jpgGroup.Add(paramsJpegAppMultiviewField);
            jpgGroup.Add(refreshRateFullScreenField);
            jpgGroup.Add(refreshRateMultiviewField);

            // Uses the same caption key as the JPEG URL field, with a different info text.
            urlMjpgField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2_cam_url"),
                CQConfig.FW.Translate("#0-2.url.mjpg.info"),
                this,
                nameof(UrlMjpg));
            paramsMjpegFullField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2.params.mjpg.fullscreen"),
                CQConfig.FW.Translate("#0-2.params.mjpg.fullscreen.comment"),
                this,
                nameof(ParamsMjpegFull));
            paramsMjpegQuadField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2.params.mjpg.quadrant"),
                CQConfig.FW.Translate("#0-2.params.mjpg.quadrant.comment"),
                this,
                nameof(ParamsMjpegQuad));
            paramsMjpegAppFullField = new CGridFieldStandard(id++,
                CQConfig.FW.Translate("#0-2.params.mjpg.app.fullscreen"),
                CQConfig.FW.Translate("#0-2.params.mjpg.app.fullscreen.comment"), this, nameof(ParamsMjpegAppFull));

            mjpgGroup = new CGridFieldGroup(id++, CQConfig.FW.Translate("#video.codec.MJPEG"), true);
            mjpgGroup.Add(urlMjpgField);
            mjpgGroup.Add(paramsMjpegFullField);
            mjpgGroup.Add(paramsMjpegQuadField);
            mjpgGroup.Add(paramsMjpegAppFullField);

            buttonsGroup = new CGridFieldGroup(id++, CQConfig.FW.Translate("#0-2_cam_buttons"), true);
            useButtonsField = new CGridFieldCheckbox(id++,
                CQConfig.FW.Translate("#0-2_cam_buttons"),
                CQConfig.FW.Translate("#0-2_cam_buttons_comment"),
                this,
                nameof(UseButtons));
            buttonsGroup.Add(useButtonsField);

            // Goes through the setter: authenticationType is still null, so the value is stored
            // and the user and password visibility is set. This requires userField and
            // passwordField to exist.
            AuthenticationType = AuthenticationTypes[0];
            // Assigned to the field directly, so visibility is not updated here; the explicit
            // UpdateFieldVisibility call below does that once every group exists.
            codecName = CodecNames.First().Key;
            RefreshRateFullScreen = DefaultRefreshRateFullScreen;
            // Index 3 is 10000 ms.
            RefreshRateMultiview = Intervals[3];
            UpdateFieldVisibility();
        }

        public int ID { get; private set; }
        public string Caption { get; set; }

        /// <summary>
        /// Setting the codec, whether from the grid or from LoadData, recomputes which JPEG and
        /// MJPEG fields are visible.
        /// </summary>
        public string CodecName
        {
            get { return codecName; }
            set
            {
                codecName = value;
                UpdateFieldVisibility();
            }
        }
        public string UrlJpeg { get; set; }
        public string ParamsJpegFull { get; set; }
        public string ParamsJpegQuadrant { get; set; }
        public string ParamsJpegMultiview { get; set; }
        public string ParamsJpegAppFull { get; set; }
        public string ParamsJpegAppMultiview { get; set; }
        public int RefreshRateFullScreen { get; set; }

        public CKamButton[] Buttons { get; set; }

        /// <summary>
        /// Shows or hides the field group of every button slot. Buttons must be non-null. The
        /// constructor only sets the backing field, so this loop first runs when the grid or
        /// LoadData sets the property.
        /// </summary>
        public bool UseButtons
        {
            get { return useButtons; }
            set
            {
                useButtons = value;
                foreach (var button in Buttons)
                {
                    button.gridGroup.Visible = value;
                }
            }
        }

        /// <summary>
        /// The stored instance is replaced only when there is none yet or the mode differs;
        /// assigning an equal mode keeps the old instance. A null value is dereferenced by
        /// value.Mode once a type is stored, and by authenticationType.Mode when none is.
        /// </summary>
        public AuthenticationType AuthenticationType
        {
            get { return authenticationType; }
            set
            {
                if ((authenticationType == null) || (authenticationType.Mode != value.Mode))
                {
                    authenticationType = value;
                }

                // A mode value above 1 means credentials are needed, so the user and password
                // fields are shown only then.
                var visible = ((int) authenticationType.Mode) > 1;
                userField.Visible = visible;
                passwordField.Visible = visible;
            }
        }

        public string User { get; set; }
        public string Password { get; set; }
        public Interval RefreshRateMultiview { get; set; }
        public string UrlMjpg { get; set; }
        public string ParamsMjpegFull { get; set; }
        public string ParamsMjpegQuad { get; set; }
        public string ParamsMjpegAppFull { get; set; }

        /// <summary>
        /// Adds the camera fields, then the JPEG, MJPEG and buttons groups, then the six button
        /// groups, in that order, and uses the caption as the title.
        /// </summary>
        public void AppendFields(CGridFields fields)
        {
            fields.Fields.Add(captionField);
            fields.Fields.Add(authenticationTypeField);
            fields.Fields.Add(userField);
            fields.Fields.Add(passwordField);
            fields.Fields.Add(codecField);

            fields.Fields.Add(jpgGroup);
            fields.Fields.Add(mjpgGroup);

            fields.Fields.Add(buttonsGroup);

            foreach (var button in Buttons)
            {
                fields.Fields.Add(button.gridGroup);
            }

            fields.Title = Caption;
        }

        /// <summary>
        /// Reads the attributes of the current element, then keeps calling Read until it returns
        /// false, so it consumes all input left in the reader, and every "cmd" element met on the
        /// way is applied to this camera.
        /// </summary>
        public void LoadData(XmlReader xml)
        {
            xml.MoveToContent();
            // The buttons are rebuilt after the ID is known, because their field IDs come from it.
            // Any button settings made earlier are discarded.
            ID = ItemUtils.GetCommonID(xml.GetAttribute("id"), ref Sequence);
            for (var i = 0; i < Buttons.Length; i++)
            {
                Buttons[i] = new CKamButton(ID*100 + i*10);
            }
            Caption = xml.GetAttribute("titel");
            // Prefers "url-jpg" and falls back to "url" when it is missing or whitespace.
            UrlJpeg = xml.GetAttribute("url-jpg");
            if (string.IsNullOrWhiteSpace(UrlJpeg))
            {
                UrlJpeg = xml.GetAttribute("url");
            }

            // An attribute that is missing gives null for these properties.
            ParamsJpegFull = xml.GetAttribute("parameter-jpeg-fullscreen");
            ParamsJpegQuadrant = xml.GetAttribute("parameter-jpeg-quadrant");
            ParamsJpegMultiview = xml.GetAttribute("parameter-jpeg-multiview");
            ParamsJpegAppFull = xml.GetAttribute("parameter-jpeg-app-fullscreen");
            ParamsJpegAppMultiview = xml.GetAttribute("parameter-jpeg-app-multiview");
            var authenticationType = xml.GetAttribute("auth-type");
            // A missing or empty "auth-type" becomes None. Any other text is passed to the
            // AuthenticationType constructor as it is.
            AuthenticationType =
                new AuthenticationType(string.IsNullOrEmpty(authenticationType)
                    ? AuthenticationType.Name.None.ToString()
                    : authenticationType);

            // Credentials are read only for modes above 1. Otherwise User and Password keep their
            // earlier values.
            if (((int) AuthenticationType.Mode) > 1)
            {
                User = xml.GetAttribute("usr");
                Password = xml.GetAttribute("pwd");
            }

            // A missing codec means JPEG. The entry is then looked up by VideoCodec ID rather than
            // by its display key.
            var videoCodecName = xml.GetAttribute("codec");
            var videoCodecType = new VideoCodec(string.IsNullOrEmpty(videoCodecName)
                ? VideoCodec.Name.JPEG.ToString()
                : videoCodecName);
            
            var codec = CodecNames.Where(kvp => kvp.Value.ID.Equals(videoCodecType.ID)).FirstOrDefault();

            // With no match, FirstOrDefault returns a default pair whose Value is null, so
            // CodecName keeps its current value.
            if (codec.Value != null)
            {
                CodecName = codec.Key;
            }

            // Tries "refreshrate-fullscreen", then "refresh", then the default. Example: only
            // refresh="500" present gives 500. A failed TryParse leaves 0, which is why the
            // default is set explicitly.
            var refresh = 0;
            if (!int.TryParse(xml.GetAttribute("refreshrate-fullscreen"), out refresh))
            {
                if (!int.TryParse(xml.GetAttribute("refresh"), out refresh))
                {
                    refresh = DefaultRefreshRateFullScreen;
                }
            }
            RefreshRateFullScreen = refresh;
            
            var refreshMultiview = 0;
            // The value must equal one of the listed intervals exactly. Example: "3000" is not in
            // the list and falls back to Intervals[3], which is 10000 ms.
            if (int.TryParse(xml.GetAttribute("refreshrate-multiview"), out refreshMultiview))
            {
                RefreshRateMultiview = Intervals.FirstOrDefault(i => i.Milliseconds == refreshMultiview) ?? Intervals[3];
            }
            else
            {
                RefreshRateMultiview = Intervals[3];
            }

            UrlMjpg = xml.GetAttribute("url-mjpg");
            ParamsMjpegFull = xml.GetAttribute("parameter-mjpeg-fullscreen");
            ParamsMjpegQuad = xml.GetAttribute("parameter-mjpeg-quadrant");
            ParamsMjpegAppFull = xml.GetAttribute("parameter-mjpeg-app-fullscreen");

            // Only the exact text "1" turns buttons on; a missing attribute or any other value
            // turns them off.
            UseButtons = xml.GetAttribute("buttons") == "1";

            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (xml.Name)
                        {
                            case "cmd":
                                var pos = 0;
                                int.TryParse(xml.GetAttribute("pos"), out pos);
                                // pos is 1-based: 1 to 6 map to Buttons[0] to Buttons[5]. 0, a
                                // negative number, text that does not parse, or anything above 6
                                // is ignored.
                                if (pos > 0 && (pos - 1) < Buttons.Length)
                                {
                                    var button = Buttons[pos - 1];
                                    button.caption = xml.GetAttribute("text");
                                    var tag = 0;
                                    // A tag that does not parse leaves 0 in the linked object.
                                    int.TryParse(xml.GetAttribute("tag"), out tag);
                                    button.ko.SetID(tag);
                                    var value = 0.0;
                                    // Tries the invariant format first ("1.5"), then the current
                                    // culture, such as "1,5" under a comma-decimal culture. If
                                    // both fail, the value is 0.
                                    if (!double.TryParse(xml.GetAttribute("value"), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                                    {
                                        double.TryParse(xml.GetAttribute("value"), out value);
                                    }
                                    button.value = value;
                                    // "set" selects Commands[1]; any other op, including a missing
                                    // one, selects Commands[2]. The round trip with WriteData
                                    // matches only if Commands[1] has id 1.
                                    button.cmd = (xml.GetAttribute("op") == "set")
                                        ? ConfigCamera.Commands[1]
                                        : ConfigCamera.Commands[2];
                                }
                                break;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes one "cam" element with the same attribute names LoadData reads, including
        /// "titel".
        /// </summary>
        public void WriteData(XmlWriter xml)
        {
            xml.WriteStartElement("cam");

            xml.WriteAttributeString("id", this.ID.ToString());
            xml.WriteAttributeString("titel", this.Caption);
            xml.WriteAttributeString("url-jpg", UrlJpeg);
            xml.WriteAttributeString("parameter-jpeg-fullscreen", ParamsJpegFull);
            xml.WriteAttributeString("parameter-jpeg-quadrant", ParamsJpegQuadrant);
            xml.WriteAttributeString("parameter-jpeg-multiview", ParamsJpegMultiview);
            xml.WriteAttributeString("parameter-jpeg-app-fullscreen", ParamsJpegAppFull);
            xml.WriteAttributeString("parameter-jpeg-app-multiview", ParamsJpegAppMultiview);
            // The display key is mapped back to the codec ID. CodecName must be one of the current
            // keys, or the dictionary indexer throws KeyNotFoundException.
            xml.WriteAttributeString("codec", CodecNames[CodecName].ID.ToString());
            xml.WriteAttributeString("auth-type", AuthenticationType.Mode.ToString());

            // Credentials are written only for modes above 1, the same condition LoadData uses to
            // read them.
            if (((int)AuthenticationType.Mode) > 1)
            {
                xml.WriteAttributeString("usr", User);
                xml.WriteAttributeString("pwd", Password);
            }

            xml.WriteAttributeString("refreshrate-fullscreen", RefreshRateFullScreen.ToString());
            xml.WriteAttributeString("refreshrate-multiview", RefreshRateMultiview.ToMilliseconds());
            xml.WriteAttributeString("url-mjpg", UrlMjpg);
            xml.WriteAttributeString("parameter-mjpeg-fullscreen", ParamsMjpegFull);
            xml.WriteAttributeString("parameter-mjpeg-quadrant", ParamsMjpegQuad);
            xml.WriteAttributeString("parameter-mjpeg-app-fullscreen", ParamsMjpegAppFull);

            xml.WriteAttributeString("buttons", UseButtons ? "1" : "0");

            // pos counts every slot, including skipped ones, so a written pos always equals slot
            // index + 1 and LoadData restores the button to the same slot.
            var pos = 0;
            foreach (var button in Buttons)
            {
                pos++;
                // A slot is skipped when buttons are off, when it has no command (id 0 or less),
                // or when it has no linked object (ID 0 or less).
                if (!UseButtons) continue;
                if (button.cmd.id <= 0) continue;
                if (button.ko.ID <= 0) continue;

                xml.WriteStartElement("cmd");
                xml.WriteAttributeString("pos", pos.ToString());
                xml.WriteAttributeString("text", button.caption);
                xml.WriteAttributeString("tag", button.ko.ID.ToString());
                xml.WriteAttributeString("op", (button.cmd.id == 1) ? "set" : "toggle");
                // Written with the invariant culture so that LoadData's first, invariant parse
                // reads it back.
                xml.WriteAttributeString("value", button.value.ToString(CultureInfo.InvariantCulture));
                xml.WriteEndElement();
            }
            xml.WriteEndElement();
        }

        /// <summary>
        /// Can return null after LoadData if the "titel" attribute was missing.
        /// </summary>
        public override string ToString()
        {
            return Caption;
        }

        /// <summary>
        /// Stops at the first problem, adds one error and returns false. The JPEG URL is checked in
        /// every case. The MJPEG URL is checked only when MJPEG is selected, and credentials only
        /// for modes above 1.
        /// </summary>
        internal bool Validate(IList<CPluginErrorItem> errors)
        {
            if (string.IsNullOrEmpty(UrlJpeg))
            {
                AddMessageTo(errors, "#0-2.url.missing");
                return false;
            }

            try
            {
                // Built only to test the format. A relative text such as "cam/image.jpg" throws
                // UriFormatException and is reported as a wrong URL.
                new Uri(UrlJpeg);
            }
            catch (UriFormatException)
            {
                AddMessageTo(errors, "#0-2_cam_wrong_url");
                return false;
            }

            if (!IsJpegOnlySelected())
            {
                if (string.IsNullOrEmpty(UrlMjpg))
                {
                    AddMessageTo(errors, "#0-2.url.missing");
                    return false;
                }
                try
                {
                    new Uri(UrlMjpg);
                }
                catch (UriFormatException)
                {
                    AddMessageTo(errors, "#0-2_cam_wrong_url");
                    return false;
                }
            }

            if (((int)AuthenticationType.Mode) > 1)
            {
                if (string.IsNullOrEmpty(User) || string.IsNullOrEmpty(Password))
                {
                    AddMessageTo(errors, "#0-2_cam_incomplete_account");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares with the first dictionary key, which is the JPEG entry; any other codec counts
        /// as MJPEG.
        /// </summary>
        private bool IsJpegOnlySelected()
        {
            return CodecName == CodecNames.First().Key;
        }

        /// <summary>
        /// With JPEG selected, the MJPEG group is hidden and the full-screen refresh and both
        /// full-screen JPEG parameter fields are shown. With MJPEG, it is the reverse. The other
        /// JPEG fields stay visible either way.
        /// </summary>
        private void UpdateFieldVisibility()
        {
            var showJpeg = IsJpegOnlySelected();

            mjpgGroup.Visible = !showJpeg;
            refreshRateFullScreenField.Visible = showJpeg;
            paramsJpegFullField.Visible = showJpeg;
            paramsJpegAppFullField.Visible = showJpeg;
        }

        /// <summary>
        /// The message is "[Caption]: translated text". Example: caption "Door" gives "[Door]: "
        /// followed by the translation of the key.
        /// </summary>
        private void AddMessageTo(IList<CPluginErrorItem> errors, string messageL10NKey)
        {
            errors.Add(new CPluginErrorItem(EPluginErrorMsgType.Error,
                string.Format("[{0}]: {1}", this.Caption, CQConfig.FW.Translate(messageL10NKey))));
        }
    }
}
