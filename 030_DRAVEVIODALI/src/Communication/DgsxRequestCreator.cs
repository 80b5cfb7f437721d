namespace DRAVEVIO.DALI.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using DRAVEVIO.DALI.ExtensionMethods;
    using DRAVEVIO.DALI.Model;

    /// <summary>
    /// A class that contains methods for creating requests of a DALI GTIN (in accordance with IEC 62386 DALI). The requests contained in this library were extracted from the document "Communication Interface of the GTIN Standard DALI Gateway".
    /// </summary>
    public class DgsxRequestCreator
    {
        #region EXPLICIT DALI COMMANDS

        /// <summary>
        /// Switches the ballasts identified by the comprehensive bit masks on or off.
        /// </summary>
        /// <param name="channel">The channel index.</param>
        /// <param name="masks">The mask.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateSwitchBallastOnOff(byte channel, byte[] masks)
        {
            if (masks == null || masks.Length != 8)
            {
                throw new ArgumentException("Masks array has to 8 bytes long.");
            }

            var requestBuffer = new byte[10];
            requestBuffer[0] = 0x0F;
            requestBuffer[1] = channel;
            Array.Copy(masks, 0, requestBuffer, 2, masks.Length);

            return requestBuffer;
        }

        #endregion
        
        #region WIRELESS COMMANDS

        /// <summary>
        /// Optimizes network parameters.
        /// </summary>
        /// <param name="value">The filed strength.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateSetCentralValueRequest(byte value)
        {
            return new byte[]
                       {
                           //header
                           0x08, 0xCB,
                           //data
                           0x00,
                           0x00,
                           value,
                           0x00,
                           0x00,
                           0x00,
                           0x00,
                           0x00
                       };
        }
        
        /// <summary>
        /// Configures dimming parameters.
        /// </summary>
        /// <param name="dimmingMode">The dimming mode.</param>
        /// <param name="fadeTime">The fade time.</param>
        /// <param name="flashingPeriod">The flashing period.</param>
        /// <param name="brightnessSelected">The brightness for selected devices.</param>
        /// <param name="brightnessUnselected">The brightness for unselected devices.</param>
        /// <param name="emergencyConverter">The emergency converter type.</param>
        /// <param name="isNewDaliGeneration">Set to true in case a DALI-2 device is detected</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateSetDimmingModeRequest(
            DimmingMode dimmingMode,
            byte fadeTime,
            byte flashingPeriod,
            byte brightnessSelected,
            byte brightnessUnselected,
            EmergencyConverters emergencyConverter = EmergencyConverters.ByIdentification,
            bool isNewDaliGeneration = false)
        {
            if (isNewDaliGeneration == false && dimmingMode == DimmingMode.Blinking)
            {
                fadeTime = 0;
            }

            byte dimmingModeFlag = DaliConverters.GetDimmingMode(fadeTime, dimmingMode, flashingPeriod, emergencyConverter);

            return new byte[]
                       {
                           //header
                           0x0D,
                           //data
                           brightnessSelected,
                           brightnessUnselected,
                           dimmingModeFlag,
                           0x00,
                           0x00,
                           0x00,
                           0x00,
                           0x00,
                           0x00
                       };
        }



        #endregion

        #region ON/OFF AND LIGHT VALUES

        /// <summary>
        /// method to create the DALI command "Select Ballast On/Off Mode" DALI Ballast function code 8AH corresponding to IEC 62386-208 Device fonction code 133
        /// </summary>
        /// <param name="output">The output to be addressed</param>
        /// <param name="ballastIndex">The index number of the ballast to be turned on/off (Short Address)</param>
        /// <param name="brightnessUnselected">The brightness of the ballast if Setting = OFF</param>
        /// <param name="brightnessSelected">The brightness of the ballast if Selected = ON</param>
        /// <returns>Returns a byte[9] structure which represents the DALI Command</returns>
        public byte[] CreateSelectBallastRequest(byte output, byte ballastIndex, byte brightnessUnselected, byte brightnessSelected)
        {
            return new byte[]
                       {
                           0x09, 
                           0xAD,
                           output,
                           0x00,
                           brightnessUnselected,
                           0x85, 
                           output,
                           ballastIndex,
                           brightnessSelected
                       };
        }

        /// <summary>
        /// method to create the DALI command "Select Group On/Off Mode" DALI Ballast function code 8AH corresponding to IEC 62386-208 Device fonction code 153
        /// </summary>
        /// <param name="output">The output to be addressed</param>
        /// <param name="group">The Group number of the ballasts to be turned on/off</param>
        /// <param name="brightnessUnselected">The brightness of the ballasts if Setting = OFF</param>
        /// <param name="brightnessSelected">The brightness of the ballasts if Selected = ON</param>
        /// <returns>Returns a byte[10] structure which represents the DALI Command</returns>
        public byte[] CreateSelectGroupRequest(byte output, byte group, byte brightnessUnselected, byte brightnessSelected)
        {
            return new byte[]
                       {
                           0x09,
                           0xAD,
                           output,
                           0x00,
                           brightnessUnselected,
                           0x99, 
                           output,
                           group,
                           brightnessSelected,
                           0x00
                       };
        }

        #endregion

        #region BASIC ADDRESSING

        /// <summary>
        /// The method <c>CreateSelectAddressCommand</c> creates a request to load an address as an addressing argument (DTR0) for subsequent SET commands. This is identical with the DALI short address and group address command 1010 0AAA with AAA=0.
        /// </summary>
        /// <param name="output">The output to be addressed.</param>
        /// <param name="address">The DALI short or group address to be selected.</param>
        /// <param name="isGroup">Indicates whether the address is a group or short address.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateSelectAddressCommand(byte output, byte address, bool isGroup = false)
        {
            if (isGroup)
            {
                address = (byte)(address | 0x80);
            }

            return new byte[]
                       {
                           //header
                           0x0C, 
                           //data
                           output, 
                           address
                       };
        }

        /// <summary>
        /// The method <c>CreateChangeAddressOperation</c> creates a request to change an address to another address. This popular request is used if a DALI ballast should be moved within the channel and the application requires a specific address.
        /// </summary>
        /// <param name="output">The output to be addressed</param>
        /// <param name="source">The current DALI shortaddress to be changed. Has to be a device otherwise a system failure will be raised.</param>
        /// <param name="destination">The target DALI short address</param>        
        /// <returns>The raw request data.</returns>
        public byte[] CreateChangeAddressOperation(byte output, byte source, byte destination)
        {
            return new byte[]
                       {
                           0x01,
                           output,
                            source,
                            destination
                       };
        }

        #endregion

        #region GROUP HANDLING

        /// <summary>
        /// Adds the ballast to a group.
        /// </summary>
        /// <param name="output">Address of the output.</param>
        /// <param name="ballastIndex">Short address of the device.</param>
        /// <param name="group">Group to add device to.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateAddToGroupRequest(byte output, byte ballastIndex, byte group)
        {
            return new byte[]
                    {
                        //header
                        0x0A,
                        //data
                        output,
                        0x80,
                        ballastIndex,
                        group
                    };
        }

        /// <summary>
        /// Removes the ballast from a group.
        /// </summary>
        /// <param name="output">Address of the output.</param>
        /// <param name="ballastIndex">Short address of the device.</param>
        /// <param name="group">Group to remove device from.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateRemoveFromGroupRequest(byte output, byte ballastIndex, byte group)
        {
            return new byte[]
                   {
                       //header
                       0x0B,
                       //data
                       output,
                       0x80,
                       ballastIndex,
                       group,
                       0x00,
                       0x00,
                       0x00,
                       0x00,
                       0x00
                   };
        }

        #endregion

        #region READ STATUS & FIXTURE INFO

        /// <summary>
        /// Reads the channel status.
        /// </summary>
        /// <param name="output">Output to read status from.</param>
        /// <returns>The current status of the channel.</returns>
        public byte[] CreateReadChannelStatusRequest(byte output)
        {
            return new byte[]
                       {
                           0x07,
                           output,
                           246   
                       };
        }

        /// <summary>
        /// Reads the device info status.
        /// </summary>
        /// <returns>The device info raw data.</returns>
        public byte[] CreateReadDeviceInfoStatusRequest()
        {
            return new byte[]
                       {
                          0x07,
                          0x00,
                          247
                       };
        }

        #endregion

        #region EMERGENCY TEST TRIGGERING AND STATUS

        /// <summary>
        /// Triggers an emergency test for the given device
        /// </summary>
        /// <param name="output">The output index</param>
        /// <param name="ballastIndex">The short address of the device</param>
        /// <param name="emergencyTestType">The emergency test type to be triggered</param>
        /// <returns>The raw request data</returns>
        public byte[] CreateTriggerEmergencyTestRequest(byte output, byte ballastIndex, EmergencyTestType emergencyTestType)
        {
            return new byte[]
                       {
                           //header
                           0x08,
                           0xE8,
                           //data
                           output, 
                           ballastIndex, 
                           (byte)emergencyTestType
                       };
        }

        /// <summary>
        /// Reads the emergency level for the given device.
        /// </summary>
        /// <param name="output">The output index.</param>
        /// <param name="ballastIndex">The DALI address of the ballast from which the emergency level should be read.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateReadEmergencyLevelRequest(byte output, byte ballastIndex)
        {
            return new byte[]
                       {
                           //header
                           0x07,
                           //data
                           output,
                           221,
                           ballastIndex
                       };
        }

        #endregion

        /// <summary>
        /// this method creates the DALI command "Toggle Additional Function" DALI Ballast function code E0H corresponding to IEC 62386-208 Control Gear function code 180
        /// </summary>
        /// <param name="output">The output to be addressed</param>
        /// <param name="itemIndex">The index number of the ballast or group to be targeted. For Groups use the virtual address representation (ex: for group 1 set itemIndex= 1001 0000).</param>
        /// <param name="onOrOff">True for Turning On or False for Turning Off</param>
        /// <param name="groupOrDevice">The type, Group or Device</param>
        /// <returns>Returns a byte[10] structure which represents the DALI Command</returns>
        public byte[] CreateToggleAdditionalFunctionRequest(byte output, byte itemIndex, bool onOrOff, GroupOrDevice groupOrDevice)
        {
            if (groupOrDevice == GroupOrDevice.Group)
            {
                itemIndex |= 0b10000000;
            }

            return new byte[]
                       {
                           //header
                           0x08, 
                           0xB4, //Itemstyle 0xB4/0x34

                           //data
                           output, 
                           itemIndex,
                           onOrOff ? (byte)0x01 : (byte)0x00, // activate: 01 or deactivate: 00
                           0x00,
                           0x00,
                           0x00,
                           0x00,
                           0x00
                       };
        }

        /// <summary>
        /// method to create the DALI command "Toggle Burn In" 
        /// </summary>
        /// <param name="output">The output to be addressed</param>
        /// <param name="itemIndex">The index number of the ballast or group to be targeted. For Groups use the virtual address representation (ex: for group 1 set itemIndex= 1001 0000).</param>
        /// <param name="onOrOff">True for Turning On or False for Turning Off</param>
        /// <param name="groupOrDevice">The type, Group or Device</param>
        /// <returns>Returns a <code>byte[10]</code> structure which represents the DALI Command</returns>
        public byte[] CreateToggleBurnIn(byte output, byte itemIndex, bool onOrOff, GroupOrDevice groupOrDevice)
        {
            if (groupOrDevice == GroupOrDevice.Group)
            {
                itemIndex |= 0b10000000;
            }
            
            byte value = onOrOff == true ? (byte)0x01 : (byte)0x00;

            return new byte[]
                       {
                           //header
                           0x08, 
                           0xBF, //Itemstyle 0xBF
                           
                           //data
                           output, 
                           itemIndex,
                           value,
                           0x00,
                           0x00,
                           0x00,
                           0x00,
                           0x00
                       };
        }

        /// <summary>
        /// Reads the name of the given item.
        /// </summary>
        /// <param name="output">The output to be addressed.</param>
        /// <param name="itemIndex">The item index (group or device).</param>
        /// <param name="groupOrDevice">The type of the item, <see cref="GroupOrDevice"/>.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateReadItemNameRequest(byte output, byte itemIndex, GroupOrDevice groupOrDevice)
        {
            if (groupOrDevice == GroupOrDevice.Group)
            {
                itemIndex = (byte)(itemIndex | 0x80);
            }

            return new byte[]
                       {
                           0x07,
                           //Output
                           output,
                           244,
                           //Itemstyle 244/44
                           itemIndex,
                           //ItemIndex
                       };
        }

        /// <summary>
        /// Creates a DALI request to read item status.
        /// </summary>
        /// <param name="output">The output to be addressed.</param>
        /// <param name="itemIndex">The DALI short address.</param>
        /// <param name="groupOrSlave">Indicates whether the <see cref="Communication.ItemStyle"/> is group or slave address</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateReadItemStatusRequest(byte output, byte itemIndex, GroupOrDevice groupOrSlave)
        {
            byte dataBuffer = itemIndex;

            if (groupOrSlave == GroupOrDevice.Group)
            {
                dataBuffer = (byte)(itemIndex | 0x80);
            }

            return new byte[]
                       {
                           0x07,
                           output,
                           141,
                           dataBuffer
                       };
        }

        /// <summary>
        /// Creates a request for level change for a slave or group with the given staircase configuration
        /// </summary>
        /// <param name="output">The output to be addressed</param>
        /// <param name="groupOrSlave">The <see cref="Communication.ItemStyle"/> group/slave mode selection.</param>
        /// <param name="index">The short address of a slave or group address.</param>
        /// <param name="level">The DALI level or actual brightness (position 0 - 254 of DALI dimming curve).</param>
        /// <param name="setLevelOrSwitchMode">The staircase function / switch mode configuration</param>
        /// <returns>The raw data to set the level.</returns>
        public byte[] CreateSetLevelRequest(byte output, GroupOrDevice groupOrSlave, byte index, byte level, SetLevelOrSwitchMode setLevelOrSwitchMode)
        {
            byte groupOrSlaveAddress = index;

            if (groupOrSlave == GroupOrDevice.Group)
            {
                groupOrSlaveAddress = (byte)(index | 0x80);
            }

            return new byte[]
                {
                    //header
                    0x08,
                    0xBE,
                    //data
                    output,
                    groupOrSlaveAddress,
                    level,
                    (byte)setLevelOrSwitchMode
                };
        }

        /// <summary>
        /// Creates a request to read the slave modes including the slave mode.
        /// </summary>
        /// <param name="output">Outout to request slave types from.</param>
        /// <param name="itemIndex">Index of the slave to request.</param>
        /// <returns>The serialized request object.</returns>
        public byte[] CreateSlaveDeviceTypesRequest(byte output, byte itemIndex)
        {
            return new byte[]
                       {
                           //header
                           0x07,
                           //data
                           output,
                           236,
                           itemIndex
                       };
        }

        /// <summary>
        /// Reads color enabled via ets.
        /// </summary>
        /// <param name="output">The output to be addressed.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateReadColorEnabledRequest(byte output)
        {
            return new byte[]
                       {
                           0x07,
                           output,
                           228                              
                       };
        }

        /// <summary>
        /// Reads whether the color is capable or not.
        /// </summary>
        /// <param name="output">The output to be addressed.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateReadColorCapableRequest(byte output)
        {
            return new byte[]
                       {
                               0x07,
                               output,
                               229
                       };
        }

        /// <summary>
        /// Read color configuration for device or group.
        /// </summary>
        /// <param name="output">The output to be addressed.</param>
        /// <param name="itemIndex">The item index (short or group address).</param>
        /// <param name="groupOrDevice">The type of the item, <see cref="GroupOrDevice"/>.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateReadColorConfigRequest(byte output, byte itemIndex, GroupOrDevice groupOrDevice)
        {
            if (groupOrDevice == GroupOrDevice.Group)
            {
                itemIndex = (byte)(itemIndex | 0x80);
            }

            return new byte[]
                       {
                           0x07,
                           output,
                           230,
                           itemIndex
                       };
        }

        /// <summary>
        /// Start DALI device addressing after triggering over ets.
        /// </summary>
        /// <param name="output">The output to be addressed.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateStartDaliAddressingRequest(byte output)
        {
            return new byte[]
                       {
                           0x08,
                           0xF1,
                           output,
                           0x00,
                           0x00
                       };
        }

        /// <summary>
        /// Solve the color conflict.
        /// </summary>
        /// <remarks>Coexistence of non-tunable white and non-DALI color ballasts can cause a conflict, which should be solved with a trigger on the gateway output.</remarks>
        /// <param name="output">The output to be addressed.</param>
        /// <param name="solutionMode">The <see cref="DRAVEVIO.DALI.Model.SolutionMode"/> to remove in case of conflict.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateSolveConflictRequest(byte output, SolutionMode solutionMode)
        {
            return new byte[]
                       {
                           0x08,
                           0xDB,
                           output,
                           0x00,
                           (byte)solutionMode
                       };
        }

        /// <summary>
        /// Reads color status.
        /// </summary>
        /// <param name="output">The output to be addressed.</param>
        /// <param name="itemIndex">The item index (short or group address).</param>
        /// <param name="groupOrDevice">The type of the item, <see cref="GroupOrDevice"/>.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateReadColorStatusRequest(byte output, byte itemIndex, GroupOrDevice groupOrDevice)
        {
            if (groupOrDevice == GroupOrDevice.Group)
            {
                itemIndex = (byte)(itemIndex | 0x80);
            }

            return new byte[]
                       {
                           0x07,
                           output,
                           231,
                           itemIndex
                       };
        }

        /// <summary>
        /// Sets the color value.
        /// </summary>
        /// <param name="output">The output to be addressed.</param>
        /// <param name="itemIndex">The item index (short or group address).</param>
        /// <param name="groupOrDevice">The type of the item, <see cref="GroupOrDevice"/>.</param>
        /// <param name="colorType">The color to set.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateSetColorValueRequest(byte output, byte itemIndex, GroupOrDevice groupOrDevice, ColorType colorType, byte[] value)
        {
            if (groupOrDevice == GroupOrDevice.Group)
            {
                itemIndex = (byte)(itemIndex | 0x80);
            }

            var buffer = new List<byte>
                            {
                                0x08,
                                0xB9,
                                output,
                                itemIndex,
                                (byte)colorType
                            };
            buffer.AddRange(value);

            return buffer.ToArray();
        }

        /// <summary>
        /// Sets the channel value to given brightness.
        /// </summary>
        /// <param name="output">The output to be addressed.</param>
        /// <param name="brightness">The brightness to set all devices on the channel to.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateSetChannelValueRequest(byte output, byte brightness)
        {
            byte[] result = new byte[5];

            result[0] = 0x08;
            result[1] = 0xAD;
            result[2] = output;
            result[3] = 0x00;
            result[4] = brightness;

            return result;
        }

        /// <summary>
        /// Creates a request to read the EmergencyTestStatus of the given channel
        /// </summary>
        /// <param name="output">The targeted output</param>
        /// <param name="itemOffset">The index of the device on the channel</param>
        /// <returns>The raw request data</returns>
        public byte[] CreateReadEmergencyTestStatusRequest(byte output, byte itemOffset)
        {
            return new byte[]
                       {
                           0x07,
                           output,
                           223,
                           itemOffset
                       };
        }

        /// <summary>
        /// Creates a request to read the EmergencyTestReports of the given channel
        /// </summary>
        /// <param name="output">The targeted output of the request</param>
        /// <param name="itemOffset">The index of the item to read from on the targeted channel</param>
        /// <returns>The raw request data</returns>
        public byte[] CreateReadEmergencyTestResultRequest(byte output, byte itemOffset)
        {
            return new byte[]
                       {
                           0x07,
                           output,
                           224,
                           itemOffset
                       };
        }

        /// <summary>
        /// Configures the given channel to allow or not monitoring requests
        /// </summary>
        /// <param name="output">The targeted channel/output</param>
        /// <param name="monitoring">Whether to allow or not monitoring</param>
        /// <returns>The raw request data</returns>
        public byte[] CreateToggleMonitoringRequest(byte output, bool monitoring)
        {
            byte isEnabled = monitoring ? (byte)1 : (byte)0;
            return new byte[]
                       {
                           0x08,
                           0xDA,
                           output,
                           0x00,
                           isEnabled
                       };
        }


        /// <summary>
        /// Creates a request to switch on or off monitoring on a specific device.
        /// </summary>
        /// <param name="output">The output/channel to targeted</param>
        /// <param name="ballastId">The ballastId.</param>
        /// <param name="monitoring">Wheter to switch on or off the monitoring</param>
        /// <returns>The raw request data</returns>
        public byte[] CreateToggleMonitoringForSingleBallastRequest(byte output, byte ballastId, bool monitoring)
        {
            byte isEnabled = monitoring ? (byte)1 : (byte)0;
            byte monitoringFlagAndBallastId = (byte) (0x80 | ballastId);
            return new byte[]
                   {
                       0x08,
                       0xDA,
                       output,
                       monitoringFlagAndBallastId,
                       isEnabled
                   };
        }

        /// <summary>
        /// Resets the slave on the specified channel with the given index.
        /// </summary>
        /// <param name="output">The targeted output.</param>
        /// <param name="itemIndex">The item index of the slave to reset.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateResetBallastRequest(byte output, byte itemIndex)
        {
            return new byte[]
                       {
                           0x08,
                           0xF0,
                           output,
                           itemIndex,
                           0x01
                       };
        }
        
        /// <summary>
        /// Resets all slaves on the specified channel.
        /// </summary>
        /// <param name="output">The targeted output.</param>
        /// <returns>The raw request data.</returns>
        public byte[] CreateResetAllBallastsRequest(byte output)
        {
            return new byte[]
                       {
                           0x08,
                           0xF0,
                           output,
                           0xFF,
                           0x01
                       };
        }

        /// <summary>
        /// this method represents the DALI command "Set Ballast & Group Slection mode" 
        /// </summary>
        /// <param name="output">The output to be addressed</param>
        /// <param name="activated">Boolean indicating whether the ballast and group selection mode should be activated or not</param>
        /// <returns></returns>
        public byte[] CreateSetBallastSelectionMode(byte output, bool activated)
        {
            return new byte[]
                       {
                           0x08,
                           0xF4,
                           output,
                           0x00,
                           (byte)(activated ? 1 : 0)
                       };
        }

        /// <summary>
        /// this method creates the DALI command "Set Operating Hours" DALI Ballast function code 8EH corresponding to IEC 62386-208 control gear function code 155
        /// </summary>
        /// <param name="output">The output to be addressed</param>
        /// <param name="itemIndex">The index number of the device or group to be reset.</param>
        /// <param name="groupOrDevice">The type, group or device.</param>
        /// <param name="operatingHours">The wanted operating hours, up to 16 bits.</param>
        public byte[] CreateSetOperatingHoursRequest(byte output, byte itemIndex, GroupOrDevice groupOrDevice, ushort operatingHours)
        {
            if (groupOrDevice == GroupOrDevice.Group)
            {
                itemIndex = (byte)(itemIndex | 0x80);
            }
            byte operatingHoursHighByte = (byte)((operatingHours & 0xFF00) >> 8);
            byte operatingHoursLowByte = (byte)(operatingHours & 0x00FF);
            
            return new byte[]
                       {
                           //header
                           0x08,
                           0x9B,
                           //data
                           output,
                           itemIndex,
                           operatingHoursLowByte,
                           operatingHoursHighByte
                       };
        }

        /// <summary>
        /// method that creates the DALI2 command "Toggle Configuration Mode" function code F3H corresponding to IEC 62386-208 from AutomaticDeviceAddressing command 243 
        /// </summary>
        /// <param name="output">The output to be addressed</param>
        /// <param name="activate">Start or stop the configuration incident</param>
        /// <returns>Returns a <code>byte[5]</code> structure which represents the DALI Command</returns>
        public byte[] CreateToggleConfigurationModeRequest(byte output, bool activate)
        {
            return new byte[]
                       {
                           0x08,
                           0xF3,
                           output,
                           0x00,
                           activate == true ? (byte)0x01 : (byte)0x00                       
                       };
        }

        /// <summary>
        /// method that creates the DALI2 acknowledge fault command "Fault Acknowledge" function code F5H corresponding to IEC 62386-208 from AutomaticDeviceAddressing command 245 
        /// </summary>
        /// <param name="output">The output to be addressed</param>
        public byte[] CreateFaultAcknowledgeRequest(byte output)
        {
            return new byte[]
                {
                    0x08,
                    0xF5,
                    output,
                    0x00,
                    0x01
                };
        }

        /// <summary>
        /// Creates the read out of emergency capabilities request.
        /// </summary>
        /// <param name="output">The output.</param>
        /// <param name="offset">The offset.</param>
        /// <returns>The read request.</returns>
        public byte[] CreateReadEmergencyCapabilitiesRequest(byte output, byte offset)
        {
            return new byte[]
            {
                0x07,
                output,
                222,
                offset
            };
        }

        /// <summary>
        /// method that creates the DALI command "Broadcast Converter Identification" DALI Ballast function code F0H
        /// </summary>
        /// <param name="output">The targeted output</param>
        /// <param name="device">The targeted device</param>
        /// <param name="resetMode">The selected reset mode (address and type, address resetting, or type of values only)</param>
        /// <returns></returns>
        public byte[] CreateBroadcastConverterIdentification(byte output, byte device, ResetMode resetMode)
        {
            return new byte[]
                       {
                            0x08, 
                            0xF0,
                            output,
                            device,
                            (byte)resetMode
                       };
        }
    }
}
