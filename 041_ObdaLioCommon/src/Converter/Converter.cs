/*
 * Translates between Alexa smart-home messages and the internal BOS request and response model,
 * one direction at a time. An incoming directive is first mapped by its header namespace and name
 * into a BOSRequest carrying a command type, a reference and a value; a null result with an
 * InvalidDirective code means the directive is not handled. After the device side answers, the
 * same AlexaRequest and the resulting BOSResponse go to GetAlexaResponse, which turns failure
 * statuses into ErrorResponse events and otherwise builds a Response, StateReport or
 * ActivationStarted event through CreateAlexaResponse. Discovery takes a separate path: device
 * reference lists become endpoints with capability descriptions. All members are static and share
 * no state.
 */
using ObdaLio.Common;
using ObdaLio.Common.Discovery;
using ObdaLio.Common.Enums;
using ObdaLio.Helpers;
using System;
using System.Collections.Generic;

namespace ObdaLio.Converter
{
    /// <summary>
    /// Holds only static methods and no fields, so each call depends only on its arguments. The one
    /// ordering rule is that a reply must be built from the same AlexaRequest that was converted,
    /// because replies copy its correlation token and endpoint and several of them echo values from
    /// its payload rather than from the device response.
    /// </summary>
    public class Converter
    {
        /// <summary>
        /// Builds the BOSRequest for a directive by choosing a Reference from the namespace and a
        /// CommandType and Value from the name and payload. For example, namespace
        /// Alexa.BrightnessController, name SetBrightness and Brightness 40 give CommandType Set,
        /// Reference Brightness and Value 40, with HostId taken from the endpoint id. The method
        /// returns null whenever the namespace is unknown, the name is not handled for that
        /// namespace, or a required optional payload value is absent. The one exception is the
        /// playback branch, which always returns an object.
        /// </summary>
        public static BOSRequest AlexaRequestToNORSAVANRequest(AlexaRequest alexaRequest, out ObdaLioError alexaError)
        {
            //initializing return object NorsavanRequest
            BOSRequest norsaVanRequest = new BOSRequest();

            //initializing out parameter ObdaLioError
            alexaError = new ObdaLioError();
            // The out parameter starts as None so a successful mapping, including discovery,
            // leaves it None. Every path that returns null sets InvalidDirective first, so callers
            // can rely on either check.
            alexaError.ErrorCode = ObdaLioErrorEnum.None;

            //checking for those directives which don't have an endpoint so endpoint should be null
            //such as discovery as when customer discovers his devices on alexa app
            if (alexaRequest.Directive.Header.Namespace == "Alexa.Discovery")
            {
                // Discovery is returned with only its command type set. HostId stays unset because
                // this check runs before the endpoint is read, and the discovery reply is built
                // separately by GetAlexaDiscoveryResponse.
                norsaVanRequest.CommandType = BOSCommandType.Discovery;

                //returning norsavanRequest if namespace comes as Alexa.Discovery
                return norsaVanRequest;
            }

            //mapping device id from alexa request to the request host id
            norsaVanRequest.HostId = alexaRequest.Directive.Endpoint.EndpointId;


            //getting className of request and setting accordingly in bosrequest
            switch (alexaRequest.Directive.Header.Namespace)
            {

                // The base Alexa namespace only handles ReportState. Any other name leaves the
                // inner switch and reaches the shared invalid-directive return at the end of the
                // method.
                case "Alexa":
                    {
                        //switch case for mapping name from alexa request to command type
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "ReportState":
                                norsaVanRequest.CommandType = BOSCommandType.Get;
                                // Reference All asks the device side for every state it has.
                                // GetAlexaResponse then turns each returned reference value into
                                // one context property of a StateReport.
                                norsaVanRequest.Reference = BOSReference.All;
                                return norsaVanRequest;
                            default:
                                break;
                        }
                    }
                    break;

                case "Alexa.BrightnessController":
                    {
                        // The reference is set once for every name in this namespace, before the
                        // name is inspected. If the method then returns null, the partly filled
                        // object is simply discarded.
                        norsaVanRequest.Reference = BOSReference.Brightness;
                        //switch case for mapping name from alexa request to command type
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "AdjustBrightness":
                                {
                                    // The delta is sent as SetDelta, so the device applies it
                                    // relative to its current level. For example, BrightnessDelta
                                    // -25 on a lamp at 60 should end near 35. That final level is
                                    // known only to the device, which is why the reply for this
                                    // directive reads it from the response values.
                                    norsaVanRequest.CommandType = BOSCommandType.SetDelta;
                                    // CommandType is assigned before this check. If the delta is
                                    // missing, control falls to the break and then to the
                                    // InvalidDirective return, so the half-set command never
                                    // leaves the method.
                                    if (alexaRequest.Directive.Payload.BrightnessDelta.HasValue)
                                    {
                                        norsaVanRequest.Value = alexaRequest.Directive.Payload.BrightnessDelta.Value;
                                        return norsaVanRequest;
                                    }
                                }
                                break;

                            case "SetBrightness":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.Set;
                                    // SetBrightness carries an absolute level, so it maps to Set
                                    // rather than SetDelta. A missing level again ends in the
                                    // InvalidDirective return.
                                    if (alexaRequest.Directive.Payload.Brightness.HasValue)
                                    {
                                        norsaVanRequest.Value = alexaRequest.Directive.Payload.Brightness.Value;
                                        return norsaVanRequest;
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    break;

                case "Alexa.ColorTemperatureController":
                    {
                        norsaVanRequest.Reference = BOSReference.ColorTemperature;
                        //switch case for mapping name from alexa request to command type
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            // Increase and decrease directives carry no amount, so a fixed step of
                            // -1 or +1 is sent as SetDelta. The size of one step in kelvin is left
                            // to whatever handles the request on the device side.
                            case "DecreaseColorTemperature":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.SetDelta;
                                    norsaVanRequest.Value = -1;
                                    return norsaVanRequest;
                                }

                            case "IncreaseColorTemperature":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.SetDelta;
                                    norsaVanRequest.Value = 1;
                                    return norsaVanRequest;
                                }

                            case "SetColorTemperature":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.Set;
                                    // The kelvin value is sent only when present. Without it,
                                    // control falls to the break and the method returns null with
                                    // InvalidDirective.
                                    if (alexaRequest.Directive.Payload.ColorTemperatureInKelvin.HasValue)
                                    {
                                        norsaVanRequest.Value = alexaRequest.Directive.Payload.ColorTemperatureInKelvin.Value;
                                        return norsaVanRequest;
                                    }
                                }
                                break;

                            default:
                                break;
                        }

                    }
                    break;

