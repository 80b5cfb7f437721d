using ObdaLio.Common.Common;
using ObdaLio.Common.Enums;
using ObdaLio.Common.Properties;
using ObdaLio.Helpers;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    /// <summary>
    /// Control an equalizer-audio device, such as DVR, gaming console, set-top-box, media player, or television. Alexa, set treble to 3.
    /// </summary>
    public class AlexaEqualizerController : AlexaCapabilityInterface
    {
        /// <summary>
        /// Object constructor.
        /// </summary>
        public AlexaEqualizerController()
        {
            this.BassReference = new AlexaIntegerProperty();
            this.MidRangeReference = new AlexaIntegerProperty();
            this.TrebleReference = new AlexaIntegerProperty();
            this.BandsMinimumValue = -10;
            this.BandsMaximumValue = 10;
            this.MovieFunctionReference = new FunctionReference();
            this.MusicFunctionReference = new FunctionReference();
            this.NightFunctionReference = new FunctionReference();
            this.SportFunctionReference = new FunctionReference();
            this.TVFunctionReference = new FunctionReference();
            this.CurrentModeReference = new AlexaBOSEnumProperty();
            this.LastMode = AlexaSupportedEqualizerModes.NIGHT.ToString();
        }

        /// <summary>
        /// Serialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public AlexaEqualizerController(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        /// <summary>
        /// Name of interface used when declaring capabilities.
        /// </summary>
        public override string InterfaceName => "Alexa.EqualizerController";

        /// <summary>
        /// Reference to value used to set band value. Valid values are 0 for most devices, -1 to 1, -10 to 10, -12 to 12, or -15 to 15.
        /// </summary>
        [SettingInfo(DisplayName = "Bass Reference", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib", Category = "Bands")]
        public AlexaIntegerProperty BassReference { get; set; }

        /// <summary>
        /// Reference to value used to set band value. Valid values are 0 for most devices, -1 to 1, -10 to 10, -12 to 12, or -15 to 15.
        /// </summary>
        [SettingInfo(DisplayName = "Midrange Reference", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib", Category = "Bands")]
        public AlexaIntegerProperty MidRangeReference { get; set; }

        /// <summary>
        /// Reference to value used to set band value. Valid values are 0 for most devices, -1 to 1, -10 to 10, -12 to 12, or -15 to 15.
        /// </summary>
        [SettingInfo(DisplayName = "Treble Reference", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib", Category = "Bands")]
        public AlexaIntegerProperty TrebleReference { get; set; }

        /// <summary>
        /// Minimum value for bass, mid-range, and treble bands.
        /// </summary>
        [SettingInfo(DisplayName = "Minimum Value", Category = "Bands")]
        public int BandsMinimumValue { get; set; }

        /// <summary>
        /// Maximum value for bass, mid-range, and treble bands.
        /// </summary>
        [SettingInfo(DisplayName = "Maximum Value", Category = "Bands")]
        public int BandsMaximumValue { get; set; }

        /// <summary>
        /// Function to execute when activating "MOVIE" mode. Alexa, set mode to movie.
        /// </summary>
        [SettingInfo(DisplayName = "Movie", Category = "Modes")]
        public FunctionReference MovieFunctionReference { get; set; }

        /// <summary>
        /// Function to execute when activating "MUSIC" mode. Alexa, set mode to music.
        /// </summary>
        [SettingInfo(DisplayName = "Music", Category = "Modes")]
        public FunctionReference MusicFunctionReference { get; set; }

        /// <summary>
        /// Function to execute when activating "NIGHT" mode. Alexa, set mode to night.
        /// </summary>
        [SettingInfo(DisplayName = "Night", Category = "Modes")]
        public FunctionReference NightFunctionReference { get; set; }

        /// <summary>
        /// Function to execute when activating "SPORT" mode. Alexa, set mode to sport.
        /// </summary>
        [SettingInfo(DisplayName = "Sport", Category = "Modes")]
        public FunctionReference SportFunctionReference { get; set; }

        /// <summary>
        /// Function to execute when activating "TV" mode. Alexa, set mode to tv.
        /// </summary>
        [SettingInfo(DisplayName = "TV", Category = "Modes")]
        public FunctionReference TVFunctionReference { get; set; }

        /// <summary>
        /// Current mode reference.
        /// </summary>
        [SettingInfo(DisplayName = "Current Mode Reference (display only)", Category = "Modes", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public AlexaBOSEnumProperty CurrentModeReference { get; set; }

        /// <summary>
        /// Keeps track of the last used mode set by Alexa.
        /// </summary>
        [SettingInfo(DisplayName = "Last Mode", ReadOnly = true, Hidden = true, Category = "Modes")]
        public string LastMode { get; set; }

        /// <summary>
        /// Start an logic processed by the object. This achieved by calling Start method of each Alexa interface.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            //Create event handlers for each value
            this.BassReference.PropertyChanged += BandsChanged;
            this.MidRangeReference.PropertyChanged += BandsChanged;
            this.TrebleReference.PropertyChanged += BandsChanged;
            this.CurrentModeReference.PropertyChanged += ModeChanged;
        }

        /// <summary>
        /// Stops an logic processed by the object. This achieved by calling Stop method of each Alexa interface.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            //Remove event handlers for each value
            this.BassReference.PropertyChanged -= BandsChanged;
            this.MidRangeReference.PropertyChanged -= BandsChanged;
            this.TrebleReference.PropertyChanged -= BandsChanged;
            this.CurrentModeReference.PropertyChanged -= ModeChanged;
        }

        /// <summary>
        /// Gets the Alexa device capabilities. A device may have more than one capability.
        /// </summary>
        /// <returns></returns>
        public override AlexaCapability GetCapability()
        {

            //Make sure interface has all required references configured to return a capability.
            if (!IsSet())
            {
                return null;
            }

            //Start of capability
            var cap = new AlexaCapability(this.InterfaceName);
            cap.Configurations = new AlexaConfigurations();

            if (!BassReference.IsEmpty() || !MidRangeReference.IsEmpty() || !TrebleReference.IsEmpty())
            {
                //Apply defaults where needed
                if (BandsMaximumValue <= 0) { BandsMaximumValue = 10; }

                cap.Configurations.Bands = new AlexaEqualizerBands(BandsMinimumValue, BandsMaximumValue);
                if (!BassReference.IsEmpty())
                {
                    cap.Configurations.Bands.AddBand(AlexaSupportedEqualizerBands.BASS);
                }
                if (!MidRangeReference.IsEmpty())
                {
                    cap.Configurations.Bands.AddBand(AlexaSupportedEqualizerBands.MIDRANGE);
                }
                if (!TrebleReference.IsEmpty())
                {
                    cap.Configurations.Bands.AddBand(AlexaSupportedEqualizerBands.TREBLE);
                }

                cap.Properties.Supported.Add(new AlexaSupportedProperty()
                {
                    Name = "bands"
                });
            }

            if (!MovieFunctionReference.IsEmpty() || !MusicFunctionReference.IsEmpty() || !NightFunctionReference.IsEmpty() || !SportFunctionReference.IsEmpty() || !TVFunctionReference.IsEmpty())
            {
                cap.Configurations.Modes = new AlexaEqualizerModes();
                if (!MovieFunctionReference.IsEmpty())
                {
                    cap.Configurations.Modes.AddMode(AlexaSupportedEqualizerModes.MOVIE);
                }
                if (!MusicFunctionReference.IsEmpty())
                {
                    cap.Configurations.Modes.AddMode(AlexaSupportedEqualizerModes.MUSIC);
                }
                if (!NightFunctionReference.IsEmpty())
                {
                    cap.Configurations.Modes.AddMode(AlexaSupportedEqualizerModes.NIGHT);
                }
                if (!SportFunctionReference.IsEmpty())
                {
                    cap.Configurations.Modes.AddMode(AlexaSupportedEqualizerModes.SPORT);
                }
                if (!TVFunctionReference.IsEmpty())
                {
                    cap.Configurations.Modes.AddMode(AlexaSupportedEqualizerModes.TV);
                }

                cap.Properties.Supported.Add(new AlexaSupportedProperty()
                {
                    Name = "modes"
                });
            }

            cap.Properties.ProactivelyReported = this.ProactivelyReported;
            cap.Properties.Retrievable = true;
            return cap;
        }

        /// <summary>
        /// Handles the device request, sends it to the server object to get the response.
        /// </summary>
        /// <returns></returns>
        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            //Alexa, set the [band] to *.
            if (directive.Header.Name == "SetBands")
            {
                if (directive.Payload.Bands != null)
                {
                    foreach (AlexaEqualizerBand band in directive.Payload.Bands)
                    {
                        //Alexa, set bass to 1.
                        if (band.Name == AlexaSupportedEqualizerBands.BASS.ToString())
                        {
                            BassReference.SetReferenceValue(band.Level);
                        }
                        //Alexa, set treble to 1.
                        else if (band.Name == AlexaSupportedEqualizerBands.TREBLE.ToString())
                        {
                            TrebleReference.SetReferenceValue(band.Level);
                        }
                        //Alexa, set midrange to 1.
                        else if (band.Name == AlexaSupportedEqualizerBands.MIDRANGE.ToString())
                        {
                            MidRangeReference.SetReferenceValue(band.Level);
                        }
                    }
                }
            }
            //Alexa, adjust the bass [up/down] *.
            else if (directive.Header.Name == "AdjustBands")
            {
                if (directive.Payload.Bands != null)
                {
                    foreach (AlexaEqualizerBand band in directive.Payload.Bands)
                    {
                        //Alexa, adjust the bass [up/down] *.
                        if (band.Name == AlexaSupportedEqualizerBands.BASS.ToString())
                        {
                            //Default to 1
                            int step = 1;

                            //If delta set, use it
                            if (band.LevelDelta != null)
                            {
                                step = (int)band.LevelDelta;
                            }

                            //If down, multiply by -1
                            if (band.LevelDirection == AlexaBandLevelDirection.DOWN.ToString())
                            {
                                step *= -1;
                            }

                            //Get current value, add increment value and set device value
                            int currentVal = (int)BassReference.GetValue();
                            currentVal = Math.Max(BandsMinimumValue, Math.Min(BandsMaximumValue, currentVal + step));
                            BassReference.SetValue(currentVal);
                        }
                        //Alexa, adjust the treble [up/down] *.
                        else if (band.Name == AlexaSupportedEqualizerBands.TREBLE.ToString())
                        {
                            //Default to 1
                            int step = 1;

                            //If delta set, use it
                            if (band.LevelDelta != null)
                            {
                                step = (int)band.LevelDelta;
                            }

                            //If down, multiply by -1
                            if (band.LevelDirection == AlexaBandLevelDirection.DOWN.ToString())
                            {
                                step *= -1;
                            }

                            //Get current value, add increment value and set device value
                            int currentVal = (int)TrebleReference.GetValue();
                            currentVal = Math.Max(BandsMinimumValue, Math.Min(BandsMaximumValue, currentVal + step));
                            TrebleReference.SetValue(currentVal);
                        }
                        //Alexa, adjust the midrange [up/down] *.
                        else if (band.Name == AlexaSupportedEqualizerBands.MIDRANGE.ToString())
                        {
                            //Default to 1
                            int step = 1;

                            //If delta set, use it
                            if (band.LevelDelta != null)
                            {
                                step = (int)band.LevelDelta;
                            }

                            //If down, multiply by -1
                            if (band.LevelDirection == AlexaBandLevelDirection.DOWN.ToString())
                            {
                                step *= -1;
                            }

                            //Get current value, add increment value and set device value
                            int currentVal = (int)MidRangeReference.GetValue();
                            currentVal = Math.Max(BandsMinimumValue, Math.Min(BandsMaximumValue, currentVal + step));
                            MidRangeReference.SetValue(currentVal);
                        }
                    }
                }
            }
            //Alexa, reset the bass *.
            else if (directive.Header.Name == "ResetBands")
            {
                if (directive.Payload.Bands != null)
                {
                    foreach (AlexaEqualizerBand band in directive.Payload.Bands)
                    {
                        //Alexa, reset the bass.
                        if (band.Name == AlexaSupportedEqualizerBands.BASS.ToString())
                        {
                            BassReference.SetReferenceValue(0);
                        }
                        //Alexa, reset the treble.
                        if (band.Name == AlexaSupportedEqualizerBands.TREBLE.ToString())
                        {
                            TrebleReference.SetReferenceValue(0);
                        }
                        //Alexa, reset the midrange.
                        if (band.Name == AlexaSupportedEqualizerBands.MIDRANGE.ToString())
                        {
                            MidRangeReference.SetReferenceValue(0);
                        }
                    }
                }
            }
            //Alexa, set mode to *.
            else if (directive.Header.Name == "SetMode" && directive.Payload.Mode != null)
            {
                //Alexa, set mode to movie
                if (directive.Payload.Mode == AlexaSupportedEqualizerModes.MOVIE.ToString())
                {
                    MovieFunctionReference.ExecuteFunctionNewThread();
                }
                //Alexa, set mode to music
                else if (directive.Payload.Mode == AlexaSupportedEqualizerModes.MUSIC.ToString())
                {
                    MusicFunctionReference.ExecuteFunctionNewThread();
                }
                //Alexa, set mode to night
                else if (directive.Payload.Mode == AlexaSupportedEqualizerModes.NIGHT.ToString())
                {
                    NightFunctionReference.ExecuteFunctionNewThread();
                }
                //Alexa, set mode to sport
                else if (directive.Payload.Mode == AlexaSupportedEqualizerModes.SPORT.ToString())
                {
                    SportFunctionReference.ExecuteFunctionNewThread();
                }
                //Alexa, set mode to tv
                else if (directive.Payload.Mode == AlexaSupportedEqualizerModes.TV.ToString())
                {
                    TVFunctionReference.ExecuteFunctionNewThread();
                }

                //Set the last mode and trigger refresh. Used when returning from other source, off, etc.
                this.LastMode = directive.Payload.Mode;
                Host.PropertyChanged(nameof(LastMode), LastMode);

                //Update device value so that the mode change can be seen on BOSSwitch
                if (!CurrentModeReference.IsEmpty())
                {
                    var modeValue = (BOSCommon.ValueTypes.BOSEnum)CurrentModeReference.Value;
                    foreach (var statusVal in modeValue.StatusValues)
                    {
                        if (statusVal.Text.Equals(directive.Payload.Mode, StringComparison.InvariantCultureIgnoreCase))
                        {
                            modeValue.Mode = statusVal.Value;
                            break;
                        }
                    }
                }
            }

            //Build a response
            AlexaResponse response = AlexaResponseHelper.CreateAlexaResponse(directive, "Response", "Alexa");

            //Get value of property that needs to be returned to Alexa to show that the directive was processed without error and return.
            //Context or change.
            response.Context.Properties = GetProperties();

            //Return response
            return response;

        }

        /// <summary>
        /// Gets property values for interface. A capability may have more than one property.
        /// </summary>
        /// <returns></returns>
        public override List<AlexaProperty> GetProperties()
        {
            var props = new List<AlexaProperty>();
            var bandProp = GetBandProperty();
            if (bandProp != null)
            {
                props.Add(bandProp);
            }
            var modeProp = GetModeProperty();
            if (modeProp != null)
            {
                props.Add(modeProp);
            }
            return props;
        }

        private AlexaProperty GetBandProperty()
        {
            if (!BassReference.IsEmpty() || !MidRangeReference.IsEmpty() || !TrebleReference.IsEmpty())
            {
                var prop = new AlexaProperty()
                {
                    Name = "bands",
                    Namespace = InterfaceName
                };

                var bands = new List<AlexaEqualizerBand>();
                if (!BassReference.IsEmpty())
                {
                    bands.Add(new AlexaEqualizerBand()
                    {
                        Name = AlexaSupportedEqualizerBands.BASS.ToString(),
                        Value = (int)BassReference.GetValue()
                    });
                }
                if (!MidRangeReference.IsEmpty())
                {
                    bands.Add(new AlexaEqualizerBand()
                    {
                        Name = AlexaSupportedEqualizerBands.MIDRANGE.ToString(),
                        Value = (int)MidRangeReference.GetValue()
                    });
                }
                if (!TrebleReference.IsEmpty())
                {
                    bands.Add(new AlexaEqualizerBand()
                    {
                        Name = AlexaSupportedEqualizerBands.TREBLE.ToString(),
                        Value = (int)TrebleReference.GetValue()
                    });
                }
                prop.Value = bands;
                return prop;
            }
            else
            {
                return null;
            }
        }

        private AlexaProperty GetModeProperty()
        {
            if (!MovieFunctionReference.IsEmpty() || !MusicFunctionReference.IsEmpty() || !NightFunctionReference.IsEmpty() || !SportFunctionReference.IsEmpty() || !TVFunctionReference.IsEmpty())
            {
                var value = LastMode;

                //If current reference mode does not contain text, use last mode.
                if (!CurrentModeReference.IsEmpty())
                {
                    value = CurrentModeReference.GetValue().ToString();
                    if (value.Contains(AlexaSupportedEqualizerModes.MOVIE.ToString()))
                    {
                        value = AlexaSupportedEqualizerModes.MOVIE.ToString();
                    }
                    else if (value.Contains(AlexaSupportedEqualizerModes.MUSIC.ToString()))
                    {
                        value = AlexaSupportedEqualizerModes.MUSIC.ToString();
                    }
                    else if (value.Contains(AlexaSupportedEqualizerModes.NIGHT.ToString()))
                    {
                        value = AlexaSupportedEqualizerModes.NIGHT.ToString();
                    }
                    else if (value.Contains(AlexaSupportedEqualizerModes.SPORT.ToString()))
                    {
                        value = AlexaSupportedEqualizerModes.SPORT.ToString();
                    }
                    else if (value.Contains(AlexaSupportedEqualizerModes.TV.ToString()))
                    {
                        value = AlexaSupportedEqualizerModes.TV.ToString();
                    }
                    else
                    {
                        value = LastMode;
                    }
                }

                return new AlexaProperty()
                {
                    Namespace = InterfaceName,
                    Name = "mode",
                    Value = value
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Checks all required fields needed build a capability. For example there must be a power reference, and help description required for power controller interface.
        /// </summary>
        /// <returns></returns>
        protected override bool IsSet()
        {
            if (BassReference.IsEmpty() && MidRangeReference.IsEmpty() && TrebleReference.IsEmpty() && MovieFunctionReference.IsEmpty() && MusicFunctionReference.IsEmpty() && NightFunctionReference.IsEmpty() && SportFunctionReference.IsEmpty() && TVFunctionReference.IsEmpty())
            {
                return false;
            }
            return true;
        }

        private void BandsChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(GetBandProperty(), this);
        }

        private void ModeChanged(string deviceName, string propertyName, object value)
        {
            Endpoint.OnValueChanged(GetModeProperty(), this);
        }

    }
}
