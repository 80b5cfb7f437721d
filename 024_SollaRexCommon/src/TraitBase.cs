/*
 * Base for Google Smart Home traits whose parent is a Device. Subclasses supply attributes,
 * states, the commands they accept and how to carry them out. ExecuteCommand first checks that the
 * trait is configured and owns the command. Next it runs the two-factor challenge against the
 * stored PIN or an acknowledgement, then calls FulfillCommand, adds states and syncs the device's
 * online flag. Failures go into the response as Google error codes, while the returned
 * ExecuteStateEnum gives the caller the outcome.
 */
using System;
using System.Collections.Generic;
using BOSCommon.Helpers;
using BOSCommon.Node.Object;
using BOSCommon.Object.Attributes;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common
{
    [Serializable]
    public abstract class TraitBase : HostObject
    {
        protected TraitBase() { }

        protected TraitBase(System.Runtime.Serialization.SerializationInfo info,
                            System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        { }

        /// <summary>
        /// Any value other than NoPinNeeded sends every command through the challenge checks. The
        /// enum's description becomes the requested challenge type.
        /// </summary>
        [SettingInfo(DisplayName = "Authentication", Category = "Two-factor authentication")]
        public TwoFactorAuthEnum TwoFactorAuth { get; set; }

        /// <summary>
        /// Compared ordinally, so case counts. An empty value makes any PIN answer fail with
        /// challengeFailedNotSetup.
        /// </summary>
        [SettingInfo(DisplayName = "PIN (4 to 6 numbers)", Category = "Two-factor authentication", FilterPropertyValue = TwoFactorAuthEnum.PinNeeded, FilterPropertyName = "TwoFactorAuth")]
        public string PIN { get; set; }

        /// <summary>
        /// Hard cast: throws InvalidCastException if the parent is not a Device.
        /// </summary>
        protected Device Device { get { return (Device)Parent; } }

        public abstract void GetAttributes(GoogleDevice device);

        public abstract void GetStates(JObject jStates);

        public ExecuteStateEnum ExecuteCommand(RequestExecution command,
                                               ResponseExecuteCommand response)
        {
            // An unconfigured trait fails before the command or the challenge is looked at.
            if (!IsSet())
            {
                return ExecuteStateEnum.ERROR;
            }
            // WrongTrait leaves the response untouched, so a caller can tell an unsupported
            // command from a failed one.
            if (!SupportedCommands.Contains(command.Command))
            {
                return ExecuteStateEnum.WrongTrait;
            }

            if (TwoFactorAuth != TwoFactorAuthEnum.NoPinNeeded)
            {
                // Check pin
                if (command.Challenge == null)
                {
                    response.ErrorCode = "challengeNeeded";
                    // No challenge answered yet, so ask for one of the type named by the
                    // TwoFactorAuth description.
                    response.AuthRequired(BOSCommon.Helpers.EnumHelper.GetEnumDescription(TwoFactorAuth));
                    return ExecuteStateEnum.ERROR;
                }
                else
                {
                    // command.Challenge is not null
                    if (!string.IsNullOrEmpty(command.Challenge.PIN))
                    {
                        // Challenge with pin, check if challenge is correct
                        if (string.IsNullOrEmpty(PIN))
                        {
                            // Custom pin has not been set, throw an error
                            response.ErrorCode = "challengeFailedNotSetup";
                            return ExecuteStateEnum.ERROR;
                        }
                        else
                        {
                            // Pin has been set, check if challenge match it
                            if (!string.Equals(command.Challenge.PIN, PIN))
                            {
                                // Challenge failed, send error and ask again
                                response.ErrorCode = "challengeNeeded";
                                // A wrong PIN asks again with type challengeFailedPinNeeded. A
                                // matching PIN goes on to FulfillCommand, even in an
                                // acknowledgement mode.
                                response.AuthRequired("challengeFailedPinNeeded");
                                return ExecuteStateEnum.ERROR;
                            }
                        }
                    }
                    else
                    {
                        // Reached only when the answer carries no PIN. In PinNeeded mode an
                        // acknowledgement alone never passes.
                        if (TwoFactorAuth == TwoFactorAuthEnum.PinNeeded)
                        {
                            // A PIN is required but none was given, ask for it
                            response.ErrorCode = "challengeNeeded";
                            response.AuthRequired(BOSCommon.Helpers.EnumHelper.GetEnumDescription(TwoFactorAuth));
                            return ExecuteStateEnum.ERROR;
                        }
                        // Challenge with ack, check if challenge is correct
                        if (command.Challenge.Ack == null)
                        {
                            // Custom ack has not been set, throw an error
                            response.ErrorCode = "challengeFailedNotSetup";
                            return ExecuteStateEnum.ERROR;
                        }
                        else if(!command.Challenge.Ack.Value)
                        {
                            // The operation has been cancelled, override the Google error with userCancelled.
                            response.ErrorCode = "userCancelled";
                            // On this path only Ack == true goes on to FulfillCommand.
                            return ExecuteStateEnum.ERROR;
                        }
                    }
                }
            }

            ExecuteStateEnum result = FulfillCommand(command, response.States);
            if (result == ExecuteStateEnum.SUCCESS)
            {
                // Current states are added only on SUCCESS.
                GetStates(response.States);
            }

            // The flag changes, and OnValueChanged fires, only when the result disagrees with it.
            // For example, offline plus SUCCESS sets it true, and online plus OFFLINE sets it
            // false. Any other result leaves it alone.
            if (result == ExecuteStateEnum.SUCCESS && !Device.DeviceOnline || result == ExecuteStateEnum.OFFLINE && Device.DeviceOnline)
            {
                Device.DeviceOnline = result == ExecuteStateEnum.SUCCESS;
                Device.OnValueChanged();
            }

            return result;
        }

        /// <summary>
        /// False makes ExecuteCommand return ERROR and makes ToString show "[Empty]".
        /// </summary>
        public abstract bool IsSet();

        public override string ToString()
        {
            return IsSet() ? "[Set]" : "[Empty]";
        }

        /// <summary>
        /// Overwrites an existing key or adds a new one, so repeated calls keep one entry per name,
        /// holding the last value.
        /// </summary>
        protected void AddState(JObject existingStates,
                                string propertyName,
                                JToken propertyValue)
        {
            if (existingStates == null)
            {
                existingStates = new JObject();
            }

            if (existingStates.ContainsKey(propertyName))
            {
                existingStates[propertyName] = propertyValue;
            }
            else
            {
                existingStates.Add(propertyName, propertyValue);
            }
        }

        /// <summary>
        /// Receives only commands that are in SupportedCommands and have passed the challenge. Its
        /// result drives the state copy and the online sync.
        /// </summary>
        protected abstract ExecuteStateEnum FulfillCommand(RequestExecution command,
                                                           JObject jStates);

        /// <summary>
        /// Each call marks the parent device online and raises its change notification.
        /// </summary>
        protected void PropertyChanged(string deviceName,
                                       string propertyName,
                                       object value)
        {
            Device.DeviceOnline = true;
            Device.OnValueChanged();
        }

        /// <summary>
        /// List.Contains matches command names exactly, case included.
        /// </summary>
        protected abstract List<string> SupportedCommands { get; }
    }
}
