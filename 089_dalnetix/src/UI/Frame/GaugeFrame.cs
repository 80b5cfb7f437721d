/*
 * Shows one tag's numeric value on a circular gauge and lets the user edit the gauge's bounds and
 * stage thresholds in a popup. The base constructor's XML feeds LoadConfigurationData, which keeps
 * a nested Configuration; ApplyConfigurationData then sets caption, icon, number format and unit
 * from it. Start builds a grid and a gauge whose kind and calculator depend on the calibration
 * mode, OnLoad registers the tag callback, and each tag change queues Move on the dispatcher. In
 * configuration mode a panel opens ConfigPopup, which validates the fields, writes accepted values
 * into the same Configuration object and reports through the configurationAction callback.
 * LoadConfiguration and StoreConfiguration move the user-editable part of that object to and from
 * XML.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml;

using Selsatia.Common.Core.Extension;
using Selsatia.Common.L10N;

using dalnetix.Core;
using dalnetix.Core.Extension;
using dalnetix.UI.Components;
using dalnetix.UI.Components.Meter;
using dalnetix.UI.Popup;

namespace dalnetix.UI.Frame
{
    using Panel = System.Windows.Controls.Panel;
    public class GaugeFrame : CTagFrame, IConfigurable
    {
        /// <summary>
        /// Component key for the gauge's grid, computed once per process from the type name plus
        /// "Grid" and handed to ComponentFactory in CreateCircleGauge.
        /// </summary>
        public static readonly int GridID = (typeof(GaugeFrame).FullName + typeof(Grid).Name).GetHashCode();

        /// <summary>
        /// Fixed-point format prefix; CreateCircleGauge appends the configured scale, so a scale of
        /// 2 gives "F2".
        /// </summary>
        private const string FormatSpecifier = "F";

        private Grid grid;
        /// <summary>
        /// Null before Start and after Stop; Move, OnLoad and LoadConfiguration check for null
        /// before using it.
        /// </summary>
        private ICircleGauge circleGauge;
        private ConfigPopup configPopup;
        private ConfigPanel configPanel;
        private Configuration config;
        /// <summary>
        /// Supplied only by the four- and five-argument constructors; a non-null value is what
        /// makes the frame configurable.
        /// </summary>
        private Action<ConfigurationAction, Guid> configurationAction;
        /// <summary>
        /// Created once in the base constructor chain so every dispatcher queueing of Move reuses
        /// the same delegate.
        /// </summary>
        private Action moveAction;

        private string l10nPrefix;
        private string origin;
        private bool isConfigurable;
        /// <summary>
        /// Component key passed to ComponentFactory when the gauge control is created; each
        /// constructor overwrites this default with its xid argument.
        /// </summary>
        private int xid = CircleGauge.ID;

        /// <summary>
        /// Configurable only when a callback is given; with a null callback SetConfigurationMode
        /// falls back to the base OnConfigurationMode.
        /// </summary>
        public GaugeFrame(int xid, XmlReader xml, Action<ConfigurationAction, Guid> configurationAction, string origin) : this(xid, xml)
        {
            this.configurationAction = configurationAction;
            this.isConfigurable = this.configurationAction != null;
            this.origin = origin;
        }

        public GaugeFrame(int xid, XmlReader xml, Action<ConfigurationAction, Guid> configurationAction, string origin, string l10nPrefix) : this(xid, xml, configurationAction, origin)
        {
            this.l10nPrefix = l10nPrefix;
        }

        /// <summary>
        /// Every other constructor chains to this one, so xid and moveAction are set in all cases.
        /// </summary>
        public GaugeFrame(int xid, XmlReader xml) : base(xml)
        {
            this.xid = xid;
            moveAction = new Action(Move);
        }

        public GaugeFrame(int xid, XmlReader xml, string l10nPrefix) : this(xid, xml)
        {
            this.l10nPrefix = l10nPrefix;
        }

        /// <summary>
        /// Returns Guid.Empty while no configuration of the nested type is loaded, and also when
        /// the XML guid attribute could not be parsed.
        /// </summary>
        public Guid ConfigurationID
        {
            get
            {
                return config == null ? Guid.Empty : config.UID;
            }
        }

        /// <summary>
        /// Runs the base step first, then overrides what the nested Configuration controls.
        /// </summary>
        protected override void ApplyConfigurationData()
        {
            base.ApplyConfigurationData();

            if (configuration != null)
            {
                // With a prefix "gauge." and ID 5 the key becomes "gauge.5.name"; it replaces both
                // the label text and the configuration caption, so ConfigPopup later translates
                // the same key for its title.
                if (CQuadEnvironment._item.UseL10N && !string.IsNullOrEmpty(l10nPrefix))
                {
                    string l10nCaption = l10nPrefix + ID + ".name";
                    // The label keeps its own text when the configuration has no caption.
                    if (!string.IsNullOrEmpty(configuration.Caption) && LabelCaption != null)
                    {
                        LabelCaption._text = l10nCaption;
                    }
                    if (config != null)
                    {
                        config.Caption = l10nCaption;
                    }
                }
                Area.Active = false;
                if (config != null)
                {
                    Icon._icon = config.Icon;
                    // With Scale 2 this yields "{0:N2} {1}": the value with group separators and
                    // two decimals, followed by the unit.
                    DatumFormat = "{0:N" + config.Scale + "} {1}";
                    Tag1.Unit = config.Unit;
                }
            }
        }

        /// <summary>
        /// An existing configuration is kept; config stays null if that object is not this frame's
        /// nested Configuration type.
        /// </summary>
        protected override void LoadConfigurationData(XmlReader xml)
        {
            if (configuration == null)
            {
                configuration = new Configuration(xml);
            }
            config = configuration as Configuration;
        }

        /// <summary>
        /// Registration happens only if Start already built the gauge with a calculator; a load
        /// event before Start leaves the tag unregistered.
        /// </summary>
        protected override void OnLoad(object sender, RoutedEventArgs args)
        {
            if (circleGauge != null && circleGauge.Calculator != null)
            {
                Tag1.Register(new CQuadEnvironment.DelegateOnTagChanged(OnTag1Changed));
            }
        }

        /// <summary>
        /// Exceptions from building the gauge are logged and not rethrown, so the frame keeps
        /// running and grid or circleGauge may be left partly set.
        /// </summary>
        public override void Start()
        {
            base.Start();
            try
            {
                CreateCircleGauge();
                // The caption label is narrowed by the area's height.
                LabelCaption._width -= (int)Area.Height;
            }
            catch (Exception exception)
            {
                CLog.logError(this.GetType().FullName, exception);
            }
        }

        /// <summary>
        /// Removes the gauge from the grid and the grid from the area, then clears both fields so
        /// Move and Update see no gauge.
        /// </summary>
        public override void Stop()
        {
            try
            {
                if (grid != null)
                {
                    if (circleGauge != null)
                    {
                        grid.Children.Remove(circleGauge as UIElement);
                        circleGauge = null;
                    }
                    Area.Children.Remove(grid);
                    grid = null;
                }
            }
            finally
            {
                // In finally so the base frame always stops, even if removing the children throws.
                base.Stop();
            }
        }

        /// <summary>
        /// Non-configurable frames pass the request to the base handling instead of showing the
        /// config panel.
        /// </summary>
        public void SetConfigurationMode(bool enable)
        {
            if (isConfigurable)
            {
                if (enable)
                {
                    ShowConfigPanel();
                }
                else
                {
                    HideConfigPanel();
                }
            }
            else
            {
                OnConfigurationMode(enable);
            }
        }

        /// <summary>
        /// Applies user data from XML onto the shared configuration and marks it Changed so the
        /// next StoreConfiguration writes it back.
        /// </summary>
        public void LoadConfiguration(XmlReader xml)
        {
            if (config != null)
            {
                config.LoadUserData(xml);
                config.Changed = true;
                // The gauge is only pushed the new bounds when it exists and the configuration is
                // not in the Reset state.
                Update(circleGauge != null && config.State != ConfigurationAction.Reset);
                // An open popup reloads its field texts from the new values.
                if (configPopup != null && configPopup.IsVisible)
                {
                    configPopup.Update();
                }
            }
        }

        /// <summary>
        /// Writes nothing when config is null, and Configuration.StoreUserData itself writes
        /// nothing unless Changed is set.
        /// </summary>
        public void StoreConfiguration(XmlWriter xml)
        {
            if (config != null)
            {
                config.StoreUserData(xml);
            }
        }

        private void ShowConfigPanel()
        {
            // The created panel calls ShowConfiguration when activated.
            configPanel = ConfigPanel.Create(Area, ShowConfiguration);
        }

        private void HideConfigPanel()
        {
            // The field is passed by reference so the helper can release it and clear it.
            ConfigPanel.Dispose(ref configPanel);
        }

        /// <summary>
        /// The on-screen keyboard is localized and shown before the popup opens; the popup receives
        /// HideConfiguration as its finish callback and works on the same config object the gauge
        /// reads.
        /// </summary>
        private void ShowConfiguration()
        {
            CTastatur._item.Localize();
            CTastatur._item.show();
            configPopup = new ConfigPopup(CQuadEnvironment._item.mainCanvas, HideConfiguration, configurationAction, config, origin);
            configPopup.Show();
        }

        /// <summary>
        /// The result is ignored here; confirm and reject both close the popup and keyboard, and
        /// the reference is dropped so a new popup is built next time.
        /// </summary>
        private void HideConfiguration(CPopup.PopupResult result)
        {
            CTastatur._item.hide();
            configPopup.Hide();
            configPopup = null;
        }

        /// <summary>
        /// Left empty, so Show calls with a point do nothing for this frame.
        /// </summary>
        protected override void Show(Point point)
        {
        }

        /// <summary>
        /// Stores the value on Tag1 and queues Move through the element's dispatcher, so the gauge
        /// is only touched on the dispatcher thread; textValue is not used.
        /// </summary>
        protected override void OnTag1Changed(int tagID, double numericValue, string textValue)
        {
            Tag1.Value = numericValue;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, moveAction);
        }

        /// <summary>
        /// Picks gauge control and calculator by calibration mode, then applies shared settings,
        /// number format, unit, state icons and stages. Requires config to be non-null.
        /// </summary>
        private void CreateCircleGauge()
        {
            grid = ComponentFactory.Create<Grid>(GridID, Area);
            switch (config.Calibration)
            {
                case CalibrationMode.Static:
                    circleGauge = ComponentFactory.Create<CircleGauge>(xid, grid);
                    // Maps the range from lower to upper bound onto the gauge circle's angle.
                    circleGauge.Calculator = new StaticGaugeCalculator(circleGauge.Circle.Angle, config.LowerBound, config.UpperBound);
                    break;

                case CalibrationMode.Dynamic:
                    circleGauge = ComponentFactory.Create<CircleGauge>(xid, grid);
                    // Only the upper bound is given to the constructor; scale factor and both
                    // ratios come from the configuration afterwards.
                    var calculator = new DynamicGaugeCalculator(circleGauge.Circle.Angle, config.UpperBound);
                    if (calculator != null)
                    {
                        calculator.ScaleFactor = config.ScaleFactor;
                        calculator.LowerBoundRatio = config.LowerBoundRatio;
                        calculator.UpperBoundRatio = config.UpperBoundRatio;
                    }
                    circleGauge.Calculator = calculator;
                    circleGauge.ScaleStages = config.ScaleStages;
                    break;

                case CalibrationMode.Oscillating:
                    circleGauge = ComponentFactory.Create<OscillatingCircleGauge>(xid, grid);
                    // Only the upper bound is used; ConfigPopup.Validate mirrors the lower bound
                    // as its negative for this mode.
                    circleGauge.Calculator = new OscillatingGaugeCalculator(circleGauge.Circle.Angle, config.UpperBound);
                    break;

                case CalibrationMode.Gradual:
                    circleGauge = ComponentFactory.Create<GradualCircleGauge>(xid, grid);
                    // Gradual mode uses its own gauge control with an inverse calculator over
                    // lower and upper bound.
                    circleGauge.Calculator = new StaticInverseGaugeCalculator(circleGauge.Circle.Angle, config.LowerBound, config.UpperBound);
                    break;
            }

            // Pointer and peak threshold are not applied in oscillating mode, matching LoadData,
            // which does not read those attributes for that mode.
            if (config.Calibration != CalibrationMode.Oscillating)
            {
                circleGauge.UsePointer = config.UsePointer;
                circleGauge.BelowPeakThreshold = config.BelowPeakThreshold;
            }
            // Scale 2 gives "F2", while the frame label uses the "N" format built in
            // ApplyConfigurationData.
            circleGauge.DatumFormat = FormatSpecifier + config.Scale;
            circleGauge.Unit = Tag1.Unit;

            // Both icons are loaded once and placed in slot order; with the InverseSignal color
            // set the slots are swapped below.
            var icon1 = GraphicsLoader.Load(circleGauge.StateIcon1);
            var icon2 = GraphicsLoader.Load(circleGauge.StateIcon2);
            circleGauge.StateAreaIcons[0] = icon1;
            circleGauge.StateAreaIcons[1] = icon2;

            if (config.UseStages)
            {
                // Expects the three-entry array built by LoadUserData when useStages is true.
                circleGauge.SetStages(config.Stages);

                if (config.ColorSet == ColorSet.InverseSignal)
                {
                    circleGauge.StateAreaIcons[0] = icon2;
                    circleGauge.StateAreaIcons[1] = icon1;
                }
            }
        }

        /// <summary>
        /// Pushes bounds to the calculator only when they differ, refreshes the three stage
        /// thresholds, and requeues Move so the pointer is redrawn against the new scale. Callers
        /// must ensure circleGauge is not null.
        /// </summary>
        private void Update(bool changed)
        {
            if (changed)
            {
                if (circleGauge.Calculator.UpperBound != config.UpperBound)
                {
                    circleGauge.Calculator.UpperBound = config.UpperBound;
                }
                if (circleGauge.Calculator.LowerBound != config.LowerBound)
                {
                    circleGauge.Calculator.LowerBound = config.LowerBound;
                }
                if (config.UseStages)
                {
                    // The third stage key is kept equal to the upper bound by ConfigPopup.Confirm.
                    circleGauge.UpdateStages(new double[] { config.Stages[0].Key, config.Stages[1].Key, config.Stages[2].Key });
                }
                // Queued at ContextIdle, below the Normal priority used for tag changes, so
                // pending normal-priority dispatcher work runs first.
                this.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, moveAction);
            }
        }

        /// <summary>
        /// Reads Tag1.Value when it runs, not when queued, so several queued moves all show the
        /// latest value.
        /// </summary>
        private void Move()
        {
            if (circleGauge != null)
            {
                // Move passes the raw tag value to the gauge's calculator-based movement.
                circleGauge.Move(Tag1.Value);
            }
        }

        /// <summary>
        /// Settings for one gauge read from the item's XML attributes. The user-editable part
        /// (bounds, useStages, colorSet, stages) is loaded by LoadUserData and written by
        /// StoreUserData; InitialHash snapshots that part after the first load so the popup can
        /// detect a return to defaults.
        /// </summary>
        private class Configuration : CTagFrame.Configuration
        {
            private Guid uid;
            private CalibrationMode calibration;
            private ColorSet colorSet;
            /// <summary>
            /// Three entries of stage threshold and color string once stages are used; null if
            /// useStages was never true.
            /// </summary>
            private KeyValuePair<double, string>[] stages;
            private string type;
            private string unit;
            private double lowerBound;
            private double upperBound;
            private double scaleFactor;
            private double lowerBoundRatio;
            private double upperBoundRatio;
            /// <summary>
            /// Decimal places used by both the frame label and the gauge format; defaults to 2 when
            /// the attribute is missing or not a byte.
            /// </summary>
            private byte scale;
            private byte belowPeakThreshold;
            /// <summary>
            /// Gates StoreUserData: unchanged user settings are not written out.
            /// </summary>
            private bool changed;
            private bool usePointer;
            private bool scaleStages;
            private bool useStages;

            public Configuration(XmlReader xml) : base(xml)
            {
            }

            public Guid UID
            {
                get
                {
                    return uid;
                }
            }

            /// <summary>
            /// Set once at the end of LoadData; later LoadUserData calls do not update it.
            /// </summary>
            public int InitialHash
            {
                get;
                private set;
            }

            /// <summary>
            /// Recomputed on every read from the current bounds and stages.
            /// </summary>
            public int CurrentHash
            {
                get
                {
                    return GetUserConfigurationHashCode();
                }
            }

            public bool Changed
            {
                get
                {
                    return changed;
                }
                protected internal set
                {
                    changed = value;
                }
            }

            /// <summary>
            /// Set to Reset by the popup's Reset button or by a confirm that matches the initial
            /// values; Confirm, Abort and LoadConfiguration read and clear it.
            /// </summary>
            public ConfigurationAction State
            {
                get;
                internal set;
            }

            public CalibrationMode Calibration
            {
                get
                {
                    return calibration;
                }
            }

            public ColorSet ColorSet
            {
                get
                {
                    return colorSet;
                }
            }

            public KeyValuePair<double, string>[] Stages
            {
                get
                {
                    return stages;
                }
                set
                {
                    stages = value;
                }
            }

            public string Unit
            {
                get
                {
                    return unit;
                }
            }

            public double LowerBound
            {
                get
                {
                    return lowerBound;
                }
                set
                {
                    lowerBound = value;
                }
            }

            public double UpperBound
            {
                get
                {
                    return upperBound;
                }
                set
                {
                    upperBound = value;
                }
            }

            public byte Scale
            {
                get
                {
                    return scale;
                }
            }

            public bool UsePointer
            {
                get
                {
                    return usePointer;
                }
            }

            public byte BelowPeakThreshold
            {
                get
                {
                    return belowPeakThreshold;
                }
            }

            public bool UseStages
            {
                get
                {
                    return useStages;
                }
            }

            public double ScaleFactor
            {
                get
                {
                    return scaleFactor;
                }
            }

            public double LowerBoundRatio
            {
                get
                {
                    return lowerBoundRatio;
                }
                set
                {
                    lowerBoundRatio = value;
                }
            }

            public double UpperBoundRatio
            {
                get
                {
                    return upperBoundRatio;
                }
                set
                {
                    upperBoundRatio = value;
                }
            }

            public bool ScaleStages
            {
                get
                {
                    return scaleStages;
                }
            }

            /// <summary>
            /// Reads all attributes only if the element has any. Mode-specific attributes are read
            /// per calibration mode, then the user data, and the initial hash is taken last so it
            /// includes the user values.
            /// </summary>
            public override void LoadData(XmlReader xml)
            {
                base.LoadData(xml);

                if (xml.HasAttributes)
                {
                    type = xml.GetAttribute("type");
                    try
                    {
                        // A missing attribute raises ArgumentNullException, a malformed one
                        // FormatException; both leave uid empty. Other SystemExceptions are
                        // swallowed too, leaving uid as it was.
                        uid = new Guid(xml.GetAttribute("guid"));
                    }
                    catch (SystemException exception)
                    {
                        Type exceptionType = exception.GetType();
                        if (exceptionType == typeof(ArgumentNullException) || exceptionType == typeof(FormatException) || exceptionType == typeof(OverflowException))
                        {
                            uid = Guid.Empty;
                        }
                    }
                    if (!byte.TryParse(xml.GetAttribute("scale"), out scale))
                    {
                        scale = 2;
                    }
                    unit = xml.GetAttribute("unit");
                    // If parsing fails, calibration becomes the enum's default value.
                    Enum.TryParse(xml.GetAttribute("calibration"), out calibration);
                    // Dynamic mode reads ratios, scale factor, stage scaling, pointer and peak
                    // threshold; static and gradual read only pointer and threshold; oscillating
                    // reads none of these.
                    switch (calibration)
                    {
                        case CalibrationMode.Dynamic:
                            double.TryParse(xml.GetAttribute("scaleFactor"), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out scaleFactor);
                            double.TryParse(xml.GetAttribute("lowerBoundRatio"), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out lowerBoundRatio);
                            double.TryParse(xml.GetAttribute("upperBoundRatio"), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out upperBoundRatio);
                            bool.TryParse(xml.GetAttribute("scaleStages"), out scaleStages);
                            bool.TryParse(xml.GetAttribute("usePointer"), out usePointer);
                            byte.TryParse(xml.GetAttribute("belowPeakThreshold"), out belowPeakThreshold);
                            break;

                        case CalibrationMode.Static:
                        case CalibrationMode.Gradual:
                            bool.TryParse(xml.GetAttribute("usePointer"), out usePointer);
                            byte.TryParse(xml.GetAttribute("belowPeakThreshold"), out belowPeakThreshold);
                            break;
                    }
                    LoadUserData(xml);
                    // Must follow LoadUserData so the snapshot covers the loaded bounds and
                    // stages.
                    InitialHash = CurrentHash;
                }
            }

            /// <summary>
            /// Failed or missing numeric attributes set the bound to 0, since double.TryParse
            /// outputs 0 on failure. When useStages is false the stage array and color set are left
            /// as they were; when true a new array replaces the old one.
            /// </summary>
            internal void LoadUserData(XmlReader xml)
            {
                if (xml.HasAttributes)
                {
                    double.TryParse(xml.GetAttribute("lowerBound"), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out lowerBound);
                    double.TryParse(xml.GetAttribute("upperBound"), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out upperBound);
                    bool.TryParse(xml.GetAttribute("useStages"), out useStages);
                    if (useStages)
                    {
                        ColorSet parsedColorSet;
                        // An unparseable color set keeps the previous value instead of resetting
                        // it.
                        if (Enum.TryParse(xml.GetAttribute("colorSet"), out parsedColorSet))
                        {
                            colorSet = parsedColorSet;
                        }
                        stages = new KeyValuePair<double, string>[3];
                        ReadStages(xml, stages);
                    }
                }
            }

            /// <summary>
            /// Writes one "item" element with the identifying type, guid and calibration plus the
            /// editable values, and only when Changed is set. useStages is written only when true,
            /// so a missing attribute reads back as false.
            /// </summary>
            internal void StoreUserData(XmlWriter xml)
            {
                if (changed)
                {
                    xml.WriteStartElement("item");
                    xml.WriteAttributeString("type", type);
                    xml.WriteAttributeString("guid", uid.ToString());
                    xml.WriteAttributeString("calibration", calibration.ToString());
                    xml.WriteAttributeString("lowerBound", lowerBound.ToString(NumberFormatInfo.InvariantInfo));
                    xml.WriteAttributeString("upperBound", upperBound.ToString(NumberFormatInfo.InvariantInfo));
                    if (useStages)
                    {
                        xml.WriteAttributeString("useStages", useStages.ToString());
                        WriteStages(xml, stages);
                    }
                    xml.WriteEndElement();
                }
            }

            /// <summary>
            /// Fills entry i from attributes with suffix i+1 (stage1, color1 to stage3, color3); a
            /// missing threshold becomes 0 and a missing color gets the fixed default below.
            /// </summary>
            private void ReadStages(XmlReader xml, KeyValuePair<double, string>[] stages)
            {
                double stage;
                for (int i = 0, j = 1; i < stages.Length; i++, j++)
                {
                    double.TryParse(xml.GetAttribute("stage" + j), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out stage);
                    string color = xml.GetAttribute("color" + j);
                    if (string.IsNullOrEmpty(color))
                    {
                        // optional attribute; assign default value
                        color = "#00FFFFFF";
                    }
                    stages[i] = new KeyValuePair<double, string>(stage, color);
                }
            }

            /// <summary>
            /// Writes the same stage1/color1 to stage3/color3 naming that ReadStages expects, with
            /// invariant number formatting.
            /// </summary>
            private void WriteStages(XmlWriter xml, KeyValuePair<double, string>[] stages)
            {
                for (int i = 0, j = 1; i < stages.Length; i++, j++)
                {
                    var stage = stages[i];
                    xml.WriteAttributeString("stage" + j, stage.Key.ToString(NumberFormatInfo.InvariantInfo));
                    xml.WriteAttributeString("color" + j, stage.Value.ToString(NumberFormatInfo.InvariantInfo));
                }
            }

            /// <summary>
            /// Must produce the same value as ConfigPopup.GetHashCode for the same inputs:
            /// oscillating hashes only the upper bound; otherwise lower*31+upper, then stage1 and
            /// stage2 folded in the same way. The third stage is left out because Confirm pins it
            /// to the upper bound.
            /// </summary>
            private int GetUserConfigurationHashCode()
            {
                int hashCode = (calibration == CalibrationMode.Oscillating) ? upperBound.GetHashCode() : unchecked(lowerBound.GetHashCode() * 31 + upperBound.GetHashCode());
                if (useStages)
                {
                    hashCode = unchecked((hashCode * 31 + stages[0].Key.GetHashCode()) * 31 + stages[1].Key.GetHashCode());
                }
                return hashCode;
            }
        }

        /// <summary>
        /// Modal editor for one gauge's bounds and first two stage thresholds. It owns its header,
        /// buttons and input fields, validates the text entered, commits accepted values into the
        /// shared Configuration, reports each step through configurationAction and closes itself
        /// through onFinish.
        /// </summary>
        private sealed class ConfigPopup : CAlphaPopupBase, ILocalizable
        {
            private Configuration settings;
            private CAlphaPopupHeader header;
            private CAlphaPopupField lowerBoundField;
            private CAlphaPopupField upperBoundField;
            private CAlphaPopupField stage1Field;
            private CAlphaPopupField stage2Field;
            private CPopupClickArea okayButton;
            private CPopupClickArea cancelButton;
            private CPopupClickArea resetButton;
            private CTextPopup popup;
            private Action<CPopup.PopupResult> onFinish;
            private Action<ConfigurationAction, Guid> configurationAction;
            private string origin;
            private string title;
            private string text;
            /// <summary>
            /// Results of the most recent Validate call, reused by Confirm and by Localize while
            /// the validation popup is visible.
            /// </summary>
            private double lowerBound;
            private double upperBound;
            private double stage1;
            private double stage2;
            /// <summary>
            /// Hash of the last validated values, built in the same order as
            /// Configuration.GetUserConfigurationHashCode.
            /// </summary>
            private int hash;

            /// <summary>
            /// Rejects null display, callbacks or settings; origin may be null. The popup is built
            /// immediately by run.
            /// </summary>
            public ConfigPopup(Canvas display, Action<CPopup.PopupResult> onFinish, Action<ConfigurationAction, Guid> configurationAction, Configuration settings, string origin)
            {
                if (display == null)
                {
                    throw new ArgumentNullException("display");
                }
                if (onFinish == null)
                {
                    throw new ArgumentNullException("onFinish");
                }
                if (configurationAction == null)
                {
                    throw new ArgumentNullException("configurationAction");
                }
                if (settings == null)
                {
                    throw new ArgumentNullException("settings");
                }

                this.onFinish = onFinish;
                this.configurationAction = configurationAction;
                this.settings = settings;
                this.origin = origin;
                run(display);
            }

            /// <summary>
            /// Builds header, the three buttons bound to keyboard keys Select, Esc and
            /// LeftBottomMenu, and the input fields, then localizes and fills them. Failures are
            /// logged, not thrown.
            /// </summary>
            public void run(Canvas display)
            {
                try
                {
                    base.run(display);

                    header = new CAlphaPopupHeader(_defaultHeaderData);
                    header.run(this);
                    header._hint = "#item.config.hint";

                    okayButton = CPopupClickArea.create(this, _defaultClickOkData, this, (int)CTastatur.BtnID.Select);
                    cancelButton = CPopupClickArea.create(this, _defaultClickEscData, this, (int)CTastatur.BtnID.Esc);
                    resetButton = CPopupClickArea.create(this, ClickButtonData[2, 0], this, (int)CTastatur.BtnID.LeftBottomMenu);
                    resetButton._text = "#item.config.reset";

                    lowerBoundField = myInputList.createInputField(InputFieldData[0]);
                    lowerBoundField._caption = "#meter.config.lowerBound";
                    upperBoundField = myInputList.createInputField(InputFieldData[1]);
                    upperBoundField._caption = "#meter.config.upperBound";

                    var mode = settings.Calibration;
                    // The lower bound is not editable in dynamic mode, whose calculator takes only
                    // an upper bound, or in oscillating mode, where Validate derives it.
                    if (mode == CalibrationMode.Dynamic || mode == CalibrationMode.Oscillating)
                    {
                        lowerBoundField._isDisabled = true;
                    }

                    // Stage fields exist only when stages are used; Localize, Update and Validate
                    // rely on the same condition before touching them.
                    if (settings.UseStages)
                    {
                        stage1Field = myInputList.createInputField(InputFieldData[3]);
                        stage2Field = myInputList.createInputField(InputFieldData[4]);
                    }

                    Localize();
                    Update();
                }
                catch (Exception exception)
                {
                    CLog.logError(this.GetType().FullName, exception);
                }
            }

            /// <summary>
            /// Builds the title: with no origin, the caption; with an origin that is a localization
            /// key, both translated, such as "Tank: Level"; otherwise origin and caption as given.
            /// Field values get the current culture's decimal separator so typed numbers match the
            /// active culture.
            /// </summary>
            public void Localize()
            {
                title = string.IsNullOrEmpty(origin) ?
                    settings.Caption : origin.IsL10NKey() ?
                        CTranslate.translate(origin) + ": " + CTranslate.translate(settings.Caption) : origin + ": " + settings.Caption;
                header._title = title;

                string separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

                lowerBoundField._caption = "#meter.config.lowerBound";
                lowerBoundField._value = lowerBoundField._value.ReplaceDecimalSeparator(separator);

                upperBoundField._caption = "#meter.config.upperBound";
                upperBoundField._value = upperBoundField._value.ReplaceDecimalSeparator(separator);

                if (settings.UseStages)
                {
                    string stageCaption = CTranslate.translate("#meter.config.stage");
                    stage1Field._caption = stageCaption + " #1";
                    stage2Field._caption = stageCaption + " #2";
                    stage1Field._value = stage1Field._value.ReplaceDecimalSeparator(separator);
                    stage2Field._value = stage2Field._value.ReplaceDecimalSeparator(separator);
                }

                // An open validation message is rebuilt by revalidating, so its text and title
                // switch language too.
                if (popup != null && popup.IsVisible)
                {
                    string header = string.Format("{0} - {1}", CTranslate.translate("#item.config.validation.title"), title);
                    Validate(ref lowerBound, ref upperBound, ref stage1, ref stage2, ref hash, ref text);
                    popup.SetTitle(header);
                    popup.SetText(text);
                }
            }

            /// <summary>
            /// Hides the base clear, releasing every child control and both callbacks; after Hide
            /// runs it, no key press can reach Confirm or Abort with live callbacks.
            /// </summary>
            public new void clear()
            {
                try
                {
                    base.clear();
                    if (header != null)
                    {
                        header.clear();
                        header = null;
                    }
                    if (lowerBoundField != null)
                    {
                        lowerBoundField.clear();
                        lowerBoundField = null;
                    }
                    if (upperBoundField != null)
                    {
                        upperBoundField.clear();
                        upperBoundField = null;
                    }
                    if (stage1Field != null)
                    {
                        stage1Field.clear();
                        stage1Field = null;
                    }
                    if (stage2Field != null)
                    {
                        stage2Field.clear();
                        stage2Field = null;
                    }
                    if (resetButton != null)
                    {
                        resetButton.clear();
                        resetButton = null;
                    }
                    if (okayButton != null)
                    {
                        okayButton.clear();
                        okayButton = null;
                    }
                    if (cancelButton != null)
                    {
                        cancelButton.clear();
                        cancelButton = null;
                    }
                    popup = null;
                    onFinish = null;
                    configurationAction = null;
                }
                catch (Exception exception)
                {
                    CLog.logError(this.GetType().FullName, exception);
                }
            }

            /// <summary>
            /// Focus goes to the upper bound field because it is editable in every calibration
            /// mode.
            /// </summary>
            internal void Show()
            {
                show();
                CTastatur._item._focus = upperBoundField;
            }

            /// <summary>
            /// Releases the child controls before hiding the popup itself.
            /// </summary>
            internal void Hide()
            {
                clear();
                hide();
            }

            /// <summary>
            /// Only primary key-ups are handled, mapped to the three buttons created in run;
            /// exceptions from the actions are logged.
            /// </summary>
            public override void onKeyUp(int key, bool isPrimary)
            {
                try
                {
                    if (isPrimary)
                    {
                        switch (key)
                        {
                            case (int)CTastatur.BtnID.Select:
                                Confirm();
                                break;

                            case (int)CTastatur.BtnID.Esc:
                                Abort();
                                break;

                            case (int)CTastatur.BtnID.LeftBottomMenu:
                                Reset();
                                break;
                        }
                    }
                }
                catch (Exception exception)
                {
                    CLog.logError(this.GetType().FullName, exception);
                }
            }

            /// <summary>
            /// Fills the fields from the settings using current-culture formatting; the third stage
            /// is not editable and is not shown.
            /// </summary>
            internal void Update()
            {
                lowerBoundField._value = settings.LowerBound.ToString();
                upperBoundField._value = settings.UpperBound.ToString();
                if (settings.UseStages && settings.Stages != null && settings.Stages.Length > 1)
                {
                    stage1Field._value = settings.Stages[0].Key.ToString();
                    stage2Field._value = settings.Stages[1].Key.ToString();
                }
            }

            /// <summary>
            /// On valid input, compares the new hash with both snapshots. With initial bounds 0 and
            /// 100 and input 0 and 120, the hash differs from both, Changed becomes true and the
            /// values are copied. Entering 0 and 100 again matches InitialHash: Changed is cleared,
            /// State becomes Reset and the values are not copied. Invalid input shows the failure
            /// text instead of closing.
            /// </summary>
            private void Confirm()
            {
                if (Validate(ref lowerBound, ref upperBound, ref stage1, ref stage2, ref hash, ref text))
                {
                    if (hash != settings.CurrentHash && hash != settings.InitialHash)
                    {
                        settings.Changed = true;
                    }
                    if (settings.Changed)
                    {
                        if (hash == settings.InitialHash)
                        {
                            settings.Changed = false;
                            settings.State = ConfigurationAction.Reset;
                        }
                        else
                        {
                            settings.LowerBound = lowerBound;
                            settings.UpperBound = upperBound;
                            if (settings.UseStages)
                            {
                                settings.Stages[0] = new KeyValuePair<double, string>(stage1, settings.Stages[0].Value);
                                settings.Stages[1] = new KeyValuePair<double, string>(stage2, settings.Stages[1].Value);
                                // The last stage always tracks the upper bound.
                                settings.Stages[2] = new KeyValuePair<double, string>(settings.UpperBound, settings.Stages[2].Value);
                            }
                        }
                    }
                    // Confirm is always reported first; a pending Reset is then cleared and
                    // followed by a Clear action for the same UID.
                    configurationAction(ConfigurationAction.Confirm, settings.UID);
                    if (settings.State == ConfigurationAction.Reset)
                    {
                        settings.State = ConfigurationAction.None;
                        configurationAction(ConfigurationAction.Clear, settings.UID);
                    }
                    onFinish(CPopup.PopupResult.Confirmed);
                }
                else
                {
                    string header = string.Format("{0} - {1}", CTranslate.translate("#item.config.validation.title"), title);
                    ShowPopup(header, text);
                }
            }

            /// <summary>
            /// Marks the settings as reset and notifies immediately while the popup stays open; a
            /// later Confirm sends Clear, while Abort sends Preview and drops the reset state.
            /// </summary>
            private void Reset()
            {
                settings.State = ConfigurationAction.Reset;
                configurationAction(ConfigurationAction.Reset, settings.UID);
            }

            /// <summary>
            /// Cancelling after a reset sends Preview and returns State to None before closing as
            /// rejected.
            /// </summary>
            private void Abort()
            {
                if (settings.State == ConfigurationAction.Reset)
                {
                    settings.State = ConfigurationAction.None;
                    configurationAction(ConfigurationAction.Preview, settings.UID);
                }
                onFinish(CPopup.PopupResult.Rejected);
            }

            /// <summary>
            /// Folds the values left to right as hash*31+value hash from 0, so one value gives its
            /// own hash and two give first*31+second, matching the configuration's hash.
            /// </summary>
            private int GetHashCode(params double[] values)
            {
                int hashCode = 0;
                foreach (double value in values)
                {
                    hashCode = unchecked(hashCode * 31 + value.GetHashCode());
                }
                return hashCode;
            }

            /// <summary>
            /// Stops at the first failure, puts the message into text and returns false.
            /// Oscillating mode only needs a positive upper bound and sets lower to its negative.
            /// Other modes need lower &lt; upper, and with stages lower ≤ stage1 ≤ stage2 ≤ upper;
            /// for bounds 0 and 100, stages 60 and 40 fail.
            /// </summary>
            private bool Validate(ref double lowerBound, ref double upperBound, ref double stage1, ref double stage2, ref int hash, ref string text)
            {
                if (!TryParse(lowerBoundField._value, out lowerBound))
                {
                    text = GetFormatFailureText(lowerBoundField._caption, lowerBoundField._value);
                    return false;
                }
                if (!TryParse(upperBoundField._value, out upperBound))
                {
                    text = GetFormatFailureText(upperBoundField._caption, upperBoundField._value);
                    return false;
                }
                var mode = settings.Calibration;
                if (mode != CalibrationMode.Oscillating)
                {
                    if (upperBound <= lowerBound)
                    {
                        text = GetValueFailureText(lowerBoundField._caption, upperBoundField._caption, lowerBound, upperBound);
                        return false;
                    }
                    if (settings.UseStages)
                    {
                        if (!TryParse(stage1Field._value, out stage1))
                        {
                            text = GetFormatFailureText(stage1Field._caption, stage1Field._value);
                            return false;
                        }
                        if (!TryParse(stage2Field._value, out stage2))
                        {
                            text = GetFormatFailureText(stage2Field._caption, stage2Field._value);
                            return false;
                        }
                        if (stage1 < lowerBound || stage2 < lowerBound || stage2 < stage1 || stage1 > upperBound || stage2 > upperBound)
                        {
                            text = GetValueFailureText(stage1Field._caption, stage2Field._caption, stage1, stage2);
                            return false;
                        }
                        // Hash inputs and order must match GetUserConfigurationHashCode for the
                        // same mode.
                        hash = GetHashCode(lowerBound, upperBound, stage1, stage2);
                    }
                    else
                    {
                        hash = GetHashCode(lowerBound, upperBound);
                    }
                }
                else
                {
                    if (upperBound <= 0)
                    {
                        text = GetValueFailureText(upperBoundField._caption, upperBound);
                        return false;
                    }
                    lowerBound = -upperBound;
                    hash = GetHashCode(upperBound);
                }
                return true;
            }

            /// <summary>
            /// Tries the current culture first, then the invariant culture, so input is accepted in
            /// either notation.
            /// </summary>
            private bool TryParse(string text, out double value)
            {
                if (!double.TryParse(text, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out value) && !double.TryParse(text, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out value))
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// The translated message, then the field caption and the offending text in brackets on
            /// the next line.
            /// </summary>
            private string GetFormatFailureText(string field, string value)
            {
                return string.Format(CTranslate.translate("#meter.config.validation.invalidFormat") + Environment.NewLine + "{0} [{1}]", field, value);
            }

            private string GetValueFailureText(string field, double value)
            {
                return string.Format(CTranslate.translate("#meter.config.validation.invalidValue") + Environment.NewLine + "{0} [{1}]", field, value);
            }

            private string GetValueFailureText(string field1, string field2, double value1, double value2)
            {
                // Placeholder 0 is the line break between the two caption and value pairs.
                return string.Format(CTranslate.translate("#meter.config.validation.invalidValue") + Environment.NewLine + "{1}\t [{2}]{0}{3}\t [{4}]", Environment.NewLine, field1, value1, field2, value2);
            }

            /// <summary>
            /// The message popup is created once, hosted in the parent panel or, without a Panel
            /// parent, in this popup, and reused for later failures.
            /// </summary>
            private void ShowPopup(string title, string text)
            {
                if (popup == null)
                {
                    popup = new CTextPopup();
                    var panel = this.Parent as Panel ?? this;
                    popup.Run(panel);
                }
                popup.Show(title, text, OnPopupFinish);
            }

            /// <summary>
            /// Only hides the message popup, keeping the instance for the next validation failure.
            /// </summary>
            private void OnPopupFinish(CPopup.PopupResult result)
            {
                popup.Hide();
            }
        }
    }
}
