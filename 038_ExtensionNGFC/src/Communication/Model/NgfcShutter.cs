using Pellabex.Communication.Model;
using Pellabex.Communication.Model.Parameters;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Models;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Model.Parameters;
using Extension.NGFC.Model;
using Extension.NGFC.Model.Shutter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Extension.NGFC.Communication.Model
{
    public class NgfcShutter : IParameterModelBase<NgfcShutterParameter, NgfcShutterParameterHandle>
    {
        private List<NgfcShutterParameter> _parameters
        {
            get;
        }
        public ushort ChannelIndex
        {
            get;
        }
        public List<BlindShutterScene> Scenes
        {
            get;
        }
        public bool IsFunctionScenesEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_SCENES).Value);
        public bool IsFunctionSunProtectionEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_SUN_PROTECTION).Value);
        public bool IsFunctionHeatingCoolingEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_HEATING_COOLING).Value);
        public bool IsFunctionOverheatProtectionEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_OVERHEAT_PROTECTION).Value);
        public bool IsForcedOperationEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_FORCED_2BIT).Value);
        public bool IsSafety1Enabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_CHANNEL_ALARM_1).Value);
        public bool IsSafety2Enabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_CHANNEL_ALARM_2).Value);
        public bool IsTravelTimeDetectionEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_TRAVEL_TIME_DETECTION).Value);
        public bool IsWorkingPositionEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SLAT_WORKING_POSITON_ENABLED).Value);
        public OperatingMode OperatingMode => (OperatingMode)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_OPERATION_MODE).Value;
        public ReactionType GlareProtectionSun1Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_SUN_0).Value;
        public ReactionType GlareProtectionSun0Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_SUN_1).Value;
        public ushort GlareProtectionSun1Delay => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SP_SUN_DELAY_0).Value;
        public ushort GlareProtectionSun0Delay => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SP_SUN_DELAY_1).Value;
        public ushort DelayAtPresence1 => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_DELAY_PRESENCE_1).Value;
        public ushort DelayAtPresence0 => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_DELAY_PRESENCE_0).Value;
        public ReactionType HeatingSun1Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEATING_0).Value;
        public ReactionType CoolingSun1Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_COOLING_0).Value;
        public ushort HeatingCoolingSun1Delay => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_HC_SUN_DELAY_0).Value;
        public ReactionType HeatingSun0Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEATING_1).Value;
        public ReactionType CoolingSun0Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_COOLING_1).Value;
        public ushort HeatingCoolingSun0Delay => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_HC_SUN_DELAY_1).Value;
        public byte ActiveAtSun1AndRoomTemperatureAbove => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_UPPER_OVERHEAT_LIMIT).Value;
        public ReactionType PositionAtOverHeatingProtectionType => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_OVERHEAT).Value;
        public byte LimitTravelRange => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_OBJ_LIMIT_TRAVEL_RANGE).Value;
        public byte SlatTurns => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_NUMR_OF_SLAT_TURNS).Value;
        public ushort TotalSlatTurnTime => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_DUR_OF_TOTAL_SLAT_ADJUST).Value;
        public ushort TravelTimeUp => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_TRAVEL_TIME_UP).Value;
        public ushort TravelTimeDown => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_TRAVEL_TIME_DOWN).Value;
        public byte IsCalibrationEnable => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_OBJECT_CALIBRATION_TRAVEL).Value;
        public byte PredefinedHeightPosition1 => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_1).Value;
        public byte PredefinedHeightPosition2 => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_2).Value;
        public byte PredefinedHeightPosition3 => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_3).Value;
        public byte PredefinedHeightPosition4 => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_4).Value;
        public byte PredefinedHeightWorkingPosition => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_5).Value;
        public ushort Sector => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SECTOR).Value;
        public AssignedSafetyType SelectedSafetyAlarm1Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_1).Value;
        public AssignedSafetyType SelectedSafetyAlarm2Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_2).Value;
        public AssignedSafetyType SelectedSafetyAlarm3Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_3).Value;
        public AssignedSafetyType SelectedSafetyAlarm4Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_4).Value;
        public AssignedSafetyType SelectedSafetyAlarm5Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_5).Value;
        public AssignedSafetyType SelectedSafetyAlarm6Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_6).Value;
        public AssignedSafetyType SelectedSafetyAlarm7Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_7).Value;
        public AssignedSafetyType SelectedSafetyAlarm8Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_8).Value;
        public byte InternalLogicThreshold => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_LOGIC_CHANNEL).Value;
        public bool UseBasicSettingsTemplate => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE).Value);
        public bool UseDriveHangingTemplate => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_1).Value);
        public bool UseSafetyTemplate => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_2).Value);
        public bool UseAutomaticSunProtectionTemplate => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_3).Value);
        public bool UseScenesTemplate => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_4).Value);
        public NgfcShutter(List<ReadAllChannelParametersArgs> readAllChannelParametersArgs, Function function)
        {
            _parameters = new List<NgfcShutterParameter>();
            ChannelIndex = readAllChannelParametersArgs.First().ChannelIndex;
            List<Pellabex.Models.IParameter> list = (from x in function.Parameters.All()
                                                 orderby x.Index
                                                 select x).ToList();
            List<byte> list2 = (from x in readAllChannelParametersArgs
                                orderby x.BatchIndex
                                select x.Data into x
                                select x.Skip(4) into x
                                select x).SelectMany(x => x).ToList();
            List<byte> list3 = (from x in readAllChannelParametersArgs.Select(x => x.ParameterIndexes).SelectMany(x => x)
                                orderby x
                                select x).ToList();
            foreach (Pellabex.Models.IParameter item in list)
            {
                if (list3.FirstOrDefault() == Convert.ToByte(item.Index, 16))
                {
                    int num = item.ParameterInfo.DatapointTypeInfo.Length / 8;
                    NgfcShutterParameterHandle handle = (NgfcShutterParameterHandle)Enum.Parse(typeof(NgfcShutterParameterHandle), item.ParameterInfo.Handle);
                    if (num == 1 && list2.Count >= 1)
                    {
                        _parameters.Add(new NgfcShutterParameter(handle, list2.First(), item.Index));
                    }
                    if (num == 2 && list2.Count >= 2)
                    {
                        List<byte> list4 = (from x in list2.Take(num)
                                            select x).ToList();
                        ushort value = BigEndian.Create(list4[0], list4[1]);
                        _parameters.Add(new NgfcShutterParameter(handle, value, item.Index));
                    }
                    if (num == 4 && list2.Count >= 4)
                    {
                        List<byte> list5 = (from x in list2.Take(num)
                                            select x).ToList();
                        uint value2 = BigEndian.Create(list5[0], list5[1], list5[2], list5[3]);
                        _parameters.Add(new NgfcShutterParameter(handle, value2, item.Index));
                    }
                    list2 = (from x in list2.Skip(num)
                             select x).ToList();
                    list3 = (from x in list3.Skip(1)
                             select x).ToList();
                }
            }
            Scenes = new List<BlindShutterScene>();
            for (int i = 0; i < 16; i++)
            {
                NgfcShutterParameter parameter = GetParameter((NgfcShutterParameterHandle)Enum.Parse(typeof(NgfcShutterParameterHandle), $"PID_JASSHUTTER_USE_SCENE_{i + 1}"));
                NgfcShutterParameter parameter2 = GetParameter((NgfcShutterParameterHandle)Enum.Parse(typeof(NgfcShutterParameterHandle), $"PID_JASSHUTTER_CYTEZA_SCENE_NO_{i + 1}"));
                NgfcShutterParameter parameter3 = GetParameter((NgfcShutterParameterHandle)Enum.Parse(typeof(NgfcShutterParameterHandle), $"PID_JASSHUTTER_SCENE_DELAY_{i + 1}"));
                Scenes.Add(new BlindShutterScene(i + 1, (byte)parameter.Value, (byte)parameter2.Value, (ushort)parameter3.Value));
            }
        }
        public NgfcShutterParameter GetParameter(NgfcShutterParameterHandle handle) => (from x in _parameters
                                                                                        where x.Handle == handle
                                                                                        select x).First();
        public IEnumerable<Pellabex.Communication.Model.Parameters.IParameter> GetParameters() => _parameters;
    }
}
