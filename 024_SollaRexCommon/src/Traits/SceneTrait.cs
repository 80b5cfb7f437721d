/*
 * Exposes a scene the assistant can trigger. Activation runs a configured function, and when a
 * deactivation function is also configured the assistant is told whether the scene may be
 * reversed. IsSet requires only the activation reference and controls discovery. The scene reports
 * no state: WillReportState is false and GetStates adds nothing. An ActivateScene command uses its
 * deactivate parameter to choose between the deactivation and activation functions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common.Traits
{
    [Serializable]
    public class SceneTrait : TraitBase
    {
        #region Constructors

        /// <summary>
        /// Both function references start empty and reversibility starts off, so the trait is not
        /// set until an activation function is configured.
        /// </summary>
        public SceneTrait()
        {
            SceneActivationReference = new FunctionReference();
            SceneReversible = false;
            SceneDeactivationReference = new FunctionReference();
        }

        public SceneTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {

        } 

        #endregion

        #region Public Properties

        [SettingInfo(
            DisplayName = "Scene Activation",
            Description = "Scene activation."
        )]
        public FunctionReference SceneActivationReference { get; set; }

        [SettingInfo(
            DisplayName = "Scene Reversible",
            Description = "Boolean, indicating that this scene may be reversed."
        )]
        public bool SceneReversible { get; set; } = false;

        /// <summary>
        /// The filter ties showing this setting to SceneReversible being true. The code below
        /// checks only whether this reference is empty, never SceneReversible.
        /// </summary>
        [SettingInfo(
            DisplayName = "Scene Deactivation",
            Description = "Scene deactivation.",
            FilterPropertyName = "SceneReversible",
            FilterPropertyValue = true
        )]
        public FunctionReference SceneDeactivationReference { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Populates the device attributes based on this trait.
        /// </summary>
        /// <param name="device"></param>
        public override void GetAttributes(GoogleDevice device)
        {
            //Ensure trait is set.
            if (!IsSet()) return;

            device.Traits.Add("action.devices.traits.Scene");

            //Only report sceneReversible when a deactivation reference exists.
            if (!SceneDeactivationReference.Empty)
            {
                // The flag is sent exactly as stored. With a deactivation function and the flag
                // false, the assistant gets false. With the flag true but no deactivation
                // function, the attribute is left out.
                device.Attributes.Add("sceneReversible", SceneReversible);
            }
            
            device.WillReportState = false;
        }

        /// <summary>
        /// Populates the device states based on this trait.
        /// </summary>
        /// <param name="jStates"></param>
        public override void GetStates(JObject jStates)
        {
            //Stateless, no need to report state back.
        }

        public override bool IsSet()
        {
            //This must be set for this trait to be used.
            if (SceneActivationReference.Empty)
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Protected Methods

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            //Get scene activation or deactivation.
            if (command.Command == "action.devices.commands.ActivateScene")
            {
                // A deactivate request with no deactivation function returns ERROR and runs
                // nothing, even when SceneReversible is true.
                if ((bool?)command.Params["deactivate"] == true)
                {
                    //If no deactivation reference, return error.
                    if (SceneDeactivationReference.Empty)
                    {
                        return ExecuteStateEnum.ERROR;
                    }
                    SceneDeactivationReference.ExecuteFunctionNewThread();
                }
                else
                {
                    SceneActivationReference.ExecuteFunctionNewThread();
                }
            }

            // SUCCESS is returned once the function call returns, and the outcome of the scene
            // function is not checked.
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new()
        {
            "action.devices.commands.ActivateScene"
        };

        #endregion
    }
}
