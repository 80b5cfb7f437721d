/*
 * Exposes a function reference as an Alexa scene. Discovery advertises the scene without
 * deactivation support. An Activate directive starts the function on a new thread and answers at
 * once with ActivationStarted. No state properties are reported, and the proactively-reported
 * setting is disabled. IsSet requires a non-empty reference and gates both discovery and directive
 * handling.
 */
using ObdaLio.Common.Common;
using ObdaLio.Common.Enums;
using ObdaLio.Helpers;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    public class AlexaSceneController : AlexaCapabilityInterface
    {
        public AlexaSceneController() : base()
        {
            SceneReference = new FunctionReference();
        }

        /// <summary>
        /// Unlike the range controller, this constructor restores SceneReference explicitly from
        /// the "SceneReference" entry of the serialization data.
        /// </summary>
        public AlexaSceneController(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
            SceneReference = (FunctionReference)info.GetValue("SceneReference", typeof(FunctionReference));
        }

        public override string InterfaceName => "Alexa.SceneController";

        public override bool DisableProactivelyReportedSetting => true;

        #region Required Values

        [SettingInfo(DisplayName = "Scene Reference", Description = "Activate scene. See Alexa.SceneController for more info.")]
        public FunctionReference SceneReference { get; set; }

        #endregion Required Values

        #region AlexaInterface methods

        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            AlexaCapability cap = new AlexaCapability(InterfaceName);
            // Declaring no deactivation support agrees with HandleDirective, which accepts only
            // Activate.
            cap.SupportsDeactivation = false;

            return cap;
        }

        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            if (!IsSet())
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT, "Endpoint does not exist.");

            // Get directive type and check to see if we support it.
            string directiveType = directive.Header.Name;

            if (directiveType == "Activate")
            {
                // Running on a new thread lets the response return without waiting for the
                // function, so ActivationStarted signals a start, not completion.
                SceneReference.ExecuteFunctionNewThread();
            }
            else
            {
                // Any other name, Deactivate included, is rejected as invalid.
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.INVALID_DIRECTIVE, "Directive is not valid.");
            }
            
            AlexaResponse response = AlexaResponseHelper.CreateAlexaResponse(directive, "ActivationStarted", InterfaceName);
            // A scene carries no state, so no context properties are sent.
            response.Context.Properties = null;
            // The timestamp is UTC, formatted to whole seconds with a literal Z suffix. The cause
            // is always VOICE_INTERACTION, whatever triggered the directive.
            response.Event.Payload.Timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            response.Event.Payload.Cause = new AlexaCause() { Type = "VOICE_INTERACTION" };

            return response;
        }

        /// <summary>
        /// An empty list, since the scene has no reportable state.
        /// </summary>
        public override List<AlexaProperty> GetProperties()
        {
            return new List<AlexaProperty>();
        }

        protected override bool IsSet()
        {
            // An empty function reference leaves the scene undiscoverable, and every directive
            // gets NO_SUCH_ENDPOINT.
            if (SceneReference.Empty)
                return false;

            return true;
        }

        #endregion AlexaInterface methods
    }
}
