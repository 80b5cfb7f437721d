/*
 * Shows a building's floor plans inside one quadrant of the host client, with six selector buttons
 * down the right edge. Each button draws one floor, two floors side by side, or four floors in
 * quadrants. The host must call init first, because it creates the Settings object that the
 * project-data and user-data handlers write into. The user-data XML fills each button slot's
 * caption, function and floor indices, and maps terminal MAC addresses to their startup button.
 * show builds the canvases, registers tag callbacks that push live values into floor-plan objects,
 * and draws the current slot; clear tears the canvases down again. The scale buttons move the
 * floor-plan canvas into a canvas on the host's main canvas and animate its scale, and the
 * zoom-out animation's Completed handler moves it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using dalnetix;
using dalnetix.Core;
using dalnetix.Core.Util;
using dalnetix.UI;
using dalnetix.UI.Extension;
using dalnetix.UI.Module;
using dalnetix.UI.Popup;
using Selsatia.QC.Floorplan;

namespace hs_client_visu
{

    /// <summary>
    /// Holds the plugin's display state, its button settings and its animation state between the
    /// host's lifecycle calls; most fields are filled lazily by show and reset by clear.
    /// </summary>
    public class CQuadVisu : IQuadContent, IThemeable
    {
        #region Framework Section

        /// <summary>
        /// Keeps two parallel six-slot arrays: ButtonConfiguration is the working set read by the
        /// drawing code, and ConfigurationCopy is a backup. Store copies working to backup and
        /// Restore copies backup to working, so a caller can take a snapshot before edits and roll
        /// back after a cancel.
        /// </summary>
        public sealed class Settings
        {
            /// <summary>
            /// The numeric values do not follow the floor counts (Floor_4 is 3). Persistence writes
            /// member names through ToString and reads them back with Enum.TryParse, so renaming a
            /// member changes what stored data parses to. ShowFloorPlan has cases only for None,
            /// Floor_1, Floor_2 and Floor_4.
            /// </summary>
            internal enum ButtonFunction : byte { None = 0, Floor_1 = 1, Floor_2 = 2, Floor_4 = 3, Preferred_Floor = 4 }
            internal class ButtonSetting
            {
                internal string Caption { get; set; }
                internal ButtonFunction Function { get; set; }
                /// <summary>
                /// Four floor slots, where -1 means no floor. ShowFloorPlan uses slot 0 for one
                /// floor, slots 0 and 1 for two floors, and all four slots for the quadrant layout.
                /// </summary>
                internal int[] FloorIndex { get; set; }
                internal bool IsStartupFloor { get; set; }

                /// <summary>
                /// Starts with every floor slot at -1 and the startup flag off, so a slot that no
                /// data touches shows no floor.
                /// </summary>
                internal ButtonSetting()
                {
                    FloorIndex = new int[4];
                    this.FloorIndex[0] = -1;
                    this.FloorIndex[1] = -1;
                    this.FloorIndex[2] = -1;
                    this.FloorIndex[3] = -1;
                    this.IsStartupFloor = false;
                }

            }

            /// <summary>
            /// Fixed at six entries; ShowSelector, HideSelector, Store, Restore and
            /// ExitConfiguration loop to a literal 6, so the array length and those loops must
            /// change together.
            /// </summary>
            internal ButtonSetting[] ButtonConfiguration;
            internal ButtonSetting[] ConfigurationCopy;
            private string caption;

            internal Settings()
            {
                // Both arrays are filled with separate instances, so Copy can assign fields
                // without null checks and the two arrays never share a ButtonSetting object.
                ButtonConfiguration = new ButtonSetting[6];
                for (int i = 0; i < ButtonConfiguration.Length; i++)
                {
                    ButtonConfiguration[i] = new ButtonSetting();
                }
                //Make a copy, if settings are canceled the stored configuration can be restored

                ConfigurationCopy = new ButtonSetting[6];
                // The bound comes from ButtonConfiguration.Length; this is correct only while both
                // arrays have the same length of six.
                for (int i = 0; i < ButtonConfiguration.Length; i++)
                {
                    ConfigurationCopy[i] = new ButtonSetting();
                }
            }

            /// <summary>
            /// Gives each of the first six floors its own single-floor button, with the floor name
            /// as caption. Example: a building with three floors sets slots 0 to 2 to floor indices
            /// 0 to 2 and leaves slots 3 to 5 as they were; a building with eight floors stops
            /// after slot 5.
            /// </summary>
            internal void Init(fpBuilding building)
            {
                int floorIndex = 0;
                foreach (fpFloor floor in building.FloorList)
                {
                    ButtonConfiguration[floorIndex].Caption = floor.Name;
                    ButtonConfiguration[floorIndex].Function = ButtonFunction.Floor_1;
                    ButtonConfiguration[floorIndex].FloorIndex[0] = floorIndex;
                    ButtonConfiguration[floorIndex].IsStartupFloor = false;

                    // The check comes before the increment, because index 5 is the last valid
                    // slot; incrementing first would write slot 6 and go past the array.
                    if (floorIndex == 5)
                        break;

                    floorIndex++;
                }
            }

            /// <summary>
            /// Every assignment raises ChangeEvent, even when the value does not change.
            /// </summary>
            internal String Caption
            {
                get { return caption; }
                set 
                {
                    caption = value;
                    RaiseChange();
                }
            }
            public event EventHandler ChangeEvent;
            /// <summary>
            /// Copies the delegate to a local first, so a handler that unsubscribes between the
            /// null check and the call cannot leave a null invocation.
            /// </summary>
            private void RaiseChange()
            {
                EventHandler handler = this.ChangeEvent;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }

            /// <summary>
            /// Copies FloorIndex element by element into the target's own array. Assigning the
            /// array reference instead would make master and copy share one array, so a later edit
            /// would change the backup as well.
            /// </summary>
            private void Copy(ButtonSetting master, ButtonSetting copy)
            {
                copy.Caption = master.Caption;
                copy.Function = master.Function;

                for (int i = 0; i < 4; i++)
                    copy.FloorIndex[i] = master.FloorIndex[i];

                copy.IsStartupFloor = master.IsStartupFloor;
            }

            public void Store()
            {
                for (int i = 0; i < 6; i++)
                    Copy(this.ButtonConfiguration[i], this.ConfigurationCopy[i]);
            }

            public void Restore()
            {
                for (int i = 0; i < 6; i++)
                {
                    Copy(this.ConfigurationCopy[i], this.ButtonConfiguration[i]);
                }
            }
        }

        #endregion Framework Section


        #region Fields

        // displays
        private Canvas display;
        /// <summary>
        /// Alias for display_fp, set in CreateFloorPlanViews; the scale-up and zoom-out code moves
        /// this reference between display and fpc.
        /// </summary>
        private Canvas display_floorplan;
        private Canvas zoom_canvas;
        private Canvas buttonCanvas;
        /// <summary>
        /// Area that holds the drawing, left of the button column. Floor_1 drawings go straight
        /// into it, and it is the parent of the half and quadrant canvases.
        /// </summary>
        private FloorCanvas display_fp;
        /// <summary>
        /// Canvas created on the host's main canvas for each scale-up; it holds display_floorplan
        /// while the floor plan is scaled up.
        /// </summary>
        private FloorCanvas fpc;
        private FloorCanvas display_Q1;
        private FloorCanvas display_Q2;
        private FloorCanvas display_Q3;
        private FloorCanvas display_Q4;
        /// <summary>
        /// Left and right halves used by the two-floor layout; Q1 to Q4 are the quadrants used by
        /// the four-floor layout (Q1 top left, Q2 top right, Q3 bottom left, Q4 bottom right).
        /// </summary>
        private FloorCanvas display_Left;
        private FloorCanvas display_Right;
        /// <summary>
        /// Set to 350 ms in init and used by the quadrant fade and zoom animations; the scale
        /// buttons use their own durations instead.
        /// </summary>
        private Duration animationTime;

        //selsatia interface
        private String ip;

        // floor plan settings
        private fpBuilding building;

        /// <summary>
        /// Button looks read from the design XML; each stays null if its element is missing from
        /// that data.
        /// </summary>
        private CButtonData btnScaleUpData;
        private CButtonData btnScaleDownData;
        private CButtonData buttonData;

        private CButton btnScaleUp;
        private CButton btnScaleDown;
        private CButton[] button;

        /// <summary>
        /// True from a scale-up until zoomcompleted runs; onSelectRoom reads it to decide whether
        /// to shrink the view again.
        /// </summary>
        private bool isZoomed;

        /// <summary>
        /// Index into ButtonConfiguration (0 to 5) of the slot on screen. It is set from this
        /// terminal's startup entry, by run and by button clicks, and show and OnThemeChanged read
        /// it to redraw.
        /// </summary>
        private int last_selection = 0;

        private CConfigButton configButton;
        /// <summary>
        /// The config button appears only while both configState and pluginIsVisible are true;
        /// onSetConfigState and show each check both.
        /// </summary>
        private bool configState;
        private bool pluginIsVisible;
        private CQuadVisuConfig configPopup;
        private Settings settings;

        private ThemeMode themeMode;
        /// <summary>
        /// Background colors for the dark and light themes, taken from the background element of
        /// the design data; they keep their default value if those attributes are missing.
        /// </summary>
        private Color colorDark;
        private Color colorLight;

        /// <summary>
        /// Startup button index for every terminal MAC found in the user data. writeUserDefData
        /// writes these entries back, so saving on one terminal keeps the choices of the others.
        /// </summary>
        private Dictionary<string, int> terminalSettings;
        private bool hasInfo;
        #endregion Fields


        public CQuadVisu()
        {
        }

        #region IQuadContent-interface

        public int _id
        {
            get;
            set;
        }
        public string _title
        {
            get;
            set;
        }

        /// <summary>
        /// Accepts host broadcasts; the "1-22" message is matched but has no action.
        /// </summary>
        public void onBroadcast(string msg, string value)
        {
            switch (msg)
            {
                case "1-22":
                    break;
            }
        }
        /// <summary>
        /// Closes an open configuration popup and the on-screen keyboard when the host aborts the
        /// current action.
        /// </summary>
        public void onAbortAction()
        {
            this.HideConfiguration();
        }
        public void onHaltPlugin()
        {
        }

        /// <summary>
        /// Stores the state even when the plugin is hidden, so show can add the config button later
        /// if the state is still on.
        /// </summary>
        public void onSetConfigState(bool state)
        {
            this.configState = state;

            if (this.configState && this.pluginIsVisible)
                ShowConfigButton();
            else
                HideConfigButton();
        }

        /// <summary>
        /// Parses the design XML and reacts only to the elements background, btn_scale_up,
        /// btn_scale_down and button; all other elements are read past.
        /// </summary>
        public void onDesignData(byte[] data)
        {
            using (XmlReader reader = XmlReader.Create(new MemoryStream(data)))
            {
                reader.MoveToContent();
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "background":
                                // The color attribute sets the dark-theme background, and w.color
                                // sets the light-theme background.
                                string color = reader.GetAttribute("color");
                                if (!string.IsNullOrEmpty(color))
                                    this.colorDark = CTools.String2Color(color);

                                color = reader.GetAttribute("w.color");
                                // continue goes to the next Read of the while loop; here it has
                                // the same effect as the break below.
                                if (string.IsNullOrEmpty(color))
                                    continue;

                                this.colorLight = CTools.String2Color(color);
                                break;
                            case "btn_scale_up":
                                // The CButtonData is built from the reader while it is on this
                                // element.
                                this.btnScaleUpData = new CButtonData(reader);
                                break;
                            case "btn_scale_down":
                                this.btnScaleDownData = new CButtonData(reader);
                                break;

                            case "button":
                                this.buttonData = new CButtonData(reader);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs init to have run first, because this.settings is dereferenced below. Empty or null
        /// data returns without touching the building.
        /// </summary>
        public void onProjectData(byte[] data)
        {
            if (data == null || data.Length == 0)
                return;

            using (XmlReader reader = XmlReader.Create(new MemoryStream(data)))
            {
                reader.MoveToContent();
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "floorplan":
                                // ReadSubtree limits the floor-plan parser to this element.
                                // Disposing the subtree reader moves the outer reader to the
                                // element's end, so the outer loop goes on from there.
                                using (XmlReader shortReader = reader.ReadSubtree())
                                {
                                    // The building is built and wired to onClickRoom only once; a
                                    // second floorplan element leaves the existing building as it
                                    // is.
                                    if (this.building == null)
                                    {
                                        this.building = new fpBuilding();
                                        this.building.OnClickRoom += new Action<fpRoom>(this.onClickRoom);
                                        this.building.ReadFloorPlan(shortReader);
                                    }

                                    // Runs for every floorplan element, even when the building
                                    // already existed, and overwrites the first slots with default
                                    // single-floor buttons. User data read after this call
                                    // replaces those defaults, and CheckFloorAvailible needs the
                                    // building that is set here.
                                    this.settings.Init(this.building);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the terminal map from scratch on each call. Null or empty data, or an empty
        /// root element, leaves an empty map and leaves the button settings as they were. Any
        /// exception is caught and logged, and the elements after it are not read.
        /// </summary>
        public void onUserDefData(byte[] data) 
        {
            this.terminalSettings = new Dictionary<string, int>();
            try
            {
                if (data != null && data.Length != 0)
                {
                    using (XmlReader reader = XmlReader.Create(new MemoryStream(data)))
                    {
                        reader.MoveToContent();
                        if (!reader.IsEmptyElement)
                        {
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (reader.Name)
                                    {
                                        case "config":
                                            break;
                                        case "button":
                                            int buttonId = -1;
                                            // The id must parse and lie within 0 to 5; a button
                                            // element with a missing or out-of-range id is skipped
                                            // with no log entry.
                                            if ((int.TryParse(reader.GetAttribute("id"), out buttonId)) &&
                                                (buttonId >= 0) && buttonId < this.settings.ButtonConfiguration.Length)
                                            {
                                                this.settings.ButtonConfiguration[buttonId].Caption = reader.GetAttribute("caption");

                                                // A missing or unrecognised function attribute falls
                                                // back to a single-floor button.
                                                Settings.ButtonFunction function = Settings.ButtonFunction.Floor_1;
                                                if (!Enum.TryParse(reader.GetAttribute("function"), out function))
                                                    function = Settings.ButtonFunction.Floor_1;
                                                this.settings.ButtonConfiguration[buttonId].Function = function;
                                                // int.TryParse sets the out value to 0 when it
                                                // fails, so a missing floorN attribute becomes floor
                                                // 0 and not -1. CheckFloorAvailible then turns
                                                // indices past the last floor into -1. Example with
                                                // three floors: "5" gives -1, "abc" gives 0, and
                                                // "-1" stays -1.
                                                int floorIndex = 0;
                                                int.TryParse(reader.GetAttribute("floor1"), out floorIndex);
                                                this.settings.ButtonConfiguration[buttonId].FloorIndex[0] = this.CheckFloorAvailible(floorIndex);
                                                int.TryParse(reader.GetAttribute("floor2"), out floorIndex);
                                                this.settings.ButtonConfiguration[buttonId].FloorIndex[1] = this.CheckFloorAvailible(floorIndex);
                                                int.TryParse(reader.GetAttribute("floor3"), out floorIndex);
                                                this.settings.ButtonConfiguration[buttonId].FloorIndex[2] = this.CheckFloorAvailible(floorIndex);
                                                int.TryParse(reader.GetAttribute("floor4"), out floorIndex);
                                                this.settings.ButtonConfiguration[buttonId].FloorIndex[3] = this.CheckFloorAvailible(floorIndex);
                                                // The startup flag is cleared here and set only by a
                                                // later terminal element. A terminal element placed
                                                // before the button element with the same id would
                                                // therefore lose its flag; writeUserDefData writes
                                                // the config element first.
                                                this.settings.ButtonConfiguration[buttonId].IsStartupFloor = false;
                                            }
                                            break;
                                        case "terminal":
                                            // Terminal entries without a MAC are skipped. A second
                                            // entry with the same MAC makes Dictionary.Add throw,
                                            // and the outer catch logs it and ends the parse.
                                            string mac = reader.GetAttribute("mac");
                                            if (!string.IsNullOrEmpty(mac))
                                            {
                                                int defaultButtonId = 0;
                                                // A missing or unparsable startup attribute gives
                                                // button 0.
                                                int.TryParse(reader.GetAttribute("startup"), out defaultButtonId);
                                                this.terminalSettings.Add(mac, defaultButtonId);

                                                // Only this terminal's own entry marks a slot as the
                                                // startup slot and moves last_selection to it;
                                                // entries for other MACs are only kept in the map.
                                                // The check bounds only the upper end of the index.
                                                if (CQuadEnvironment._item.macAddress == mac &&
                                                    this.settings.ButtonConfiguration.Length > defaultButtonId)
                                                {
                                                    this.settings.ButtonConfiguration[defaultButtonId].IsStartupFloor = true;
                                                    this.last_selection = defaultButtonId;
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Serialises the settings as a project root holding a config element with one button
        /// element per slot, then this terminal's terminal element, then one terminal element for
        /// each other MAC in the map. The bytes are uploaded under this plugin's _id. Exceptions
        /// are logged and nothing is uploaded.
        /// </summary>
        private void writeUserDefData()
        {
            try
            {
                using (MemoryStream writerStream = new MemoryStream())
                {
                    using (XmlWriter writer = XmlWriter.Create(writerStream))
                    {
                        // Begin Project
                        writer.WriteStartDocument();
                        writer.WriteStartElement("project");

                        // Config
                        writer.WriteStartElement("config");

                        // The button elements carry caption, function and the four floor indices
                        // but not the startup flag; the terminal element carries that flag
                        // instead, and onUserDefData reads the two back in this same order.
                        for (int n = 0; n < this.settings.ButtonConfiguration.Length; n++)
                        {
                            writer.WriteStartElement("button");
                            writer.WriteAttributeString("id", n.ToString());
                            writer.WriteAttributeString("caption", this.settings.ButtonConfiguration[n].Caption);
                            writer.WriteAttributeString("function", this.settings.ButtonConfiguration[n].Function.ToString());
                            writer.WriteAttributeString("floor1", this.settings.ButtonConfiguration[n].FloorIndex[0].ToString());
                            writer.WriteAttributeString("floor2", this.settings.ButtonConfiguration[n].FloorIndex[1].ToString());
                            writer.WriteAttributeString("floor3", this.settings.ButtonConfiguration[n].FloorIndex[2].ToString());
                            writer.WriteAttributeString("floor4", this.settings.ButtonConfiguration[n].FloorIndex[3].ToString());
                            writer.WriteEndElement();
                        }

                        writer.WriteEndElement();

                        // Terminal Startup
                        writer.WriteStartElement("terminal");

                        // This terminal's startup index comes from the flagged slot. With no
                        // flagged slot, the terminal element is written with no attributes, and
                        // onUserDefData skips it on the next load because its mac is empty.
                        for (int n = 0; n < this.settings.ButtonConfiguration.Length; n++)
                        {
                            if (this.settings.ButtonConfiguration[n].IsStartupFloor)
                            {
                                writer.WriteAttributeString("mac", CQuadEnvironment._item.macAddress);
                                writer.WriteAttributeString("startup", n.ToString());
                            }
                        }
                        writer.WriteEndElement();

                        // The entry for this terminal's own MAC is skipped below because it was
                        // just written from the live flags; all other MACs are written back
                        // unchanged.
                        if (this.terminalSettings != null)
                        {
                            foreach (KeyValuePair<string, int> settings in this.terminalSettings)
                            {
                                // A failure on one entry is logged and the loop goes on to the
                                // next, so one bad entry does not block the upload.
                                try
                                {
                                    string mac = settings.Key;
                                    string defButtonId = settings.Value.ToString();                                    

                                    // save all other settings
                                    if (mac != CQuadEnvironment._item.macAddress)
                                    {
                                        writer.WriteStartElement("terminal");
                                        writer.WriteAttributeString("mac", mac);
                                        writer.WriteAttributeString("startup", defButtonId);
                                        writer.WriteEndElement();
                                    }
                                }
                                catch (Exception e)
                                {
                                    CLog.logError(this.GetType().FullName, e);
                                }
                            }
                        }

                        // End Project
                        writer.WriteEndElement();
                        writer.WriteEndDocument();
                        writer.Flush();
                    }

                    // The writer has been disposed by this point, so all of its buffered output is
                    // in the stream before ToArray copies it.
                    CQuadEnvironment._item.uploadUserDef(_id, writerStream.ToArray());
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// Redraws the current slot while the plugin is visible, so the new background color and
        /// floor-plan color scheme take effect at once; while hidden, show draws with the new theme
        /// later.
        /// </summary>
        public void OnThemeChanged(ThemeMode mode)
        {
            SetTheme(mode);

            if (this.pluginIsVisible)
                this.ShowFloorPlan(this.settings.ButtonConfiguration[last_selection]);
        }

        /// <summary>
        /// Sets the color scheme on the shared fpSettings instance, so it changes the colors of
        /// everything that draws through that instance, not only this plugin.
        /// </summary>
        private void SetTheme(ThemeMode mode)
        {
            this.themeMode = mode;            
            if (mode == ThemeMode.Dark)
                fpSettings.instance.ColorScheme = fpSettings.instance.QuadClientColors;
            else
                fpSettings.instance.ColorScheme = fpSettings.instance.QuadClientColors_White;
        }

        /// <summary>
        /// Maps an index past the building's last floor to -1 and returns other values as they are.
        /// With three floors, 2 gives 2 and 3 gives -1. It dereferences the building, so the
        /// building must exist before user data is parsed.
        /// </summary>
        private int CheckFloorAvailible(int floorNo)
        {
            if (floorNo > (this.building.FloorList.Count - 1))
                return -1;

            return floorNo;
        }

        #endregion IQuadContent-interface



        #region Private Methods

        /// <summary>
        /// This method inits the QC plugin.
        /// </summary>
        /// <param name="id">CS plugin ID (not PluginNo)</param>
        /// <param name="title">Title of plugin</param>
        public void init(int id, String title)
        {
            // -> set plugin Id & title
            this._id = id;
            // Settings is created here, so onProjectData and onUserDefData, which write into it,
            // depend on init running before them.
            this._title = title;

            // set animation time
            this.animationTime = new Duration(new TimeSpan(0, 0, 0, 0, 350));

            this.settings = new Settings();

            // Dark is the starting theme until the host calls OnThemeChanged.
            SetTheme(ThemeMode.Dark);

            // set floor plan to view-only (no editor)
            fpSettings.FloorPlanEditorMode = false;
        }


        /// <summary>
        /// This method will be called after the init-function and
        /// is ready to run. The display can be accessed now.
        /// </summary>
        /// <param name="display">Dispaly to draw content in.</param>
        public void run(Canvas display)
        {
            // Keeps the host canvas; every later layout is sized from its Width and Height.
            this.display = display;

            try
            {
                // load default settings
                fpSettings.Clear();
                fpSettings.instance.LoadSettings("floorplan.settings.xml");

                // Takes the first slot flagged as the startup slot. If no slot is flagged,
                // last_selection keeps the value it already had.
                for (int n = 0; n < this.settings.ButtonConfiguration.Length; n++)
                {
                    if (this.settings.ButtonConfiguration[n].IsStartupFloor)
                    {
                        this.last_selection = n;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }

        /// <summary>
        /// This method is called, when CS change the pos to front.
        /// </summary>
        /// <param name="pos">Position (0=Q1, 1=Q2, 2=Q3, 3=Q4).</param>
        public void show(int pos)
        {
            try
            {
                // load floor plan configuration and data
                if(this.building == null)
                {                    
                    // When no project data supplied a floor plan, the building is loaded from
                    // floorplan.xml instead and wired to onClickRoom in the same way.
                    this.building = new fpBuilding();
                    this.building.OnClickRoom += new Action<fpRoom>(this.onClickRoom);
                    this.building.ReadFloorPlan("floorplan.xml");
                }
                // enable object states / config buttons
                fpBuilding.Sensitivity = false;

                // Must run before ShowSelector, which sizes the buttons from buttonCanvas and
                // would fail on a null canvas.
                this.CreateFloorPlanViews();

                // No quadrant is zoomed after a fresh layout, so the quadrant click handlers can
                // zoom again.
                zoom_canvas = null;

                this.ShowSelector(last_selection);
                // A failure in tag registration is logged and the rest of show still runs, so the
                // plan is drawn without live values.
                try
                {
                    // register all tags which should affect whe floor plan
                    foreach (int tagId in this.building.GetWindowTagList())
                        CQuadEnvironment._item.registerTag(tagId, onUpdateWindowState);

                    foreach (int tagId in this.building.GetDoorTagList())
                        CQuadEnvironment._item.registerTag(tagId, onUpdateDoorState);

                    foreach (int tagId in this.building.GetLightTagList())
                        CQuadEnvironment._item.registerTag(tagId, onUpdateLightState);

                    foreach (int tagId in this.building.GetBlendTagList())
                        CQuadEnvironment._item.registerTag(tagId, onUpdateBlendState);
                    
                    CQuadEnvironment._item.registerChangeSelectedRoom(onSelectRoom);
                }
                catch (Exception ex)
                {
                    CLog.logError(this.GetType().FullName, "Error on register tags. Check floorplan configuration.", ex);
                }

                // Scale buttons are built from the design data at each show and released again in
                // clear.
                btnScaleUp = CButton.create(btnScaleUpData, display, onbtnScaleUpClick);
                btnScaleDown = CButton.create(btnScaleDownData, display, onbtnScaleDownClick);
                
                // Set before the config button check below, so ShowConfigButton runs only for a
                // visible plugin.
                pluginIsVisible = true;
                this.ShowFloorPlan(this.settings.ButtonConfiguration[last_selection]);

                if (this.configState)
                    this.ShowConfigButton();
            }
            catch (Exception ex)
            {
                CLog.logError(this.GetType().FullName, ex);
            }
        }
        


        /// <summary>
        /// This method is called, when the QC changes the view to
        /// another plugin.
        /// </summary>
        public void clear()
        {
            // Undoes show in steps: config button, selector buttons and their canvas, the room
            // callback, then the floor-plan canvases (nulled so that the next show builds new
            // ones), and finally the scale buttons.
            try
            {
                pluginIsVisible = false;

                this.HideConfigButton();
                HideSelector();
                CQuadEnvironment._item.unregisterChangeSelectedRoom(onSelectRoom);

                ClearFloorPlanViews();                
                
                if (btnScaleUp != null)
                {
                    btnScaleUp.clear();
                    btnScaleUp = null;
                }

                if (btnScaleDown != null)
                {
                    btnScaleDown.clear();
                    btnScaleDown = null;
                }
            }
            catch (Exception e)
            {
                CLog.logError(this.GetType().FullName, e);
            }
        }



        private void ShowSelector(int select)
        {
            double geo_btn_width = 40;
            // Divides the column height, less 35, into six rows; each button is 10 shorter than
            // its row. Example: display height 600 gives a 560 column, rows of 87.5 and buttons
            // 77.5 high; button n starts at (n+1)*5 + n*87.5, so button 0 is at 5 and button 5 is
            // at 467.5 and ends at 545.
            double geo_btn_height_raw = (buttonCanvas.Height - 35d) / 6;
            double geo_btn_height = geo_btn_height_raw - 10;
            double offset_top = 0;

            button = new CButton[6];



            for (int n = 0; n < 6; n++)
            {
                // Each button is created with its index as key, and a click passes that index to
                // ButtonClick.
                button[n] = CButton.create(this.buttonData, buttonCanvas, new CButton.DelegateOnClickKey(ButtonClick), n);

                button[n].Width = geo_btn_width;
                button[n].Height = geo_btn_height;
                button[n].Left(5);
                button[n].Top(offset_top + (n + 1) * 5 + (n * geo_btn_height_raw));
                button[n]._text = this.settings.ButtonConfiguration[n].Caption;
            }
         
            // Selects and draws the requested slot, so the view matches the selection as soon as
            // the buttons appear.
            this.ButtonClick(select);
        }

        private void HideSelector()
        {
            for (int n = 0; n < 6; n++)
            {
                // Null checks let HideSelector run more than once; each button is released and its
                // slot nulled.
                if (button[n] != null)
                {
                    button[n].clear();
                    button[n] = null;
                }
            }

            if (buttonCanvas != null)
            {
                display.Children.Remove(buttonCanvas);
                buttonCanvas = null;
            }
        }

        /// <summary>
        /// id comes from the selector button key (0 to 5) and indexes ButtonConfiguration directly.
        /// </summary>
        private void ButtonClick(int id)
        {
            last_selection = id;
            this.ShowFloorPlan(this.settings.ButtonConfiguration[id]);
        }

        /// <summary>
        /// Same as ButtonClick for slot 0, except that Sensitivity is set back to false after
        /// ShowFloorPlan has set it to true.
        /// </summary>
        private void Button1Click()
        {
            this.last_selection = 0;
            this.ShowFloorPlan(this.settings.ButtonConfiguration[0]);
            fpBuilding.Sensitivity = false;
         }


        private void Button2Click()
        {
            this.last_selection = 1;
            this.ShowFloorPlan(this.settings.ButtonConfiguration[1]);
        }

        private void Button3Click()
        {
            this.last_selection = 2;
            this.ShowFloorPlan(this.settings.ButtonConfiguration[2]);
        }

        private void Button4Click()
        {
            this.last_selection = 3;
            this.ShowFloorPlan(this.settings.ButtonConfiguration[3]);
        }

        /// <summary>
        /// Records slot 4 without drawing and disables the second selector button; Button6Click
        /// records slot 5 and enables it again.
        /// </summary>
        private void Button5Click()
        {
            this.last_selection = 4;
            this.button[1].IsEnabled = false;
        }

        private void Button6Click()
        {
            this.last_selection = 5;
            this.button[1].IsEnabled = true;
        }

        /// <summary>
        /// Fades every quadrant except zoom_canvas from one opacity to the other. The zoomed
        /// quadrant gets ZIndex 4 and the others get 1, so it draws on top. When the target is 0,
        /// the faded quadrants end Hidden, and hidden elements take no mouse input.
        /// </summary>
        private void AnimateOpacity(double from, double to)
        {
            Visibility toVisibility;
            DoubleAnimation da = new DoubleAnimation(from, to, this.animationTime);

            if (to == 0)
                toVisibility = Visibility.Hidden;
            else
                toVisibility = Visibility.Visible;
            // setting ZIndex of the button clicked to 4
            if (zoom_canvas == display_Q1)
            {
                Panel.SetZIndex(display_Q1, 4);
            }
            if (zoom_canvas == display_Q2)
            {
                Panel.SetZIndex(display_Q2, 4);
            }
            if (zoom_canvas == display_Q3)
            {
                Panel.SetZIndex(display_Q3, 4);
            }
            if (zoom_canvas == display_Q4)
            {
                Panel.SetZIndex(display_Q4, 4);
            }

            // zoom_canvas must be set before this call, because the comparisons below decide which
            // quadrants fade.
            if (zoom_canvas != display_Q1)
            {
                Panel.SetZIndex(display_Q1, 1);

                if (zoom_canvas == display_Q2)
                {
                    Panel.SetZIndex(display_Q2, 4);
                }
                da.Completed += delegate(object sender, EventArgs e)
                {
                    display_Q1.Visibility = toVisibility;
                };
                this.display_Q1.BeginAnimation(UIElement.OpacityProperty, da);
            }

            // If the Q2 button is not clicked, Q2 fade out
            if (zoom_canvas != display_Q2)
            {
                Panel.SetZIndex(display_Q2, 1);
                da.Completed += delegate(object sender, EventArgs e) 
                { 
                    display_Q2.Visibility = toVisibility; 
                };
                this.display_Q2.BeginAnimation(UIElement.OpacityProperty, da);
            }

            // If the Q3 button is not clicked, Q3 fade out
            if (zoom_canvas != display_Q3)
            {
                Panel.SetZIndex(display_Q3, 1);
                da.Completed += delegate(object sender, EventArgs e)
                {
                    display_Q3.Visibility = toVisibility; 
                };
                this.display_Q3.BeginAnimation(UIElement.OpacityProperty, da);
            }

            // If the Q4 button is not clicked, Q4 fade out
            if (zoom_canvas != display_Q4)
            {
                Panel.SetZIndex(display_Q4, 1);
                da.Completed += delegate(object sender, EventArgs e) 
                {
                    display_Q4.Visibility = toVisibility; 
                };
                this.display_Q4.BeginAnimation(UIElement.OpacityProperty, da);
            }
        }

        /// <summary>
        /// Zooms only when no quadrant is zoomed yet. zoom_canvas is set before AnimateOpacity so
        /// this quadrant is the one kept, and Q1 is already at the origin, so it only needs
        /// scaling.
        /// </summary>
        private void Display_Q1_Click(object sender, MouseButtonEventArgs e)
        {
            if (zoom_canvas == null)
            {
                this.zoom_canvas = this.display_Q1;

                AnimateOpacity(1, 0);
                zoomIn(display_Q1, display_fp);
            }
            // enable states / switch config buttons when room is opened
            fpBuilding.Sensitivity = true;

        }

        /// <summary>
        /// Besides the scale, slides Q2 from its quadrant position at half the parent width to
        /// display_fp.Left(). Because scaling is about the top-left corner, the quadrant must also
        /// move to the origin to fill the area.
        /// </summary>
        private void Display_Q2_Click(object sender, MouseButtonEventArgs e)
        {
            if (zoom_canvas == null)
            {
                this.zoom_canvas = this.display_Q2;

                AnimateOpacity(1, 0);
                zoomIn(display_Q2, display_fp);

                double fromLeft = this.display_fp.Width / 2;
                double toLeft = this.display_fp.Left();

                DoubleAnimation leftAnimation = new DoubleAnimation(fromLeft, toLeft, animationTime);
                this.display_Q2.BeginAnimation(Canvas.LeftProperty, leftAnimation);
            }
            // enable states / switch config buttons when room is opened
            fpBuilding.Sensitivity = true;

        }

        /// <summary>
        /// Slides Q3 from half the parent height up to 0 while it scales, for the same reason as
        /// Q2.
        /// </summary>
        private void Display_Q3_Click(object sender, MouseButtonEventArgs e)
        {
            if (zoom_canvas == null)
            {
                this.zoom_canvas = this.display_Q3;
                AnimateOpacity(1, 0);
                zoomIn(display_Q3, display_fp);

                double fromTop = this.display_fp.Height / 2;
                double toTop = 0;

                DoubleAnimation topAnimation = new DoubleAnimation(fromTop, toTop, animationTime);
                this.display_Q3.BeginAnimation(Canvas.TopProperty, topAnimation);
            }
            // enable states / switch config buttons when room is opened
            fpBuilding.Sensitivity = true;

        }

        /// <summary>
        /// Q4 sits at the bottom right, so it slides both left and up to the origin while it
        /// scales.
        /// </summary>
        private void Display_Q4_Click(object sender, MouseButtonEventArgs e)
        {
            if (zoom_canvas == null)
            {
                this.zoom_canvas = this.display_Q4;
                AnimateOpacity(1, 0);
                zoomIn(display_Q4, display_fp);

                double fromLeft = this.display_fp.Width / 2;
                double toLeft = this.display_fp.Left();
                double fromTop = this.display_fp.Height / 2;
                double toTop = 0;

                DoubleAnimation leftAnimation = new DoubleAnimation(fromLeft, toLeft, animationTime);
                this.display_Q4.BeginAnimation(Canvas.LeftProperty, leftAnimation);

                DoubleAnimation topAnimation = new DoubleAnimation(fromTop, toTop, animationTime);
                this.display_Q4.BeginAnimation(Canvas.TopProperty, topAnimation);
            }
            // enable states / switch config buttons when room is opened
            fpBuilding.Sensitivity = true;
        }

        private void CreateFloorPlanViews()
        {
            // Puts a 100-wide button column at the right edge from y 40 down, and gives display_fp
            // the rest. Example: a 1024x600 display gives a 100x560 column at (924,40) and a
            // 924x560 drawing area at (0,40).
            double buttonWidth = 100.0;
            buttonCanvas = new Canvas();
            buttonCanvas.Width = buttonWidth;
            buttonCanvas.Height = this.display.Height - 40;
            buttonCanvas.Left(this.display.Width - buttonWidth);
            buttonCanvas.Top(40);
            display.Children.Add(buttonCanvas);

            // initialize Draw-Canvas aka. display_fp
            this.display_fp = new FloorCanvas();
            this.display_fp.Width = this.display.Width - buttonCanvas.Width;
            this.display_fp.Height = buttonCanvas.Height;
            this.display_fp.Top(40);
            this.display_fp.Left(0);
            // Placeholder background; ShowFloorPlan replaces it with the theme color before
            // drawing.
            this.display_fp.Background = Brushes.AliceBlue;
            display.Children.Add(this.display_fp);
            this.display_floorplan = this.display_fp;

            // Sub-canvases are created only when null. ClearFloorPlanViews nulls them, so each
            // show after a clear builds fresh ones inside the new display_fp.
            if(this.display_Left == null)
            {
                // initialize Left Canvas
                this.display_Left = new FloorCanvas();
                this.display_Left.Visibility = Visibility.Collapsed;
                this.display_fp.Children.Add(this.display_Left);
                this.CalculateCanvasDimensions(this.display_fp, this.display_Left, 5);
            }

            if (this.display_Right == null)
            {
                // initialize Right Canvas
                this.display_Right = new FloorCanvas();
                this.display_Right.Visibility = Visibility.Collapsed;
                this.display_fp.Children.Add(this.display_Right);
                this.CalculateCanvasDimensions(this.display_fp, this.display_Right, 6);
            }

            // isRoomActive is false here, so the MouseUp handlers below are not attached and the
            // quadrant click zoom is not reached from these canvases.
            bool isRoomActive = false;

            if (this.display_Q1 == null)
            {
                // initialize Q1 Canvas
                this.display_Q1 = new FloorCanvas();
                this.display_Q1.Visibility = Visibility.Collapsed;
                this.display_fp.Children.Add(this.display_Q1);
                if (isRoomActive)
                    this.display_Q1.MouseUp += new MouseButtonEventHandler(this.Display_Q1_Click);
                this.CalculateCanvasDimensions(this.display_fp, this.display_Q1, 1);                
            }

            if (this.display_Q2 == null)
            {
                // initialize Q2 Canvas
                this.display_Q2 = new FloorCanvas();
                this.display_Q2.Visibility = Visibility.Collapsed;
                this.display_fp.Children.Add(this.display_Q2);
                if (isRoomActive)
                    this.display_Q2.MouseUp += new MouseButtonEventHandler(this.Display_Q2_Click);
                this.CalculateCanvasDimensions(this.display_fp, this.display_Q2, 2);
            }

            if (this.display_Q3 == null)
            {
                // initialize Q3 Canvas
                this.display_Q3 = new FloorCanvas();
                this.display_Q3.Visibility = Visibility.Collapsed;
                this.display_fp.Children.Add(this.display_Q3);
                if (isRoomActive)
                    this.display_Q3.MouseUp += new MouseButtonEventHandler(this.Display_Q3_Click);
                this.CalculateCanvasDimensions(this.display_fp, this.display_Q3, 3);
            }

            if (this.display_Q4 == null)
            {
                // initialize Q4 Canvas
                this.display_Q4 = new FloorCanvas();
                this.display_Q4.Visibility = Visibility.Collapsed;
                this.display_fp.Children.Add(this.display_Q4);
                if (isRoomActive)
                    this.display_Q4.MouseUp += new MouseButtonEventHandler(this.Display_Q4_Click);
                this.CalculateCanvasDimensions(this.display_fp, this.display_Q4, 4);
            }
        }
        /// <summary>
        /// Detaches the canvases a function does not use: Floor_1 and Floor_4 drop the two halves,
        /// and Floor_1 and Floor_2 drop the four quadrants.
        /// </summary>
        private void RemoveDisplays(Settings.ButtonFunction function)
        {
            if (function == Settings.ButtonFunction.Floor_1 || 
                function == Settings.ButtonFunction.Floor_4)
            {
                if (this.display_Left != null && this.display_fp.Children.Contains(this.display_Left))
                    this.display_fp.Children.Remove(this.display_Left);

                if (this.display_Right != null && this.display_fp.Children.Contains(this.display_Right))
                    this.display_fp.Children.Remove(this.display_Right);
            }

            if (function == Settings.ButtonFunction.Floor_1 ||
                function == Settings.ButtonFunction.Floor_2)
            {
                if (this.display_Q1 != null && this.display_fp.Children.Contains(this.display_Q1))
                    this.display_fp.Children.Remove(this.display_Q1);

                if (this.display_Q2 != null && this.display_fp.Children.Contains(this.display_Q2))
                    this.display_fp.Children.Remove(this.display_Q2);

                if (this.display_Q3 != null && this.display_fp.Children.Contains(this.display_Q3))
                    this.display_fp.Children.Remove(this.display_Q3);

                if (this.display_Q4 != null && this.display_fp.Children.Contains(this.display_Q4))
                    this.display_fp.Children.Remove(this.display_Q4);
            }
        }
        /// <summary>
        /// Empties one canvas and collapses it so that it takes no space or input until a layout
        /// makes it visible again.
        /// </summary>
        private void clearDisplay(Canvas display)
        {
            display.Children.Clear();
            display.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Empties every sub-canvas and rebuilds display_fp's children in a fixed order: halves
        /// first, then Q1 to Q4. This also removes anything a single-floor draw left directly in
        /// display_fp, so layouts never pile up.
        /// </summary>
        private void ClearAllDisplays()
        {
            clearDisplay(display_Left);
            clearDisplay(display_Right);
            clearDisplay(display_Q1);
            clearDisplay(display_Q2);
            clearDisplay(display_Q3);
            clearDisplay(display_Q4);

            display_fp.Children.Clear();
            display_fp.Children.Add(display_Left);
            display_fp.Children.Add(display_Right);
            display_fp.Children.Add(display_Q1);
            display_fp.Children.Add(display_Q2);
            display_fp.Children.Add(display_Q3);
            display_fp.Children.Add(display_Q4);            
        }
 
        /// <summary>
        /// Sets the background for the current theme, then draws by function. Slot floor indices
        /// are passed to building.Draw unchecked, and each drawing step catches and logs its own
        /// failure.
        /// </summary>
        private void ShowFloorPlan(Settings.ButtonSetting btnSettings)
        {
            // Margin passed to every building.Draw call in this method.
            int geo_offset = 10;
            if (this.themeMode == ThemeMode.Dark)
                this.display_fp.Background = new SolidColorBrush(colorDark);
            else
                this.display_fp.Background = new SolidColorBrush(colorLight);

            // Functions with no case here, such as Preferred_Floor, and None change only the
            // background. They skip ClearAllDisplays, so the previous drawing stays on screen.
            switch (btnSettings.Function)
            {
                // One floor is drawn straight into display_fp after the sub-canvases are reset;
                // Sensitivity is turned on even when the draw fails.
                case Settings.ButtonFunction.Floor_1:                    
                    this.ClearAllDisplays();
                    try
                    {
                        building.Draw(display_fp, geo_offset, btnSettings.FloorIndex[0]);
                    }
                    catch (Exception e)
                    {
                        CLog.logError("Visu - ShowFloorPlan 1", e);
                    }
                    
                    fpBuilding.Sensitivity = true;
                    break;
                // Two floors: slot 0 goes to the left half and slot 1 to the right half.
                case Settings.ButtonFunction.Floor_2:
                    this.ClearAllDisplays();
                    this.display_Left.Visibility = Visibility.Visible;
                    this.display_Right.Visibility = Visibility.Visible;                    
                    try
                    {
                        building.Draw(display_Left, geo_offset, btnSettings.FloorIndex[0]);
                        building.Draw(display_Right, geo_offset, btnSettings.FloorIndex[1]);
                    }
                    catch (Exception e)
                    {
                        CLog.logError("Visu - ShowFloorPlan 2", e);
                    }

                    fpBuilding.Sensitivity = true;
                    break;
                // Sensitivity is not changed in this case.
                case Settings.ButtonFunction.Floor_4:
                    this.ClearAllDisplays();
                    this.display_Q1.Visibility = Visibility.Visible;
                    this.display_Q2.Visibility = Visibility.Visible;
                    this.display_Q3.Visibility = Visibility.Visible;
                    this.display_Q4.Visibility = Visibility.Visible;
                    try
                    {
                        // Slots fill the grid by columns: slot 0 top left, slot 1 bottom left,
                        // slot 2 top right, slot 3 bottom right.
                        building.Draw(display_Q1, geo_offset, btnSettings.FloorIndex[0]);
                        building.Draw(display_Q2, geo_offset, btnSettings.FloorIndex[2]);
                        building.Draw(display_Q3, geo_offset, btnSettings.FloorIndex[1]);
                        building.Draw(display_Q4, geo_offset, btnSettings.FloorIndex[3]);
                    }
                    catch (Exception e)
                    {
                        CLog.logError("Visu - ShowFloorPlan 4", e);
                    }

                    break;
                case Settings.ButtonFunction.None:
                    break;
            }
        }

        

        /// <summary>
        /// This method releases and disposes all used resources
        /// </summary>
        private void ClearFloorPlanViews()
        {
            // Each sub-canvas is emptied, detached and nulled only if it is still a child of
            // display_fp, so a canvas that RemoveDisplays detached keeps its reference.
            if (this.display_Q1 != null && this.display_fp.Children.Contains(this.display_Q1))
            {                
                this.display_Q1.Children.Clear();
                this.display_fp.Children.Remove(this.display_Q1);
                this.display_Q1 = null;
            }

            if (this.display_Q2 != null && this.display_fp.Children.Contains(this.display_Q2))
            {
                this.display_Q2.Children.Clear();
                this.display_fp.Children.Remove(this.display_Q2);
                this.display_Q2 = null;
            }

            if (this.display_Q3 != null && this.display_fp.Children.Contains(this.display_Q3))
            {
                this.display_Q3.Children.Clear();
                this.display_fp.Children.Remove(this.display_Q3);
                this.display_Q3 = null;
            }

            if (this.display_Q4 != null && this.display_fp.Children.Contains(this.display_Q4))
            {
                this.display_Q4.Children.Clear();
                this.display_fp.Children.Remove(this.display_Q4);
                this.display_Q4 = null;
            }

            if (this.display_Left != null && this.display_fp.Children.Contains(this.display_Left))
            {
                this.display_Left.Children.Clear();
                this.display_fp.Children.Remove(this.display_Left);
                this.display_Left = null;
            }

            if (this.display_Right != null && this.display_fp.Children.Contains(this.display_Right))
            {
                this.display_Right.Children.Clear();
                this.display_fp.Children.Remove(this.display_Right);
                this.display_Right = null;
            }


            // display_fp is removed from the host canvas and nulled last; the child checks above
            // read it first.
            if (this.display_fp != null && this.display.Children.Contains(this.display_fp))
            {
                this.display_fp.Children.Clear();
                this.display.Children.Remove(this.display_fp);
                this.display_fp = null;
            }
        }

        /// <summary>
        /// This method gets the parent size and calculates every single
        /// canvas size and position in the quadrants.
        /// Canvas start in the upper left corner.
        /// </summary>
        /// <param name="q">Quadrant number (0=full, 1=Q1, 2=Q2, 3=Q3, 4=Q4, 5=left half, 6=right half)</param>
        private void CalculateCanvasDimensions(Canvas parent, Canvas canvas, int q)
        {
            // With a 924x560 parent: q 1 gives 462x280 at (0,0), q 2 at (462,0), q 3 at (0,280), q
            // 4 at (462,280), q 5 gives 462x560 at (0,0), and 6 or any value above 4 other than 5
            // gives the right half at (462,0). Negative q falls into the quadrant branch with no
            // offset, like Q1.
            double top = 0;
            double left = 0;

            // canvas-size full
            if (q == 0)
            {
                canvas.Width = parent.Width;
                canvas.Height = parent.Height;
            }
            else if (q <= 4)
            {
                
                canvas.Width = parent.Width / 2;
                canvas.Height = parent.Height / 2;
                if(q == 2)
                {
                    left = (parent.Width / 2);
                }
                if(q == 3)
                {
                    top = (parent.Height / 2);
                }
                if(q == 4)
                {
                    top = (parent.Height / 2);
                    left = (parent.Width / 2);
                }
            }
            else if(q == 5)
            {
                canvas.Width = parent.Width / 2;
                canvas.Height = parent.Height;
                top = 0;
                left = 0;
            }
            else
            {
                canvas.Width = parent.Width / 2;
                canvas.Height = parent.Height;
                top = 0;
                left = (parent.Width / 2);
            }
            canvas.Top(top);
            canvas.Left(left);
        }


        /// <summary>
        /// Reads floorplan.xml into the existing building each time before drawing, then draws the
        /// given floor with a margin of 10.
        /// </summary>
        private void ShowFloorplan(FloorCanvas disp, int floor)
        {
            building.ReadFloorPlan("floorplan.xml");
            building.Draw(disp, 10, floor);
        }

        #endregion Private Methods


        #region ZoomingEffects
        /// <summary>
        /// This method zooms in to the quadrant clicked/tapped
        /// </summary>
        /// <param name="display_quad">The display/canvas size of the quadrant to be zoomed-in</param>
        /// <param name="display_full">The display/canvas size for full-screen canvas</param>
        private void zoomIn(Canvas display_quad, Canvas display_full)
        {
            // The scale factors are the full size divided by the quadrant size; a 924x560 area and
            // a 462x280 quadrant give 2 on each axis.
            double q_scaleX = display_full.Width / display_quad.Width;
            double q_scaleY = display_full.Height / display_quad.Height;

            ScaleTransform scale = new ScaleTransform();
            // A new ScaleTransform replaces any earlier RenderTransform; its center is the default
            // top-left corner, which is why the click handlers also slide quadrants to the origin.
            display_quad.RenderTransform = scale;

            DoubleAnimation scalingQAnimationX = new DoubleAnimation();
            scalingQAnimationX.From = 1;
            scalingQAnimationX.To = q_scaleX;
            scalingQAnimationX.Duration = this.animationTime;
            scalingQAnimationX.AutoReverse = false;
            DoubleAnimation scalingQAnimationY = new DoubleAnimation();
            scalingQAnimationY.From = 1;
            scalingQAnimationY.To = q_scaleY;
            scalingQAnimationY.Duration = this.animationTime;
            scalingQAnimationY.AutoReverse = false;

            scale.BeginAnimation(ScaleTransform.ScaleXProperty, scalingQAnimationX);
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, scalingQAnimationY);
        }

        /// <summary>
        /// This method zooms out to full screen view
        /// </summary>
        /// <param name="display_full">Display/canvas size for full-screen canvas. Takes scaling dimentions</param>
        private void zoomOut(Canvas display_full)
        {
            // Does nothing when no quadrant is zoomed. Otherwise it animates the scale back to 1
            // and clears zoom_canvas so that the next quadrant click can zoom.
            if (zoom_canvas == null)
                return;
            double q_scaleX = display_full.Width / zoom_canvas.Width;
            double q_scaleY = display_full.Height / zoom_canvas.Height;

            ScaleTransform scale = new ScaleTransform();
            zoom_canvas.RenderTransform = scale;

            DoubleAnimation scalingQAnimationX = new DoubleAnimation();
            scalingQAnimationX.From = q_scaleX;
            scalingQAnimationX.To = 1;
            scalingQAnimationX.Duration = this.animationTime;
            scalingQAnimationX.AutoReverse = false;
            DoubleAnimation scalingQAnimationY = new DoubleAnimation();
            scalingQAnimationY.From = q_scaleY;
            scalingQAnimationY.To = 1;
            scalingQAnimationY.Duration = this.animationTime;
            scalingQAnimationY.AutoReverse = false;

            scale.BeginAnimation(ScaleTransform.ScaleXProperty, scalingQAnimationX);
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, scalingQAnimationY);

            this.zoom_canvas = null;

        }
        private void onbtnScaleUpClick()
        {
            // Builds the host-level canvas, moves the floor-plan canvas from display into it and
            // redraws floor 1 there. The element is removed from display first, because an element
            // can have only one parent panel.
            Canvas quad = CQuadEnvironment._item.quadFullScaleCanvas;
            fpc = new FloorCanvas();

            // Ratio of this display to the host's full-scale canvas; the scale animates to its
            // inverse, so a display half as wide as that canvas scales to 2.
            double q_scaleX = display.Width / quad.Width;
            double q_scaleY = display.Height / quad.Height;

        
            fpc.Width = display.Width;
            fpc.Height = display.Height;

            fpc.SetValue(Canvas.LeftProperty, 682.0);
            fpc.SetValue(Canvas.TopProperty, 80.0);
            CQuadEnvironment._item.mainCanvas.Children.Add(fpc); 
      
            display.Children.Remove(this.display_floorplan);
            fpc.Children.Add(this.display_floorplan);
            ShowFloorplan(fpc, 1);
        
            ScaleTransform scale = new ScaleTransform();

            fpc.RenderTransform = scale;

            DoubleAnimation scalingQAnimationX = new DoubleAnimation();
            scalingQAnimationX.From = 1;
            scalingQAnimationX.To = 1 / q_scaleX;
            // Scale-up uses a fixed 500 ms, not animationTime.
            scalingQAnimationX.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 500));
            scalingQAnimationX.AutoReverse = false;
            DoubleAnimation scalingQAnimationY = new DoubleAnimation();
            scalingQAnimationY.From = 1;
            scalingQAnimationY.To = 1 / q_scaleY;
            scalingQAnimationY.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 500));
            scalingQAnimationY.AutoReverse = false;

            DoubleAnimation widthanimation = new DoubleAnimation();
            widthanimation.From = 1024;
            widthanimation.To = 683;
            widthanimation.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 500));
            widthanimation.AutoReverse = false;

            scale.BeginAnimation(ScaleTransform.ScaleXProperty, scalingQAnimationX);
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, scalingQAnimationY);
            scale.BeginAnimation(ScaleTransform.CenterXProperty, widthanimation);

            // Marks the scaled state, so onSelectRoom knows to shrink the view when a room is
            // picked.
            isZoomed = true;
           
        }

        private void onbtnScaleDownClick()
        {
            // Does nothing until a scale-up has created fpc.
            if (fpc == null)
                return;
            this.zoomOut(500);
        }

        /// <summary>
        /// Reverses the scale-up over ms milliseconds: called with 500 from the scale-down button
        /// and 200 from onSelectRoom.
        /// </summary>
        private void zoomOut(int ms)
        {
            
            Canvas quad = CQuadEnvironment._item.quadFullScaleCanvas;
            double q_scaleX = display.Width / quad.Width;
            double q_scaleY = display.Height / quad.Height;

            ScaleTransform scale = new ScaleTransform();

            fpc.RenderTransform = scale;

            DoubleAnimation scalingQAnimationX = new DoubleAnimation();
            scalingQAnimationX.From = 1 / q_scaleX;
            scalingQAnimationX.To = 1;
            scalingQAnimationX.Duration = new Duration(new TimeSpan(0, 0, 0, 0, ms));
            scalingQAnimationX.AutoReverse = false;
            // Only the X animation has a Completed handler, so zoomcompleted runs once per
            // zoom-out, after the shared duration.
            scalingQAnimationX.Completed += zoomcompleted;

            
            DoubleAnimation scalingQAnimationY = new DoubleAnimation();
            scalingQAnimationY.From = 1 / q_scaleY;
            scalingQAnimationY.To = 1;
            scalingQAnimationY.Duration = new Duration(new TimeSpan(0, 0, 0, 0, ms));
            scalingQAnimationY.AutoReverse = false;

            DoubleAnimation widthanimation = new DoubleAnimation();
            widthanimation.From = 683;
            widthanimation.To = 1024;
            widthanimation.Duration = new Duration(new TimeSpan(0, 0, 0, 0, ms));
            widthanimation.AutoReverse = false;

            scale.BeginAnimation(ScaleTransform.ScaleXProperty, scalingQAnimationX);
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, scalingQAnimationY);
            scale.BeginAnimation(ScaleTransform.CenterXProperty, widthanimation);
     
        }

        private void zoomIn()
        {
        }


           /// <summary>
           /// Moves the floor-plan canvas back from fpc into display and takes fpc off the host
           /// canvas. Any exception here is caught without logging, so isZoomed may stay true.
           /// </summary>
           private void zoomcompleted(object sender, EventArgs e)
        {
            try
            {
                fpc.Children.Remove(this.display_floorplan);
                display.Children.Add(this.display_floorplan);
                CQuadEnvironment._item.mainCanvas.Children.Remove(fpc);

                isZoomed = false;

            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Event Handler for tags
            /// <summary>
            /// Rooms with a positive ID are selected by ID, and all others by name.
            /// </summary>
            private void onClickRoom(fpRoom room)
            {
                if (room.ID > 0)
                    CQuadEnvironment._item.selectRoomPanelByID(this, room.ID);
                else
                    CQuadEnvironment._item.selectRoomPanelByName(this, room.Name);
            }

            /// <summary>
            /// Highlights the room the host reports as selected.
            /// </summary>
            public void onSelectRoom(int _deviceGroupID, String _title)
            {
                building.SelectRoom(_deviceGroupID);
                // close floor plan when room is active
                if (isZoomed)
                    this.zoomOut(200);
            }


            /// <summary>
            /// Any value above 0 counts as open, so 0.5 is open while 0 or a negative value is
            /// closed; every window bound to the tag is updated.
            /// </summary>
            private void onUpdateWindowState(int _tagId, double _numValue, String _textValue)
            {
                // status can either be opened (=1) or closed (=0)                
                foreach(fpWindow window in building.FindWindows(_tagId))
                {
                    window.Active = (_numValue > 0);
                }
            }

            /// <summary>
            /// Lights follow the same rule: any value above 0 turns every light on this tag on.
            /// </summary>
            private void onUpdateLightState(int _tagId, double _numValue, String _textValue)
            {
                foreach(fpLight light in building.FindLight(_tagId))
                    light.Active = (_numValue > 0);
            }

            /// <summary>
            /// Blends take the raw numeric value as given.
            /// </summary>
            private void onUpdateBlendState(int _tagId, double _numValue, String _textValue)
            {
                foreach(fpBlend blend in building.FindBlend(_tagId))
                    blend.Value = _numValue;
            }

            private void onUpdateDoorState(int _tagId, double _numValue, String _textValue)
            {
                // status can either be opened (=1) or closed (=0)
                foreach(fpDoor door in building.FindDoors(_tagId))
                    door.Active = (_numValue > 0);
            }

        #endregion EventHanlder
            /// <summary>
            /// Takes the four quadrants off display_fp, then sizes Q1 to the whole floor-plan
            /// canvas (code 0), reloads and draws floor 1 into it, and attaches it again.
            /// </summary>
            private void Show_1(int floor)
            {
                this.Hide_4();

                this.CalculateCanvasDimensions(display_floorplan, display_Q1, 0);
                this.ShowFloorplan(this.display_Q1, 1);
                display_fp.Children.Add(this.display_Q1);
            }
            /// <summary>
            /// Null check lets this run after ClearFloorPlanViews has nulled display_fp.
            /// </summary>
            private void Hide_1()
            {
                if (display_fp != null)
                    display_fp.Children.Remove(this.display_Q1);
            } 
            /// <summary>
            /// Detaches Q1, sizes the four quadrants in the grid at half opacity, then attaches all
            /// four to display_fp.
            /// </summary>
            private void Show_4(int f1, int f2, int f3, int f4)
            {
                this.Hide_1();

                // draw quadrant 1 with zoom
                this.CalculateCanvasDimensions(display_fp, display_Q1, 1);
                this.display_Q1.Opacity = 0.5;

                // draw quadrant 2 with zoom
                this.CalculateCanvasDimensions(display_fp, display_Q2, 2);
                this.display_Q2.Opacity = 0.5;

                // draw quadrant 3 with zoom
                this.CalculateCanvasDimensions(display_fp, display_Q3, 3);
                this.display_Q3.Opacity = 0.5;

                // draw quadrant 4 with zoom
                this.CalculateCanvasDimensions(display_fp, display_Q4, 4);
                this.display_Q4.Opacity = 0.5;

                display_fp.Children.Add(this.display_Q1);
                display_fp.Children.Add(this.display_Q2);
                display_fp.Children.Add(this.display_Q3);
                display_fp.Children.Add(this.display_Q4);
            }
            /// <summary>
            /// Detaches all four quadrants if the drawing area still exists.
            /// </summary>
            private void Hide_4()
            {
                if (display_fp != null )
                {
                    display_fp.Children.Remove(this.display_Q1);
                    display_fp.Children.Remove(this.display_Q2);
                    display_fp.Children.Remove(this.display_Q3);
                    display_fp.Children.Remove(this.display_Q4);
                }
            }

        #region Configuration

            /// <summary>
            /// The button is drawn on this plugin's display, and pressing it opens
            /// ShowConfiguration.
            /// </summary>
            private void ShowConfigButton()
            {
                this.configButton = CConfigButton.Create(this.display, ShowConfiguration, "#1-22.config");
            }

            /// <summary>
            /// Disposes through ref, so the configButton field itself is updated by
            /// CConfigButton.Dispose.
            /// </summary>
            private void HideConfigButton()
            {
                CConfigButton.Dispose(ref this.configButton);
            }

            /// <summary>
            /// Shows the on-screen keyboard, then opens the config popup on the host's main canvas
            /// with the building and the live settings object. ExitConfiguration receives the
            /// result.
            /// </summary>
            private void ShowConfiguration()
            {
                CTastatur._item.show();

                this.configPopup = new CQuadVisuConfig(this.building);
                this.configPopup.Show(CQuadEnvironment._item.mainCanvas, ExitConfiguration, this.settings);
            }

            /// <summary>
            /// On Accept the settings are uploaded and the selector captions are refreshed; for any
            /// result the popup and keyboard are then closed. The caption loop needs the selector
            /// buttons from ShowSelector, which exist while the plugin is visible.
            /// </summary>
            private void ExitConfiguration(CPopup.PopupResult result)
            {
                if (result == (CPopup.PopupResult.Accept))
                {
                    this.writeUserDefData();

                    // display names may have changed so apply changes to the button description
                    for (int n = 0; n < 6; n++)
                        this.button[n]._text = this.settings.ButtonConfiguration[n].Caption;
                }

                this.HideConfiguration();
            }

            /// <summary>
            /// Hides the keyboard on every call; the popup is closed and released only if one is
            /// open, so repeated calls do no harm.
            /// </summary>
            private void HideConfiguration()
            {
                CTastatur._item.hide();

                if (this.configPopup != null)
                {
                    this.configPopup.Hide();
                    this.configPopup = null;
                }
            }

        #endregion Configuration
    }
}
