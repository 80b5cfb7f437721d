/*
 * Abstract base for a node exposed as a HAP accessory: it holds an accessory ID and a serial
 * number, answers characteristic reads and writes by instance ID, and reports changes through the
 * parent Endpoints node. OnCreate sets a random serial and Aid 0, and OnInit finds Endpoints and
 * makes the Aid unique among sibling devices. OnStart creates the reference list that the Iid
 * lookups search. Instance IDs below 8 describe the accessory itself, and higher ones go to a
 * matching ReferenceBase.
 */
using BOSCommon;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References.Base;
using System.Runtime.Serialization;

namespace ZalraNor.Devices.Base
{
    [Serializable]
    public abstract class HAPDevice : NodeBase
    {
        /// <summary>
        /// The parent Endpoints node, found in OnInit. Aid allocation and ReportPropertyChanged
        /// both go through it, so it stays null until OnInit has run.
        /// </summary>
        protected Endpoints EndpointsNode;

        public HAPDevice()
        {
        }

        public HAPDevice(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        [NodeSetting(Hidden = true, ReadOnly = true)]
        public string SerialNumber { get; set; }


        [NodeSetting(Hidden = true, ReadOnly = true)]
        public uint Aid { get; set; }

        public string Name => Host.Name;

        public string Manufacturer { get; } = "RenriLia";

        public string Model { get; } = "BOS4 Bridge";

        /// <summary>
        /// References behind the characteristics above the fixed accessory IDs. The list exists
        /// only between OnStart and OnStop, and Iid lookups outside that window hit a null list.
        /// </summary>
        protected List<ReferenceBase> ReferenceList { get; set; }

        protected override void OnInit()
        {
            base.OnInit();

            EndpointsNode = (Endpoints)Host.GetParentObject(typeof(Endpoints));

            // //Kontrola, zda je AID unikátní
            // //Pokud je AID = 0 nebo jeden z dalších zařízeních má stejné AID, je přiřazen nový AID
            List<HAPDevice> devicesWithSameAid = EndpointsNode.Host.GetSubobjects<HAPDevice>().Where(x => x.Aid == Aid && x != this).ToList();
            // A uint cannot be negative, so this catches Aid 0, as set in OnCreate, or an Aid a
            // sibling already holds. For example, if another device is already at Aid 3, the
            // device being initialised takes GetNextAid() instead.
            if (Aid <= 0 || devicesWithSameAid.Count > 0)
            {
                Aid = EndpointsNode.GetNextAid();
                Host.PropertyChanged(nameof(Aid), Aid);
            }
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            Aid = 0;
            // The serial is made once at creation, and GetAccessoryData returns null while it is
            // blank.
            SerialNumber = GenerateRandomSerial();
        }

        protected override void OnStart()
        {
            base.OnStart();
            ReferenceList = new List<ReferenceBase>();
        }

        protected override void OnStop()
        {
            base.OnStop();

            ReferenceList.Clear();
            ReferenceList = null;
        }

        /// <summary>
        /// Forwards a value change to Endpoints under this device's Aid, so OnInit must have run
        /// first.
        /// </summary>
        public void ReportPropertyChanged(uint iid, object value)
        {
            EndpointsNode.ReportCharacteristicsChange(Aid, iid, value);
        }

        public virtual Accessory GetAccessoryData()
        {
            // Manufacturer and Model are fixed non-blank strings, so only a blank host Name or
            // SerialNumber makes this return null.
            if (string.IsNullOrWhiteSpace(Name) || string.IsNullOrWhiteSpace(Manufacturer) || string.IsNullOrWhiteSpace(Model) || string.IsNullOrWhiteSpace(SerialNumber))
            {
                return null;
            }

            AccessoryInformationService services = new(Manufacturer, Model, Name, SerialNumber, null);
            return new Accessory(Aid) { Services = { services } };
        }

        /// <summary>
        /// Writes to the reference with the given Iid and maps the outcome to a HAP status: missing
        /// or unset references give DoesNotExists, and read-only ones give CannotWriteToReadOnly.
        /// </summary>
        public virtual Driver.Enums.HAPStatusCodes UpdateValueByIid(uint iid, object value)
        {
            try
            {
                ReferenceBase reference = GetReferenceByIid(iid);

                if (reference == null || !reference.IsSet())
                {
                    // Iid 2 has no reference behind it but is listed as write-only in
                    // GetCharacteristics, so a write to it gets Success and is otherwise ignored.
                    return iid == 2 ? Driver.Enums.HAPStatusCodes.Success : Driver.Enums.HAPStatusCodes.DoesNotExists;
                }

                if (!reference.SupportsWrite)
                {
                    return Driver.Enums.HAPStatusCodes.CannotWriteToReadOnly;
                }

                reference.SetValue(value);
                return Driver.Enums.HAPStatusCodes.Success;
            }
            catch
            {
                // Any exception lands here, including one from SetValue, from a null
                // ReferenceList, or from SingleOrDefault when two references share the Iid.
                return Driver.Enums.HAPStatusCodes.UnableToCommunicate;
            }
        }

        /// <summary>
        /// Returns null when no reference has this Iid. Unlike UpdateValueByIid, it does not check
        /// IsSet and lets exceptions through.
        /// </summary>
        public object GetValueByIid(uint iid)
        {
            ReferenceBase reference = GetReferenceByIid(iid);
            return reference?.GetValue();
        }

        /// <summary>
        /// Describes one characteristic under the aid passed in, not this device's own Aid, and
        /// adds format, permissions and type only when their flags are set.
        /// </summary>
        public HAPCharacteristic GetCharacteristics(uint aid, uint iid, bool includeMeta, bool includePerms, bool includeType)
        {
            // Iids 0 to 7 form the accessory information block and need no references. Iids 2 to 6
            // are filled in, while 0, 1 and 7 come back with only Aid, Iid and status 0.
            if (iid < 8)
            {
                HAPCharacteristic accessoryInformation = new()
                {
                    Aid = aid,
                    Iid = iid,
                    Status = 0
                };

                // Iid 2 carries no value, only the bool format and the write permission.
                if (iid == 2)
                {
                    if (includeMeta)
                    {
                        accessoryInformation.Format = "bool";
                    }

                    if (includePerms)
                    {
                        accessoryInformation.Permissions = [
                            "pw"
                        ];
                    }

                    if (includeType)
                    {
                        accessoryInformation.Type = "14";
                    }
                }
                else if (iid == 3)
                {
                    accessoryInformation.Value = Manufacturer;
                    if (includeMeta)
                    {
                        accessoryInformation.Format = "string";
                    }

                    if (includePerms)
                    {
                        accessoryInformation.Permissions = [
                            "pr"
                        ];
                    }

                    if (includeType)
                    {
                        accessoryInformation.Type = "20";
                    }
                }
                else if (iid == 4)
                {
                    accessoryInformation.Value = Model;
                    if (includeMeta)
                    {
                        accessoryInformation.Format = "string";
                    }

                    if (includePerms)
                    {
                        accessoryInformation.Permissions = [
                            "pr"
                        ];
                    }

                    if (includeType)
                    {
                        accessoryInformation.Type = "21";
                    }
                }
                else if (iid == 5)
                {
                    accessoryInformation.Value = Name;
                    if (includeMeta)
                    {
                        accessoryInformation.Format = "string";
                    }

                    if (includePerms)
                    {
                        accessoryInformation.Permissions = [
                            "pr"
                        ];
                    }

                    if (includeType)
                    {
                        accessoryInformation.Type = "23";
                    }
                }
                else if (iid == 6)
                {
                    accessoryInformation.Value = SerialNumber;
                    if (includeMeta)
                    {
                        accessoryInformation.Format = "string";
                    }

                    if (includePerms)
                    {
                        accessoryInformation.Permissions = [
                            "pr"
                        ];
                    }

                    if (includeType)
                    {
                        accessoryInformation.Type = "30";
                    }
                }

                return accessoryInformation;
            }

            ReferenceBase reference = GetReferenceByIid(iid);

            if (reference == null)
            {
                // An unknown Iid still gets an entry whose status is the DoesNotExists code,
                // rather than null.
                HAPCharacteristicInt retVal = new()
                {
                    Aid = aid,
                    Iid = iid,
                    Status = (int)Driver.Enums.HAPStatusCodes.DoesNotExists
                };

                return retVal;
            }

            return reference.GetCharacteristics(aid, iid, includeMeta, includePerms, includeType);
        }

        /// <summary>
        /// Builds twelve characters, each drawn from 26 letters and 10 digits using a new Random
        /// per call.
        /// </summary>
        private string GenerateRandomSerial()
        {
            string pool = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            char[] devId = new char[12];
            Random rand = new();
            for (int i = 0; i < devId.Length; i++)
            {
                devId[i] = pool[rand.Next(pool.Length)];
            }

            return new string(devId);
        }

        private ReferenceBase GetReferenceByIid(uint iid)
        {
            // SingleOrDefault gives null when nothing matches and throws if two references share
            // an Iid, so Iids must be unique in the list.
            return ReferenceList.SingleOrDefault(x => x.Iid == iid);
        }
    }
}