                case "Alexa.ColorController":
                    {
                        norsaVanRequest.Reference = BOSReference.Color;
                        //switch case for mapping name from alexa request to command type
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "SetColor":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.Set;
                                    // The hue, saturation and brightness from the payload are
                                    // passed to an RGBColor constructor, and the resulting object
                                    // itself becomes the Value, not the three raw numbers.
                                    var color = new RGBColor(alexaRequest.Directive.Payload.Color.Hue,
                                        alexaRequest.Directive.Payload.Color.Saturation, alexaRequest.Directive.Payload.Color.Brightness);

                                    norsaVanRequest.Value = color;
                                    return norsaVanRequest;
                                }
                            default:
                                break;
                        }
                    }
                    break;

                case "Alexa.LockController":
                    {
                        // The reference is set for every name in this namespace. This branch
                        // returns directly instead of breaking, so no name here can reach the
                        // InvalidDirective return.
                        norsaVanRequest.Reference = BOSReference.Lock;
                        //switch case for mapping name from alexa request to command type
                        //lock value is 1 i.e. boolean
                        if (alexaRequest.Directive.Header.Name == "Unlock")
                        {
                            // Only the exact name Unlock maps to false. Every other name,
                            // including Lock, maps to true, so this branch never returns null.
                            norsaVanRequest.Value = false;
                        }
                        else
                        {
                            norsaVanRequest.Value = true;
                        }
                        norsaVanRequest.CommandType = BOSCommandType.Set;
                        return norsaVanRequest;
                    }
                   

                case "Alexa.PercentageController":
                    {
                        // Both percentage directives share one reference; the name decides whether
                        // the value is absolute or a delta.
                        norsaVanRequest.Reference = BOSReference.Percentage;
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "SetPercentage":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.Set;
                                    // Payload.Percentage is copied without a HasValue check. When
                                    // it holds no value, boxing it yields null, and that null
                                    // becomes the request value.
                                    norsaVanRequest.Value = alexaRequest.Directive.Payload.Percentage;
                                    return norsaVanRequest;
                                }

                            case "AdjustPercentage":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.SetDelta;
                                    // AdjustPercentage requires a delta. Without one, the SetDelta
                                    // command is dropped and the method returns null with
                                    // InvalidDirective.
                                    if (alexaRequest.Directive.Payload.PercentageDelta.HasValue)
                                    {
                                        norsaVanRequest.Value = alexaRequest.Directive.Payload.PercentageDelta.Value;
                                        return norsaVanRequest;
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    break;

                case "Alexa.PlaybackController":
                    {
                        //switch case for mapping name from alexa request to command type
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            // Each playback name selects its own reference and carries no value,
                            // because the action itself is the whole command.
                            case "Play":
                                norsaVanRequest.Reference = BOSReference.Play;
                                break;

                            case "Pause":
                                norsaVanRequest.Reference = BOSReference.Pause;
                                break;

                            case "Stop":
                                norsaVanRequest.Reference = BOSReference.Stop;
                                break;

                            case "StartOver":
                                norsaVanRequest.Reference = BOSReference.StartOver;
                                break;

                            case "Previous":
                                norsaVanRequest.Reference = BOSReference.Previous;
                                break;

                            case "Next":
                                norsaVanRequest.Reference = BOSReference.Next;
                                break;

                            case "Rewind":
                                norsaVanRequest.Reference = BOSReference.Rewind;
                                break;

                            case "FastForward":
                                norsaVanRequest.Reference = BOSReference.FastForward;
                                break;

                            default:
                                break;
                        }
                        // Run is set only when a name above matched. An unknown name leaves
                        // Reference at None and CommandType unset. The request is still returned
                        // with the error code left at None, unlike the other namespaces, which
                        // return null.
                        if (norsaVanRequest.Reference != BOSReference.None)
                        {
                            norsaVanRequest.CommandType = BOSCommandType.Run;
                        }


                        return norsaVanRequest;
                    }
                   

                case "Alexa.PowerController":
                    {
                        // The reference and command type are set before the name check. A name
                        // other than TurnOn or TurnOff skips both returns, reaches the break, and
                        // ends in the InvalidDirective return.
                        norsaVanRequest.Reference = BOSReference.Power;
                        norsaVanRequest.CommandType = BOSCommandType.Set;

                        //switch case for mapping name from alexa request to command type
                        //here true for Turn on as action and false for turn off
                        if (alexaRequest.Directive.Header.Name == "TurnOn")
                        {
                            // True means on and false means off. GetAlexaResponse uses the same
                            // convention when it turns a Power value into ON or OFF in a state
                            // report.
                            norsaVanRequest.Value = true;
                            return norsaVanRequest;
                        }
                        //for turn off
                        else if (alexaRequest.Directive.Header.Name == "TurnOff")
                        {
                            norsaVanRequest.Value = false;
                            return norsaVanRequest;
                        }

                    }
                    break;

                case "Alexa.PowerLevelController":
                    {
                        // Set and Adjust share the PowerLevel reference. The same pattern as
                        // brightness applies: an absolute value goes to Set, a delta goes to
                        // SetDelta, and a missing value ends in null.
                        norsaVanRequest.Reference = BOSReference.PowerLevel;
                        //switch case for mapping name from alexa request to command type
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "SetPowerLevel":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.Set;
                                    if (alexaRequest.Directive.Payload.PowerLevel.HasValue)
                                    {
                                        norsaVanRequest.Value = alexaRequest.Directive.Payload.PowerLevel.Value;
                                        return norsaVanRequest;
                                    }
                                }
                                break;

                            case "AdjustPowerLevel":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.SetDelta;
                                    if (alexaRequest.Directive.Payload.PowerLevelDelta.HasValue)
                                    {
                                        norsaVanRequest.Value = alexaRequest.Directive.Payload.PowerLevelDelta.Value;
                                        return norsaVanRequest;
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    break;

                case "Alexa.Speaker":
                    {
                        // Speaker covers two references, so each name sets its own Reference
                        // instead of setting one before the switch.
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "SetMute":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.Set;
                                    norsaVanRequest.Reference = BOSReference.Mute;
                                    // A mute directive without a Mute value falls through to the
                                    // InvalidDirective return.
                                    if (alexaRequest.Directive.Payload.Mute.HasValue)
                                    {
                                        norsaVanRequest.Value = alexaRequest.Directive.Payload.Mute.Value;
                                        return norsaVanRequest;
                                    }
                                }
                                break;

                            case "SetVolume":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.Set;
                                    norsaVanRequest.Reference = BOSReference.Volume;
                                    if (alexaRequest.Directive.Payload.Volume.HasValue)
                                    {
                                        norsaVanRequest.Value = alexaRequest.Directive.Payload.Volume.Value;
                                        return norsaVanRequest;
                                    }
                                }
                                break;

                            case "AdjustVolume":
                                {
                                    // AdjustVolume reads Payload.Volume, the same field SetVolume
                                    // uses, and sends it as SetDelta on the Volume reference. When
                                    // Volume is absent, the method returns null.
                                    norsaVanRequest.CommandType = BOSCommandType.SetDelta;
                                    norsaVanRequest.Reference = BOSReference.Volume;
                                    if (alexaRequest.Directive.Payload.Volume.HasValue)
                                    {
                                        norsaVanRequest.Value = alexaRequest.Directive.Payload.Volume.Value;
                                        return norsaVanRequest;
                                    }
                                }
                                break;

                            default:
                                break;
                        }

                    }
                    break;

                case "Alexa.ThermostatController":
                    {
                        // TargetSetpoint is the default reference for this namespace.
                        // SetThermostatMode overrides it below, and SetTargetTemperature sends a
                        // list that names each setpoint on its own.
                        norsaVanRequest.Reference = BOSReference.TargetSetpoint;
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "SetTargetTemperature":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.Set;
                                    // One directive can carry up to three setpoints, so the value
                                    // is a list of named entries rather than a single number. For
                                    // example, a payload with only a lower setpoint of 20 and an
                                    // upper setpoint of 24 gives two entries, LowerSetpoint 20 and
                                    // UpperSetpoint 24, while Reference stays TargetSetpoint. A
                                    // payload with none of the three still returns a Set request
                                    // whose list is empty.
                                    var referenceValues = new List<BOSReferenceValue>();
                                    if (alexaRequest.Directive.Payload.TargetSetpoint != null)
                                    {
                                        referenceValues.Add(new BOSReferenceValue() { ReferenceName = BOSReference.TargetSetpoint, Value = alexaRequest.Directive.Payload.TargetSetpoint.Value });
                                    }
                                    if (alexaRequest.Directive.Payload.LowerSetpoint != null)
                                    {
                                        referenceValues.Add(new BOSReferenceValue() { ReferenceName = BOSReference.LowerSetpoint, Value = alexaRequest.Directive.Payload.LowerSetpoint.Value });
                                    }
                                    if (alexaRequest.Directive.Payload.UpperSetpoint != null)
                                    {
                                        referenceValues.Add(new BOSReferenceValue() { ReferenceName = BOSReference.UpperSetpoint, Value = alexaRequest.Directive.Payload.UpperSetpoint.Value });
                                    }
                                    norsaVanRequest.Value = referenceValues;
                                    return norsaVanRequest;
                                }

                            case "AdjustTargetTemperature":
                                {
                                    norsaVanRequest.CommandType = BOSCommandType.SetDelta;
                                    // The Value of the delta object is sent as SetDelta on
                                    // TargetSetpoint, so the device adds it to its current target.
                                    // The final setpoint comes back in the response values.
                                    norsaVanRequest.Value = alexaRequest.Directive.Payload.TargetSetpointDelta.Value;
                                    return norsaVanRequest;
                                }

                            case "SetThermostatMode":
                                {
                                    norsaVanRequest.Reference = BOSReference.ThermostatMode;
                                    norsaVanRequest.CommandType = BOSCommandType.Set;
                                    // The mode value from the payload is passed on unchanged.
                                    // Mapping to Alexa mode names happens only on the way back,
                                    // through GetAlexaThermostatMode.
                                    norsaVanRequest.Value = alexaRequest.Directive.Payload.ThermostatMode.Value;
                                    return norsaVanRequest;
                                }

                            default:
                                break;
                        }
                    }
                    break;

                case "Alexa.InputController":
                    {
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "SelectInput":
                                {
                                    norsaVanRequest.Reference = BOSReference.Input;
                                    norsaVanRequest.CommandType = BOSCommandType.Set;
                                    // The input name is passed on exactly as Alexa sent it.
                                    norsaVanRequest.Value = alexaRequest.Directive.Payload.Input;
                                    return norsaVanRequest;
                                }
                            default:
                                break;
                        }
                    }
                    break;

                case "Alexa.SceneController":
                    {
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "Activate":
                                {
                                    // Activation carries no value. The scene to run is identified
                                    // only by the HostId taken from the endpoint.
                                    norsaVanRequest.Reference = BOSReference.Scene;
                                    norsaVanRequest.CommandType = BOSCommandType.Run;
                                    return norsaVanRequest;
                                }
                            default:
                                break;
                        }
                    }
                    break;

                default:
                    {
                        // An unrecognised namespace returns null at once, so none of the
                        // per-namespace reference settings apply.
                        alexaError.ErrorCode = ObdaLioErrorEnum.InvalidDirective;
                        return null;
                    }
                   
            }

            // This return is reached when a known namespace gets a name it does not handle, or
            // when a name needs an optional payload value that is missing.
            alexaError.ErrorCode = ObdaLioErrorEnum.InvalidDirective;
            return null;
        }

        /// <summary>
        /// Builds the Alexa reply for a directive after the device side has answered. The failure
        /// statuses are checked first; after that, the namespace and name decide the event name and
        /// which context properties to add. Some properties echo the request payload and others
        /// come from the response values. It returns null for an unknown namespace and for
        /// unhandled names in several namespaces, so callers must expect null.
        /// </summary>
        public static AlexaResponse GetAlexaResponse(AlexaRequest alexaRequest, BOSResponse norsavanResponse)
        {
            // The status is checked before the namespace, so every directive type shares the same
            // error mapping. Each error reply sets Context to null so that no properties are sent,
            // and fills in an Alexa error type and message. Any other status, such as success,
            // falls through to the per-namespace handling below.
            if (norsavanResponse.Status == BOSResponseStatus.NotFound)
            {
                var errorResponse = CreateAlexaResponse(alexaRequest, "ErrorResponse");
                errorResponse.Context = null;
                errorResponse.Event.Payload.Type = "INVALID_VALUE";
                errorResponse.Event.Payload.Message = "Directive contains an invalid value.";
                return errorResponse;
            }
            else if (norsavanResponse.Status == BOSResponseStatus.DeviceNotFound)
            {
                var errorResponse = CreateAlexaResponse(alexaRequest, "ErrorResponse");
                errorResponse.Context = null;
                // A missing device gets NO_SUCH_ENDPOINT, while the plainer NotFound status is
                // reported as INVALID_VALUE, so the two failures stay distinct in the reply.
                errorResponse.Event.Payload.Type = "NO_SUCH_ENDPOINT";
                errorResponse.Event.Payload.Message = "The target endpoint does not exist or no longer exists.";
                return errorResponse;
            }
            else if (norsavanResponse.Status == BOSResponseStatus.InvalidRequest)
            {
                var errorResponse = CreateAlexaResponse(alexaRequest, "ErrorResponse");
                errorResponse.Context = null;
                errorResponse.Event.Payload.Type = "INVALID_DIRECTIVE";
                errorResponse.Event.Payload.Message = "Directive is not valid for this skill or is malformed.";
                return errorResponse;
            }
            else if (norsavanResponse.Status == BOSResponseStatus.UnknownError)
            {
                var errorResponse = CreateAlexaResponse(alexaRequest, "ErrorResponse");
                errorResponse.Context = null;
                errorResponse.Event.Payload.Type = "INTERNAL_ERROR";
                errorResponse.Event.Payload.Message = "Error that cannot be accurately described.";
                return errorResponse;
            }

            // From here on the device call is treated as successful.
            switch (alexaRequest.Directive.Header.Namespace)
            {
                case "Alexa":
                    {
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "ReportState":
                                {
                                    // Each returned value is tested against every branch
                                    // independently. A value whose reference has no branch, such
                                    // as a playback reference, adds nothing. Properties appear in
                                    // the order the values were returned, and an empty value list
                                    // gives a StateReport with no properties.
                                    var alexaResponse = CreateAlexaResponse(alexaRequest, "StateReport");
                                    foreach (var refValue in norsavanResponse.Values)
                                    {
                                        if (refValue.ReferenceName == BOSReference.Brightness)
                                        {
                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.BrightnessController";
                                            alexaProperty.Name = "brightness";
                                            // Convert.ToInt32 rounds a double to the nearest whole
                                            // number with ties going to the even neighbour, so
                                            // 50.5 becomes 50 and 51.5 becomes 52. A numeric
                                            // string is parsed.
                                            alexaProperty.Value = Convert.ToInt32(refValue.Value);
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.Color)
                                        {
                                            // The stored colour is read as text with ';'-separated
                                            // fields, and fields one to three are red, green and
                                            // blue; field zero is not used. For example, a value
                                            // whose last three fields are 255, 128 and 0 gives red
                                            // 255, green 128 and blue 0. Fewer than four fields
                                            // throws an IndexOutOfRangeException, and a field
                                            // outside 0 to 255 makes Convert.ToByte throw an
                                            // OverflowException.
                                            var strArray = refValue.Value.ToString().Split(';');
                                            var red = Convert.ToByte(strArray[1]);
                                            var green = Convert.ToByte(strArray[2]);
                                            var blue = Convert.ToByte(strArray[3]);
                                            var rgbColor = new RGBColor(red, green, blue);
                                            // The colour is converted to hue, saturation and
                                            // brightness so the report uses the same shape that
                                            // SetColor directives carry.
                                            var hsbColor = rgbColor.GetHSB();
                                            var alexaColor = new AlexaColor();
                                            alexaColor.Hue = hsbColor.Hue;
                                            alexaColor.Saturation = hsbColor.Saturation;
                                            alexaColor.Brightness = hsbColor.Brightness;

                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.ColorController";
                                            alexaProperty.Name = "color";
                                            alexaProperty.Value = alexaColor;
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.ColorTemperature)
                                        {
                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.ColorTemperatureController";
                                            alexaProperty.Name = "colorTemperatureInKelvin";
                                            alexaProperty.Value = Convert.ToInt32(refValue.Value);
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.Lock)
                                        {
                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.LockController";
                                            alexaProperty.Name = "lockState";
                                            // Convert.ToBoolean treats a nonzero number as true
                                            // and parses the strings True and False in any letter
                                            // case. Other text throws a FormatException.
                                            alexaProperty.Value = Convert.ToBoolean(refValue.Value) ? "LOCKED" : "UNLOCKED";
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.Percentage)
                                        {
                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.PercentageController";
                                            alexaProperty.Name = "percentage";
                                            alexaProperty.Value = Convert.ToInt32(refValue.Value);
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.Power)
                                        {
                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.PowerController";
                                            alexaProperty.Name = "powerState";
                                            // True maps to ON and false to OFF, matching the
                                            // values that TurnOn and TurnOff write in the request
                                            // mapping.
                                            alexaProperty.Value = Convert.ToBoolean(refValue.Value) ? "ON" : "OFF";
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.PowerLevel)
                                        {
                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.PowerLevelController";
                                            alexaProperty.Name = "powerLevel";
                                            alexaProperty.Value = Convert.ToInt32(refValue.Value);
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.Volume)
                                        {
                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.Speaker";
                                            alexaProperty.Name = "volume";
                                            alexaProperty.Value = Convert.ToInt32(refValue.Value);
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.Mute)
                                        {
                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.Speaker";
                                            alexaProperty.Name = "muted";
                                            alexaProperty.Value = Convert.ToBoolean(refValue.Value);
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.TemperatureSensor)
                                        {
                                            var measurement = Convert.ToDouble(refValue.Value);
                                            // The temperature is rounded to one decimal place,
                                            // with halves rounded away from zero: 21.25 becomes
                                            // 21.3 and -0.25 becomes -0.3. The scale is always
                                            // reported as Celsius, and no unit conversion is done.
                                            measurement = Math.Round(measurement, 1, MidpointRounding.AwayFromZero);

                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.TemperatureSensor";
                                            alexaProperty.Name = "temperature";
                                            alexaProperty.Value = new AlexaTemperatureValue { Value = measurement, Scale = AlexaTemperatureUnits.CELSIUS.ToString() };
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.TargetSetpoint)
                                        {
                                            var measurement = Convert.ToDouble(refValue.Value);
                                            // The setpoints use the same one-decimal rounding and
                                            // Celsius scale as the sensor reading, so all
                                            // temperatures in one report agree in form.
                                            measurement = Math.Round(measurement, 1, MidpointRounding.AwayFromZero);

                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.ThermostatController";
                                            alexaProperty.Name = "targetSetpoint";
                                            alexaProperty.Value = new AlexaTemperatureValue { Value = measurement, Scale = AlexaTemperatureUnits.CELSIUS.ToString() };
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.LowerSetpoint)
                                        {

                                            var measurement = Convert.ToDouble(refValue.Value);
                                            measurement = Math.Round(measurement, 1, MidpointRounding.AwayFromZero);

                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.ThermostatController";
                                            alexaProperty.Name = "lowerSetpoint";
                                            alexaProperty.Value = new AlexaTemperatureValue { Value = measurement, Scale = AlexaTemperatureUnits.CELSIUS.ToString() };
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.UpperSetpoint)
                                        {
                                            var measurement = Convert.ToDouble(refValue.Value);
                                            measurement = Math.Round(measurement, 1, MidpointRounding.AwayFromZero);

                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.ThermostatController";
                                            alexaProperty.Name = "upperSetpoint";
                                            alexaProperty.Value = new AlexaTemperatureValue { Value = measurement, Scale = AlexaTemperatureUnits.CELSIUS.ToString() };
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.ThermostatMode)
                                        {
                                            // The device mode is lowercased and mapped to one of
                                            // the Alexa mode names, then wrapped in an AlexaValue
                                            // object. For example, Heat becomes HEAT.
                                            var mode = Convert.ToString(refValue.Value).ToLower();
                                            mode = GetAlexaThermostatMode(mode);

                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.ThermostatController";
                                            alexaProperty.Name = "thermostatMode";
                                            alexaProperty.Value = new AlexaValue { Value = mode };
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.EndpointHealth)
                                        {
                                            var alexaValue = new AlexaValue();
                                            // A true health value reports OK; anything
                                            // Convert.ToBoolean reads as false reports
                                            // UNREACHABLE.
                                            if (Convert.ToBoolean(refValue.Value))
                                            {
                                                alexaValue.Value = "OK";
                                            }
                                            else
                                            {
                                                alexaValue.Value = "UNREACHABLE";
                                            }

                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.EndpointHealth";
                                            alexaProperty.Name = "connectivity";
                                            alexaProperty.Value = alexaValue;
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }

                                        if (refValue.ReferenceName == BOSReference.Input)
                                        {
                                            var alexaProperty = new AlexaProperty();
                                            alexaProperty.Namespace = "Alexa.InputController";
                                            alexaProperty.Name = "input";
                                            // The input is sent as text; Convert.ToString turns a
                                            // null value into an empty string.
                                            alexaProperty.Value = Convert.ToString(refValue.Value);
                                            alexaResponse.Context.Properties.Add(alexaProperty);
                                        }
                                    }
                                    // The report is returned only after all values have been
                                    // processed, so one report carries the full device state.
                                    return alexaResponse;
                                }

                            default:
                                break;
                        }

                    }
                    break;

                case "Alexa.BrightnessController":
                    {
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            // An adjustment reports the device's first response value, because
                            // only the device knows the level that results from the delta. The
                            // level is sent as a double here, while state reports send it as an
                            // integer. The response must carry at least one value.
                            case "AdjustBrightness":
                                {
                                    var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                                    var alexaProperty = new AlexaProperty();
                                    alexaProperty.Namespace = "Alexa.BrightnessController";
                                    alexaProperty.Name = "brightness";
                                    alexaProperty.Value = Convert.ToDouble(norsavanResponse.Values[0].Value);
                                    alexaResponse.Context.Properties.Add(alexaProperty);
                                    return alexaResponse;
                                }

                            case "SetBrightness":
                                {
                                    var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                                    var alexaProperty = new AlexaProperty();
                                    alexaProperty.Namespace = "Alexa.BrightnessController";
                                    alexaProperty.Name = "brightness";
                                    // SetBrightness echoes the requested level from the payload
                                    // instead of reading it back from the device.
                                    alexaProperty.Value = alexaRequest.Directive.Payload.Brightness;
                                    alexaResponse.Context.Properties.Add(alexaProperty);
                                    return alexaResponse;
                                }

                            default:
                                break;
                        }

                    }
                    break;

                case "Alexa.ColorTemperatureController":
                    {
                        // Every name in this namespace, whether set, increase or decrease, reports
                        // the device's first value as whole kelvin. So the response must carry at
                        // least one value even for absolute sets.
                        var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                        var alexaProperty = new AlexaProperty();
                        alexaProperty.Namespace = "Alexa.ColorTemperatureController";
                        alexaProperty.Name = "colorTemperatureInKelvin";
                        alexaProperty.Value = Convert.ToInt32(norsavanResponse.Values[0].Value);
                        alexaResponse.Context.Properties.Add(alexaProperty);
                        return alexaResponse;
                    }
                    

                case "Alexa.ColorController":
                    {
                        //switch case for mapping name from alexa request to norsavan response status
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "SetColor":
                                {
                                    var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                                    var alexaProperty = new AlexaProperty();
                                    alexaProperty.Namespace = "Alexa.ColorController";
                                    alexaProperty.Name = "color";
                                    // The reply echoes the colour object from the request
                                    // unchanged rather than reading the device's colour back.
                                    alexaProperty.Value = alexaRequest.Directive.Payload.Color;
                                    alexaResponse.Context.Properties.Add(alexaProperty);
                                    return alexaResponse;
                                }

                            default:
                                break;
                        }


                    }
                    break;

                case "Alexa.LockController":
                    {
                        var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                        var alexaProperty = new AlexaProperty();
                        alexaProperty.Namespace = "Alexa.LockController";
                        alexaProperty.Name = "lockState";
                        // The lock state is taken from the directive name, not from the device. A
                        // name other than Lock or Unlock reaches the break, and the method returns
                        // null.
                        if (alexaRequest.Directive.Header.Name == "Lock")
                        {
                            alexaProperty.Value = "LOCKED";
                            alexaResponse.Context.Properties.Add(alexaProperty);
                            return alexaResponse;
                        }
                        else if (alexaRequest.Directive.Header.Name == "Unlock")
                        {
                            alexaProperty.Value = "UNLOCKED";
                            alexaResponse.Context.Properties.Add(alexaProperty);
                            return alexaResponse;
                        }

                    }
                    break;

                case "Alexa.PercentageController":
                    {
                        //switch case for mapping name from alexa request to norsavan response status
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "SetPercentage":
                                {
                                    // A SetPercentage directive without a value gets no reply
                                    // object; it reaches the final null return.
                                    if (alexaRequest.Directive.Payload.Percentage.HasValue)
                                    {
                                        var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                                        var alexaProperty = new AlexaProperty();
                                        alexaProperty.Namespace = "Alexa.PercentageController";
                                        alexaProperty.Name = "percentage";
                                        alexaProperty.Value = alexaRequest.Directive.Payload.Percentage;
                                        alexaResponse.Context.Properties.Add(alexaProperty);
                                        return alexaResponse;
                                    }
                                }
                                break;

                            case "AdjustPercentage":
                                {
                                    if (alexaRequest.Directive.Payload.PercentageDelta.HasValue)
                                    {
                                        var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                                        var alexaProperty = new AlexaProperty();
                                        alexaProperty.Namespace = "Alexa.PercentageController";
                                        alexaProperty.Name = "percentage";
                                        // An adjustment reports the device's resulting percentage,
                                        // sent as a double and taken from the first response
                                        // value.
                                        alexaProperty.Value = Convert.ToDouble(norsavanResponse.Values[0].Value);
                                        alexaResponse.Context.Properties.Add(alexaProperty);
                                        return alexaResponse;
                                    }
                                }
                                break;

                            default:
                                break;
                        }

                    }
                    break;

                case "Alexa.PlaybackController":
                    {
                        // Playback replies carry no properties whatever the operation, so the
                        // empty list from CreateAlexaResponse is sent as is.
                        return CreateAlexaResponse(alexaRequest, "Response");
                    }
                    

                case "Alexa.PowerController":
                    {
                        var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                        var alexaProperty = new AlexaProperty();
                        alexaProperty.Namespace = "Alexa.PowerController";
                        alexaProperty.Name = "powerState";

                        //switch case for mapping name from alexa request to norsavan response status
                        if (alexaRequest.Directive.Header.Name == "TurnOn")
                        {
                            alexaProperty.Value = "ON";
                        }
                        //for turn off
                        else if (alexaRequest.Directive.Header.Name == "TurnOff")
                        {
                            alexaProperty.Value = "OFF";
                        }
                        alexaResponse.Context.Properties.Add(alexaProperty);
                        return alexaResponse;
                    }
                    

                case "Alexa.PowerLevelController":
                    {
                        var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                        var alexaProperty = new AlexaProperty();
                        alexaProperty.Namespace = "Alexa.PowerLevelController";
                        alexaProperty.Name = "powerLevel";
                        //switch case for mapping name from alexa request to norsavan response status
                        if (alexaRequest.Directive.Header.Name == "SetPowerLevel")
                        {
                            // SetPowerLevel echoes the requested level. AdjustPowerLevel reads the
                            // device's first value as an integer, and any other name leaves Value
                            // unassigned while still adding the property.
                            if (alexaRequest.Directive.Payload.PowerLevel.HasValue)
                            {
                                alexaProperty.Value = alexaRequest.Directive.Payload.PowerLevel.Value;
                            }
                        }
                        else if (alexaRequest.Directive.Header.Name == "AdjustPowerLevel")
                        {
                            alexaProperty.Value = Convert.ToInt32(norsavanResponse.Values[0].Value);
                        }
                        alexaResponse.Context.Properties.Add(alexaProperty);
                        return alexaResponse;
                    }
                    

                case "Alexa.Speaker":
                    {
                        var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                        // SetMute reports the device's first value as a boolean. Every other name,
                        // including SetVolume and AdjustVolume, reports that first value as an
                        // integer volume.
                        if (alexaRequest.Directive.Header.Name == "SetMute")
                        {
                            var alexaProperty = new AlexaProperty();
                            alexaProperty.Namespace = "Alexa.Speaker";
                            alexaProperty.Name = "muted";
                            alexaProperty.Value = Convert.ToBoolean(norsavanResponse.Values[0].Value);
                            alexaResponse.Context.Properties.Add(alexaProperty);
                        }
                        else
                        {
                            var alexaProperty = new AlexaProperty();
                            alexaProperty.Namespace = "Alexa.Speaker";
                            alexaProperty.Name = "volume";
                            alexaProperty.Value = Convert.ToInt32(norsavanResponse.Values[0].Value);
                            alexaResponse.Context.Properties.Add(alexaProperty);
                        }

                        return alexaResponse;
                    }
                    

                case "Alexa.ThermostatController":
                    {
                        // The reply is created before the name switch, so an unhandled name
                        // returns it with an empty property list instead of null.
                        var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "SetTargetTemperature":
                                {
                                    // Each setpoint present in the request is echoed back as the
                                    // same payload object. A request with only lower and upper
                                    // setpoints therefore yields two properties.
                                    if (alexaRequest.Directive.Payload.TargetSetpoint != null)
                                    {
                                        var alexaProperty = new AlexaProperty();
                                        alexaProperty.Namespace = "Alexa.ThermostatController";
                                        alexaProperty.Name = "targetSetpoint";
                                        alexaProperty.Value = alexaRequest.Directive.Payload.TargetSetpoint;
                                        alexaResponse.Context.Properties.Add(alexaProperty);
                                    }

                                    if (alexaRequest.Directive.Payload.LowerSetpoint != null)
                                    {
                                        var alexaProperty = new AlexaProperty();
                                        alexaProperty.Namespace = "Alexa.ThermostatController";
                                        alexaProperty.Name = "lowerSetpoint";
                                        alexaProperty.Value = alexaRequest.Directive.Payload.LowerSetpoint;
                                        alexaResponse.Context.Properties.Add(alexaProperty);
                                    }

                                    if (alexaRequest.Directive.Payload.UpperSetpoint != null)
                                    {
                                        var alexaProperty = new AlexaProperty();
                                        alexaProperty.Namespace = "Alexa.ThermostatController";
                                        alexaProperty.Name = "upperSetpoint";
                                        alexaProperty.Value = alexaRequest.Directive.Payload.UpperSetpoint;
                                        alexaResponse.Context.Properties.Add(alexaProperty);
                                    }

                                    return alexaResponse;
                                }

                            case "AdjustTargetTemperature":
                                {
                                    // Only when the request carried a delta is the device's first
                                    // value sent back as targetSetpoint. It is sent as a plain
                                    // double, not wrapped with a scale the way state reports do.
                                    if (alexaRequest.Directive.Payload.TargetSetpointDelta != null)
                                    {
                                        var alexaProperty = new AlexaProperty();
                                        alexaProperty.Namespace = "Alexa.ThermostatController";
                                        alexaProperty.Name = "targetSetpoint";
                                        alexaProperty.Value = Convert.ToDouble(norsavanResponse.Values[0].Value);
                                        alexaResponse.Context.Properties.Add(alexaProperty);
                                    }

                                    return alexaResponse;
                                }

                            case "SetThermostatMode":
                                {
                                    if (alexaRequest.Directive.Payload.ThermostatMode != null)
                                    {
                                        var alexaProperty = new AlexaProperty();
                                        alexaProperty.Namespace = "Alexa.ThermostatController";
                                        alexaProperty.Name = "thermostatMode";
                                        // The mode comes from the device's first value, is mapped
                                        // to an Alexa mode name, and is sent as a plain string.
                                        alexaProperty.Value = GetAlexaThermostatMode(Convert.ToString(norsavanResponse.Values[0].Value));
                                        alexaResponse.Context.Properties.Add(alexaProperty);
                                    }

                                    return alexaResponse;
                                }

                            default:
                                return alexaResponse;
                        }

                    }

                case "Alexa.InputController":
                    {
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "SelectInput":
                                {
                                    var alexaResponse = CreateAlexaResponse(alexaRequest, "Response");
                                    var alexaProperty = new AlexaProperty();
                                    alexaProperty.Namespace = "Alexa.InputController";
                                    alexaProperty.Name = "input";
                                    // The selected input is read back from the device's first
                                    // value, not echoed from the request.
                                    alexaProperty.Value = Convert.ToString(norsavanResponse.Values[0].Value);
                                    alexaResponse.Context.Properties.Add(alexaProperty);
                                    return alexaResponse;
                                }
                            default:
                                break;
                        }

                    }
                    break;

                case "Alexa.SceneController":
                    {
                        switch (alexaRequest.Directive.Header.Name)
                        {
                            case "Activate":
                                {
                                    // A scene activation answers with ActivationStarted in the
                                    // SceneController namespace rather than the base namespace.
                                    // Context.Properties is set to null instead of left as an
                                    // empty list, and the cause is always recorded as a voice
                                    // interaction.
                                    var alexaResponse = CreateAlexaResponse(alexaRequest, "ActivationStarted", "Alexa.SceneController");
                                    alexaResponse.Context.Properties = null;
                                    // The timestamp is the current UTC time to whole seconds, with
                                    // the T and Z written as literal characters.
                                    alexaResponse.Event.Payload.Timestamp = DateTime.UtcNow.ToString(@"yyyy-MM-ddTHH:mm:ssZ");
                                    alexaResponse.Event.Payload.Cause = new AlexaCause();
                                    alexaResponse.Event.Payload.Cause.Type = "VOICE_INTERACTION";
                                    return alexaResponse;
                                }

                            default:
                                break;
                        }
                    }
                    break;

                default:
                    // An unknown namespace yields null. The return after the switch covers names
                    // that break out of their namespace case without building a reply.
                    return null;
            }

            return null;
        }

        /// <summary>
        /// Turns the device list into one discovery endpoint per device, with one capability for
        /// each group of references the device supports. Capabilities are added in the fixed order
        /// of the checks below, not in the order of the device's references. A device whose
        /// references match nothing still gets an endpoint, with an empty capability list.
        /// </summary>
        public static DiscoverResponse GetAlexaDiscoveryResponse(List<BOSDeviceDiscovery> discoveryResponse)
        {


            var discoverResponse = new DiscoverResponse();

            var discoveryEndpoints = new List<DiscoveryEndpoint>();

            foreach (var device in discoveryResponse)
            {
                var alexaCapabilities = new List<AlexaCapability>();

                if (device.References.Contains(BOSReference.Brightness))
                {
                    var alexaCapability = new AlexaCapability("Alexa.BrightnessController");
                    // Supported.Add is called straight on the list the AlexaCapability constructor
                    // provides. Retrievable true tells Alexa it may ask for this state, which
                    // reaches the ReportState branch of GetAlexaResponse.
                    alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "brightness" });
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }
                if (device.References.Contains(BOSReference.Color))
                {
                    var alexaCapability = new AlexaCapability("Alexa.ColorController");
                    alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "color" });
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }
                if (device.References.Contains(BOSReference.Lock))
                {
                    var alexaCapability = new AlexaCapability("Alexa.LockController");
                    alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "lockState" });
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }
                if (device.References.Contains(BOSReference.Percentage))
                {
                    var alexaCapability = new AlexaCapability("Alexa.PercentageController");
                    alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "percentage" });
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }
                if (device.References.Contains(BOSReference.Power))
                {
                    var alexaCapability = new AlexaCapability("Alexa.PowerController");
                    alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "powerState" });
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }
                if (device.References.Contains(BOSReference.PowerLevel))
                {
                    var alexaCapability = new AlexaCapability("Alexa.PowerLevelController");
                    alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "powerLevel" });
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }
                // Volume and mute share a single Speaker capability, which lists only the
                // properties present. For example, a device with only Mute gets a Speaker
                // capability that lists muted alone.
                if (device.References.Contains(BOSReference.Volume) || device.References.Contains(BOSReference.Mute))
                {
                    var alexaCapability = new AlexaCapability("Alexa.Speaker");
                    if (device.References.Contains(BOSReference.Volume))
                    {
                        alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "volume" });
                    }
                    if (device.References.Contains(BOSReference.Mute))
                    {
                        alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "muted" });
                    }
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }
                // The temperature sensor and endpoint health have no command mapping in
                // AlexaRequestToNORSAVANRequest. Their values reach Alexa only through state
                // reports.
                if (device.References.Contains(BOSReference.TemperatureSensor))
                {
                    var alexaCapability = new AlexaCapability("Alexa.TemperatureSensor");
                    alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "temperature" });
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }
                if (device.References.Contains(BOSReference.EndpointHealth))
                {
                    var alexaCapability = new AlexaCapability("Alexa.EndpointHealth");
                    alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "connectivity" });
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }
                if (device.References.Contains(BOSReference.ColorTemperature))
                {
                    var alexaCapability = new AlexaCapability("Alexa.ColorTemperatureController");
                    alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "colorTemperatureInKelvin" });
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }
                if (device.References.Contains(BOSReference.Input))
                {
                    var alexaCapability = new AlexaCapability("Alexa.InputController");
                    alexaCapability.Properties.Supported.Add(new AlexaSupportedProperty { Name = "input" });
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }
                // The thermostat capability is offered for a mode, a target setpoint, or a full
                // lower and upper pair. For example, a device with only LowerSetpoint gets no
                // thermostat capability, while one with LowerSetpoint and UpperSetpoint gets one
                // listing both.
                if (device.References.Contains(BOSReference.ThermostatMode) || device.References.Contains(BOSReference.TargetSetpoint)
                    || (device.References.Contains(BOSReference.LowerSetpoint) && device.References.Contains(BOSReference.UpperSetpoint)))
                {
                    var alexaCapability = new AlexaCapability("Alexa.ThermostatController");
                    var supportedProperties = new List<AlexaSupportedProperty>();

                    if (device.References.Contains(BOSReference.TargetSetpoint))
                    {
                        supportedProperties.Add(new AlexaSupportedProperty { Name = "targetSetpoint" });
                    }
                    if (device.References.Contains(BOSReference.LowerSetpoint))
                    {
                        supportedProperties.Add(new AlexaSupportedProperty { Name = "lowerSetpoint" });
                    }
                    if (device.References.Contains(BOSReference.UpperSetpoint))
                    {
                        supportedProperties.Add(new AlexaSupportedProperty { Name = "upperSetpoint" });
                    }
                    if (device.References.Contains(BOSReference.ThermostatMode))
                    {
                        supportedProperties.Add(new AlexaSupportedProperty { Name = "thermostatMode" });
                    }

                    // The collected list replaces the capability's Supported list rather than
                    // being added to it.
                    alexaCapability.Properties.Supported = supportedProperties;
                    alexaCapability.Properties.Retrievable = true;
                    alexaCapabilities.Add(alexaCapability);
                }

                // The playback references are gathered into Alexa operation names first, so that
                // one PlaybackController capability can list them all. The capability is created
                // only when at least one operation is found.
                var supportedOperations = new List<string>();
                if (device.References.Contains(BOSReference.Play))
                {
                    supportedOperations.Add("Play");
                }

                if (device.References.Contains(BOSReference.Pause))
                {
                    supportedOperations.Add("Pause");
                }

                if (device.References.Contains(BOSReference.Stop))
                {
                    supportedOperations.Add("Stop");
                }

                if (device.References.Contains(BOSReference.StartOver))
                {
                    supportedOperations.Add("StartOver");
                }

                if (device.References.Contains(BOSReference.Previous))
                {
                    supportedOperations.Add("Previous");
                }

                if (device.References.Contains(BOSReference.Next))
                {
                    supportedOperations.Add("Next");
                }

                if (device.References.Contains(BOSReference.Rewind))
                {
                    supportedOperations.Add("Rewind");
                }

                if (device.References.Contains(BOSReference.FastForward))
                {
                    supportedOperations.Add("FastForward");
                }

                if (supportedOperations.Count > 0)
                {
                    var alexaCapability = new AlexaCapability("Alexa.PlaybackController");
                    // Playback has no state properties, so Properties is removed and only the
                    // operation names describe the capability.
                    alexaCapability.Properties = null;
                    alexaCapability.SupportedOperations = supportedOperations;
                    alexaCapabilities.Add(alexaCapability);
                }

                if (device.References.Contains(BOSReference.Scene))
                {
                    // A scene has no properties to report and is not retrievable. Deactivation is
                    // declared unsupported, which matches the request mapping handling only
                    // Activate for scenes.
                    var alexaCapability = new AlexaCapability("Alexa.SceneController");
                    alexaCapability.Properties.Supported = null;
                    alexaCapability.Properties.Retrievable = false;
                    alexaCapability.SupportsDeactivation = false;
                    alexaCapabilities.Add(alexaCapability);
                }


                // The endpoint takes the device's host id, which later comes back as the directive
                // endpoint id and becomes BOSRequest.HostId.
                var discoveryEndpoint = new DiscoveryEndpoint(device.HostId, device.Manufacturer, device.Name, device.Description, device.DisplayCategories, alexaCapabilities);
                discoveryEndpoints.Add(discoveryEndpoint);
            }

            // Endpoints are assigned only when at least one device was present. For an empty
            // device list, the payload keeps whatever DiscoverResponse set up on creation.
            if (discoveryEndpoints.Count > 0)
            {
                discoverResponse.Event.Payload.Endpoints = discoveryEndpoints;
            }

            return discoverResponse;
        }

        /// <summary>
        /// Maps a device mode string to an Alexa thermostat mode by substring tests. Later matches
        /// override earlier ones, so the priority is off, then eco, then heat, then cool, with AUTO
        /// when nothing matches. For example, heat_cool matches cool and then heat and ends as
        /// HEAT, while fan matches nothing and gives AUTO.
        /// </summary>
        private static string GetAlexaThermostatMode(string mode)
        {
            string alexaThermostatMode = "AUTO";
            // The lowercasing happens here as well, so a caller that passes Cool or COOL still
            // matches.
            string refValue = mode.ToLower();
            if (refValue.Contains("cool"))
            {
                alexaThermostatMode = "COOL";
            }

            if (refValue.Contains("heat"))
            {
                alexaThermostatMode = "HEAT";
            }

            if (refValue.Contains("eco"))
            {
                alexaThermostatMode = "ECO";
            }

            if (refValue.Contains("off"))
            {
                alexaThermostatMode = "OFF";
            }

            return alexaThermostatMode;
        }

        /// <summary>
        /// Creates the skeleton every non-discovery reply starts from. The namespace defaults to
        /// the base Alexa namespace, the payload version is 3, and each call gets a new random
        /// message id. The correlation token and endpoint are copied from the directive so Alexa
        /// can match the reply to it. The request must have an endpoint, since its id and scope are
        /// read directly.
        /// </summary>
        public static AlexaResponse CreateAlexaResponse(AlexaRequest alexaRequest, string headerName, string headerNamespace = "Alexa")
        {
            // These nested initializers have no new, so they fill in the Event, Header, Endpoint
            // and Context objects that AlexaResponse already holds instead of replacing them. Each
            // reply gets its own empty property list, which callers add to or set to null.
            var alexaResponse = new AlexaResponse
            {
                Event =
                            {
                                Header =
                                    {
                                        Namespace = headerNamespace,
                                        Name = headerName,
                                        PayloadVersion = "3",
                                        MessageId = Guid.NewGuid().ToString(),
                                        CorrelationToken = alexaRequest.Directive.Header.CorrelationToken
                                    },
                                Endpoint =
                                    {
                                        EndpointId = alexaRequest.Directive.Endpoint.EndpointId,
                                        Scope = alexaRequest.Directive.Endpoint.Scope
                                    }
                            },
                Context = { Properties = new List<AlexaProperty>() }
            };

            return alexaResponse;
        }

    }
}
