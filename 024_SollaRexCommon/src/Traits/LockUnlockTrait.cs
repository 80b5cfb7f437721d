/*
 * Adds a lock and unlock capability backed by one linked boolean value. GetStates reports it as
 * isLocked, and a LockUnlock command writes the requested value straight back. OnStart and OnStop
 * attach and detach the base PropertyChanged handler, so changes to the value are forwarded only
 * between those calls.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.References.Common;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using SollaRex.Common.References;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    [Serializable]
    public class LockUnlockTrait : TraitBase
    {
        public LockUnlockTrait()
            : base()
        {
            LockedReference = new GoogleValueBoolean();
        }

        public LockUnlockTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        [SettingInfo(DisplayName = "Locked", Description = "Indicates whether the device is currently locked.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public GoogleValueBoolean LockedReference { get; set; }

        protected override void OnStart()
        {
            base.OnStart();

            LockedReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();

            LockedReference.PropertyChanged -= PropertyChanged;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
            {
                return;
            }

            device.Traits.Add("action.devices.traits.LockUnlock");
        }

        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
            {
                return;
            }

            // The linked value is cast straight to bool, so a value of another type throws here.
            AddState(jStates, "isLocked", (bool)LockedReference.GetValue());
        }

        public override bool IsSet()
        {
            return !LockedReference.Empty;
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.LockUnlock")
            {
                bool isLocked = command.Params["lock"].ToObject<bool>();
                // The write's own result becomes the command status: for "lock": true, true is
                // written and whatever state SetReferenceValue returns is reported.
                return LockedReference.SetReferenceValue(isLocked);
            }

            // Commands other than LockUnlock are accepted as SUCCESS without touching the value.
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.LockUnlock"
        };
    }
}
