/*
 * Translates interface object property identifiers between their byte values and symbolic names,
 * in both directions. A static constructor fills one list of common properties plus one list for
 * each supported object type (0, 1, 2, 6, 7, 8 and 10). Each entry pairs a byte ID, taken from the
 * public getters at the end of the class, with a name string. After that, lookups only read these
 * private lists. Byte-to-name conversion picks a list by ID range and object type, and falls back
 * to the number as decimal text. Name-to-byte conversion searches every list in a fixed order,
 * then falls back to parsing the string as a number. IDs above 50 repeat across object types, so a
 * name yields a number but not the object type it belongs to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Cyteza.Ets.Common.Types
{
    /// <summary>
    /// See Document 03_05_01 Resources v3.0 24 Mar 2014 chapter 2.2.1
    /// Interface objects have 
    /// * a type which is defined in 2.2.2 (e.g. 0 = device)
    /// * a property which is defined in 2.2.9.6 (e.g. 59 = PID_BIBAT_NEXTBLOCK)
    /// </summary>
    public static class InterfaceObjectPropertyIds
    {
        /// <summary>
        /// Names that Convert(byte, byte) uses for every object type; it is the only list consulted
        /// for IDs up to 50. Its keys are 1–22 plus 25, 27 and 29. No entry has key 0, and both
        /// lookup helpers rely on that to tell a miss from a match.
        /// </summary>
        private static readonly List<KeyValuePair<byte, string>> s_globalPropertyNames = new List<KeyValuePair<byte, string>>();
        /// <summary>
        /// Device object (type 0) names, used for IDs above 50 when objectType is 0. Holds 51–61, a
        /// scattered set from 67 to 83, and the channel parameters 101–132.
        /// </summary>
        private static readonly List<KeyValuePair<byte, string>> s_object0PropertyNames = new List<KeyValuePair<byte, string>>();
        /// <summary>
        /// Type 1 list with a single entry, ID 53. Any other ID above 50 for type 1 comes back as
        /// its digits.
        /// </summary>
        private static readonly List<KeyValuePair<byte, string>> s_object1PropertyNames = new List<KeyValuePair<byte, string>>();
        /// <summary>
        /// Type 2 list with a single entry, ID 52.
        /// </summary>
        private static readonly List<KeyValuePair<byte, string>> s_object2PropertyNames = new List<KeyValuePair<byte, string>>();
        /// <summary>
        /// Type 6 list, IDs 51–59. These are the same numbers the device list uses, under different
        /// names, so only the object type passed in decides which name is returned.
        /// </summary>
        private static readonly List<KeyValuePair<byte, string>> s_object6PropertyNames = new List<KeyValuePair<byte, string>>();
        /// <summary>
        /// Type 7 list, IDs 51, 52 and 59–63. The numbers 53–58 are left out, so Convert(7, 55)
        /// returns "55".
        /// </summary>
        private static readonly List<KeyValuePair<byte, string>> s_object7PropertyNames = new List<KeyValuePair<byte, string>>();
        /// <summary>
        /// Type 8 list, IDs 51–54 and 56. There is no entry for 55.
        /// </summary>
        private static readonly List<KeyValuePair<byte, string>> s_object8PropertyNames = new List<KeyValuePair<byte, string>>();
        /// <summary>
        /// Type 10 list, IDs 51–53.
        /// </summary>
        private static readonly List<KeyValuePair<byte, string>> s_object10PropertyNames = new List<KeyValuePair<byte, string>>();

        /// <summary>
        /// Runs once, before the first use of any member, so both Convert overloads always see
        /// filled lists. Keys are read from the getters below, so changing a getter's number also
        /// changes the key. The name strings are typed separately, though, and must be kept in step
        /// by hand. Within each list all keys and all names are unique, so the order of the Add
        /// calls has no effect on any result.
        /// </summary>
        static InterfaceObjectPropertyIds()
        {
            //Global
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_OBJECT_TYPE, "PID_OBJECT_TYPE"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_OBJECT_NAME, "PID_OBJECT_NAME"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_SEMAPHOR, "PID_SEMAPHOR"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_GROUP_OBJECT_REFERENCE, "PID_GROUP_OBJECT_REFERENCE"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_LOAD_STATE_CONTROL, "PID_LOAD_STATE_CONTROL"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_RUN_STATE_CONTROL, "PID_RUN_STATE_CONTROL"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_TABLE_REFERENCE, "PID_TABLE_REFERENCE"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_SERVICE_CONTROL, "PID_SERVICE_CONTROL"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_FIRMWARE_REVISION, "PID_FIRMWARE_REVISION"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_SERVICES_SUPPORTED, "PID_SERVICES_SUPPORTED"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_SERIAL_NUMBER, "PID_SERIAL_NUMBER"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_MANUFACTURER_ID, "PID_MANUFACTURER_ID"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_PROGRAM_VERSION, "PID_PROGRAM_VERSION"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_DEVICE_CONTROL, "PID_DEVICE_CONTROL"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_ORDER_INFO, "PID_ORDER_INFO"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_PEI_TYPE, "PID_PEI_TYPE"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_PORT_CONFIGURATION, "PID_PORT_CONFIGURATION"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_POLL_GROUP_SETTINGS, "PID_POLL_GROUP_SETTINGS"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_MANUFACTURER_DATA, "PID_MANUFACTURER_DATA"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_ENABLE, "PID_ENABLE"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_DESCRIPTION, "PID_DESCRIPTION"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_FILE, "PID_FILE"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_VERSION, "PID_VERSION"));
            // The literal 27 is the value PID_MCB_TABLE returns, so this entry resolves like the
            // others. It will not follow that getter if its number is changed.
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(27, "PID_MCB_TABLE"));
            s_globalPropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_OBJECT_INDEX, "PID_OBJECT_INDEX"));

            //Device
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_ROUTING_COUNT, "PID_ROUTING_COUNT"));
            // Device IDs start at 51, which is above the cutoff in Convert(byte, byte), so they
            // are reached only through the objectType 0 branch.
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_MAX_RETRY_COUNT, "PID_MAX_RETRY_COUNT"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_ERROR_FLAGS, "PID_ERROR_FLAGS"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_PROGMODE, "PID_PROGMODE"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_PRODUCT_ID, "PID_PRODUCT_ID"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_MAX_APDULENGTH, "PID_MAX_APDULENGTH"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_SUBNET_ADDR, "PID_SUBNET_ADDR"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_DEVICE_ADDR, "PID_DEVICE_ADDR"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_PB_CONFIG, "PID_PB_CONFIG"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_ADDR_REPORT, "PID_ADDR_REPORT"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_ADDR_CHECK, "PID_ADDR_CHECK"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_PSU_TYPE, "PID_PSU_TYPE"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_PSU_STATUS, "PID_PSU_STATUS"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_DOMAIN_ADDRESS, "PID_DOMAIN_ADDRESS"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_MGT_DESCRIPTOR_01, "PID_MGT_DESCRIPTOR_01"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_PL110_PARAM, "PID_PL110_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_RANDOM_PAUSE_TABLE, "PID_RANDOM_PAUSE_TABLE"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_RECEIVE_BLOCK_NR, "PID_RECEIVE_BLOCK_NR"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_HARDWARE_TYPE, "PID_HARDWARE_TYPE"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_RF_DOMAIN_ADDRESS, "PID_RF_DOMAIN_ADDRESS"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_DEVICE_DESCRIPTOR, "PID_DEVICE_DESCRIPTOR"));

            // The channel parameters live in the device list, so they resolve only when objectType
            // is 0. For any other object type the ID comes back as plain digits; for example,
            // Convert(6, 105) gives "105".
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_01_PARAM, "PID_CHANNEL_01_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_02_PARAM, "PID_CHANNEL_02_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_03_PARAM, "PID_CHANNEL_03_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_04_PARAM, "PID_CHANNEL_04_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_05_PARAM, "PID_CHANNEL_05_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_06_PARAM, "PID_CHANNEL_06_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_07_PARAM, "PID_CHANNEL_07_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_08_PARAM, "PID_CHANNEL_08_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_09_PARAM, "PID_CHANNEL_09_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_10_PARAM, "PID_CHANNEL_10_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_11_PARAM, "PID_CHANNEL_11_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_12_PARAM, "PID_CHANNEL_12_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_13_PARAM, "PID_CHANNEL_13_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_14_PARAM, "PID_CHANNEL_14_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_15_PARAM, "PID_CHANNEL_15_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_16_PARAM, "PID_CHANNEL_16_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_17_PARAM, "PID_CHANNEL_17_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_18_PARAM, "PID_CHANNEL_18_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_19_PARAM, "PID_CHANNEL_19_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_20_PARAM, "PID_CHANNEL_20_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_21_PARAM, "PID_CHANNEL_21_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_22_PARAM, "PID_CHANNEL_22_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_23_PARAM, "PID_CHANNEL_23_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_24_PARAM, "PID_CHANNEL_24_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_25_PARAM, "PID_CHANNEL_25_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_26_PARAM, "PID_CHANNEL_26_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_27_PARAM, "PID_CHANNEL_27_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_28_PARAM, "PID_CHANNEL_28_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_29_PARAM, "PID_CHANNEL_29_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_30_PARAM, "PID_CHANNEL_30_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_31_PARAM, "PID_CHANNEL_31_PARAM"));
            s_object0PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_CHANNEL_32_PARAM, "PID_CHANNEL_32_PARAM"));

            //Addr. Table
            s_object1PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_GROUP_RESPONSER_TABLE, "PID_GROUP_RESPONSER_TABLE"));

            //Assoc. Table
            s_object2PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_TABLE, "PID_TABLE"));

            //Router
            s_object6PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_LINE_STATUS, "PID_LINE_STATUS"));
            // Router names reuse the device numbers. For example, 56 is PID_ROUTETABLE_CONTROL
            // here but PID_MAX_APDULENGTH in the device list and PID_TRANSP_ENABLE in the type 8
            // list.
            s_object6PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_MAIN_LCCONFIG, "PID_MAIN_LCCONFIG"));
            s_object6PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_SUB_LCCONFIG, "PID_SUB_LCCONFIG"));
            s_object6PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_MAIN_LCGRPCONFIG, "PID_MAIN_LCGRPCONFIG"));
            s_object6PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_SUB_LCGRPCONFIG, "PID_SUB_LCGRPCONFIG"));
            s_object6PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_ROUTETABLE_CONTROL, "PID_ROUTETABLE_CONTROL"));
            s_object6PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_COUPL_SERV_CONTROL, "PID_COUPL_SERV_CONTROL"));
            s_object6PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_MAX_APDU_LENGTH, "PID_MAX_APDU_LENGTH"));
            s_object6PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_L2_COUPLER_TYPE, "PID_L2_COUPLER_TYPE"));

            //Route Table
            s_object7PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_LTE_ROUTESELECT, "PID_LTE_ROUTESELECT"));
            s_object7PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_LTE_ROUTETABLE, "PID_LTE_ROUTETABLE"));
            // 59 also appears as PID_PB_CONFIG in the device list and PID_L2_COUPLER_TYPE in the
            // router list. Only the objectType argument selects which of these names is returned.
            s_object7PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_BIBAT_NEXTBLOCK, "PID_BIBAT_NEXTBLOCK"));
            s_object7PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_RF_MODE_SELECT, "PID_RF_MODE_SELECT"));
            s_object7PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_RF_MODE_SUPPORT, "PID_RF_MODE_SUPPORT"));
            s_object7PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_RF_FILTERING_MODE_SELECT, "PID_RF_FILTERING_MODE_SELECT"));
            s_object7PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_RF_FILTERING_MODE_SUPPORT, "PID_RF_FILTERING_MODE_SUPPORT"));

            //Medium Coupler
            s_object8PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_MEDIUM_TYPE, "PID_MEDIUM_TYPE"));
            // Medium coupler entries 51–54 and 56 sit in their own list, so Convert(8, 55) falls
            // through to "55".
            s_object8PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_COMM_MODE, "PID_COMM_MODE"));
            s_object8PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_MEDIUM_AVAILABILITY, "PID_MEDIUM_AVAILABILITY"));
            s_object8PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_ADD_INFO_TYPES, "PID_ADD_INFO_TYPES"));
            s_object8PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_TRANSP_ENABLE, "PID_TRANSP_ENABLE"));

            //MasterPollGroups
            s_object10PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_POLLING_STATE, "PID_POLLING_STATE"));
            s_object10PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_POLLING_SLAVE_ADDR, "PID_POLLING_SLAVE_ADDR"));
            s_object10PropertyNames.Add(new KeyValuePair<byte, string>(InterfaceObjectPropertyIds.PID_POLL_CYCLE, "PID_POLL_CYCLE"));
        }

        /// <summary>
        /// Returns the name of propertyId as read in the context of objectType, or the ID as
        /// decimal text when no name is known. Every path returns either a stored name or
        /// propertyId.ToString(), so the result is never null or empty.
        /// </summary>
        public static string Convert(byte objectType, byte propertyId)
        {
            // IDs up to 50 are looked up only in the global list, whatever objectType is. For
            // example, Convert(6, 2) gives "PID_OBJECT_NAME", and Convert(0, 23) gives "23"
            // because 23 has no entry. A type-specific entry numbered 50 or below would never be
            // found by this method.
            if (propertyId <= 50)
            {
                return ConvertFromList(s_globalPropertyNames, propertyId);
            }

            // Above 50 the name depends on the object type. Traced: Convert(0, 56) returns
            // "PID_MAX_APDULENGTH", Convert(6, 56) returns "PID_ROUTETABLE_CONTROL", and
            // Convert(8, 56) returns "PID_TRANSP_ENABLE".
            switch (objectType)
            {
                case 0:
                    return ConvertFromList(s_object0PropertyNames, propertyId);
                case 1:
                    return ConvertFromList(s_object1PropertyNames, propertyId);
                case 2:
                    return ConvertFromList(s_object2PropertyNames, propertyId);
                case 6:
                    return ConvertFromList(s_object6PropertyNames, propertyId);
                case 7:
                    return ConvertFromList(s_object7PropertyNames, propertyId);
                case 8:
                    return ConvertFromList(s_object8PropertyNames, propertyId);
                case 10:
                    return ConvertFromList(s_object10PropertyNames, propertyId);
            }

            // Reached for object types that have no list, such as 3, 4, 5, 9 or anything above 10.
            // For example, Convert(3, 60) returns "60" even though 60 has names in other lists.
            return propertyId.ToString();
        }

        /// <summary>
        /// Searches one list for an entry whose key equals propertyId, scanning it through a
        /// parallel query. Each list has unique keys, so at most one entry can match, and it does
        /// not matter which match the parallel query would yield first.
        /// </summary>
        private static string ConvertFromList(IEnumerable<KeyValuePair<byte, string>> sourceList, byte propertyId)
        {
            // FirstOrDefault yields the default pair, key 0 and value null, when nothing matches.
            // It does not throw.
            KeyValuePair<byte, string> kvp = sourceList.AsParallel().Where(keyValuePair => keyValuePair.Key == propertyId).FirstOrDefault();
            // No list holds key 0, so a real match can never equal the default pair; this
            // comparison is true only on a miss. An entry added with key 0 and a null name would
            // look exactly like a miss.
            if (kvp.Equals(default(KeyValuePair<byte, string>)))
            {
                // An ID that is in the chosen range but has no entry in the chosen list falls back
                // to its number. For example, Convert(6, 77) gives "77".
                return propertyId.ToString();
            }

            return kvp.Value;
        }

        /// <summary>
        /// Maps a name back to its byte, or parses the text as a number when no name matches. No
        /// object type is taken or returned, so names from different lists can give the same byte:
        /// "PID_LINE_STATUS" and "PID_ROUTING_COUNT" both give 51. A round trip through
        /// Convert(byte, byte) therefore restores the name only when the caller supplies the
        /// matching object type.
        /// </summary>
        public static byte Convert(string propertyIdAsString)
        {
            // A return of 0 from ConvertFromList means "not found". That works because no list
            // contains ID 0, and each following step runs only while the value is still 0.
            byte propertyId = InterfaceObjectPropertyIds.ConvertFromList(s_globalPropertyNames, propertyIdAsString);
            // Lists are tried in a fixed order: global, then types 0, 1, 2, 6, 7, 8 and 10. The
            // first hit wins. Each name currently appears in only one list, so the order affects
            // only how many lists are scanned. A name added to two lists would resolve to the ID
            // in the earlier list.
            if (propertyId == 0)
            {
                propertyId = InterfaceObjectPropertyIds.ConvertFromList(s_object0PropertyNames, propertyIdAsString);
            }
            if (propertyId == 0)
            {
                propertyId = InterfaceObjectPropertyIds.ConvertFromList(s_object1PropertyNames, propertyIdAsString);
            }
            if (propertyId == 0)
            {
                propertyId = InterfaceObjectPropertyIds.ConvertFromList(s_object2PropertyNames, propertyIdAsString);
            }
            if (propertyId == 0)
            {
                propertyId = InterfaceObjectPropertyIds.ConvertFromList(s_object6PropertyNames, propertyIdAsString);
            }
            if (propertyId == 0)
            {
                propertyId = InterfaceObjectPropertyIds.ConvertFromList(s_object7PropertyNames, propertyIdAsString);
            }
            if (propertyId == 0)
            {
                propertyId = InterfaceObjectPropertyIds.ConvertFromList(s_object8PropertyNames, propertyIdAsString);
            }
            if (propertyId == 0)
            {
                propertyId = InterfaceObjectPropertyIds.ConvertFromList(s_object10PropertyNames, propertyIdAsString);
            }
            // Reached only when the string matches no name. Numeric text such as "23" or "105" is
            // parsed, so the decimal fallback output of Convert(byte, byte) converts back to the
            // same byte. System.Convert.ToByte throws FormatException for non-numeric text and
            // OverflowException for values above 255, and it returns 0 for null.
            if (propertyId == 0)
            {
                propertyId = System.Convert.ToByte(propertyIdAsString);
            }

            // A 0 here can only come from the numeric fallback, for input such as "0" or null,
            // since every listed name maps to a non-zero ID.
            return propertyId;
        }

        /// <summary>
        /// Reverse search keyed on the name string. It uses == string equality, which is ordinal
        /// and case-sensitive, so "pid_table" matches nothing. Returns 0 when no entry matches, and
        /// the caller treats 0 as the signal to try the next list.
        /// </summary>
        private static byte ConvertFromList(IEnumerable<KeyValuePair<byte, string>> sourceList, string propertyId)
        {
            KeyValuePair<byte, string> kvp = sourceList.AsParallel().Where(keyValuePair => keyValuePair.Value == propertyId).FirstOrDefault();
            // The default pair has a null name, and every stored name is non-null, so only a miss
            // compares equal here.
            if (kvp.Equals(default(KeyValuePair<byte, string>)))
            {
                return 0;
            }

            return kvp.Key;
        }

        //Global
        public static byte PID_OBJECT_TYPE { get { return 1; } }
        /// <summary>
        /// Getters return fixed numbers. Because they are properties rather than constants, they
        /// cannot be used as switch case labels, which is why Convert(byte, byte) switches on plain
        /// literals. Every global ID lies between 1 and 29, inside the range of 50 and below that
        /// Convert(byte, byte) sends to the global list.
        /// </summary>
        public static byte PID_OBJECT_NAME { get { return 2; } }
        public static byte PID_SEMAPHOR { get { return 3; } }
        public static byte PID_GROUP_OBJECT_REFERENCE { get { return 4; } }
        public static byte PID_LOAD_STATE_CONTROL { get { return 5; } }
        public static byte PID_RUN_STATE_CONTROL { get { return 6; } }
        public static byte PID_TABLE_REFERENCE { get { return 7; } }
        public static byte PID_SERVICE_CONTROL { get { return 8; } }
        public static byte PID_FIRMWARE_REVISION { get { return 9; } }
        public static byte PID_SERVICES_SUPPORTED { get { return 10; } }
        public static byte PID_SERIAL_NUMBER { get { return 11; } }
        public static byte PID_MANUFACTURER_ID { get { return 12; } }
        public static byte PID_PROGRAM_VERSION { get { return 13; } }
        public static byte PID_DEVICE_CONTROL { get { return 14; } }
        public static byte PID_ORDER_INFO { get { return 15; } }
        public static byte PID_PEI_TYPE { get { return 16; } }
        public static byte PID_PORT_CONFIGURATION { get { return 17; } }
        public static byte PID_POLL_GROUP_SETTINGS { get { return 18; } }
        public static byte PID_MANUFACTURER_DATA { get { return 19; } }
        public static byte PID_ENABLE { get { return 20; } }
        public static byte PID_DESCRIPTION { get { return 21; } }
        public static byte PID_FILE { get { return 22; } }
        /// <summary>
        /// The numbers 23, 24, 26 and 28 are skipped, so for any object type they convert to their
        /// digits rather than to a name.
        /// </summary>
        public static byte PID_VERSION { get { return 25; } }
        public static byte PID_MCB_TABLE { get { return 27; } }
        public static byte PID_OBJECT_INDEX { get { return 29; } }

        //Device
        public static byte PID_ROUTING_COUNT { get { return 51; } }
        /// <summary>
        /// Device IDs from 51 upward share their numbers with the router, route table, medium
        /// coupler and poll group getters. For example, 52 is also PID_TABLE, PID_MAIN_LCCONFIG,
        /// PID_LTE_ROUTETABLE, PID_COMM_MODE and PID_POLLING_SLAVE_ADDR.
        /// </summary>
        public static byte PID_MAX_RETRY_COUNT { get { return 52; } }
        public static byte PID_ERROR_FLAGS { get { return 53; } }
        public static byte PID_PROGMODE { get { return 54; } }
        public static byte PID_PRODUCT_ID { get { return 55; } }
        public static byte PID_MAX_APDULENGTH { get { return 56; } }
        public static byte PID_SUBNET_ADDR { get { return 57; } }
        public static byte PID_DEVICE_ADDR { get { return 58; } }
        public static byte PID_PB_CONFIG { get { return 59; } }
        public static byte PID_ADDR_REPORT { get { return 60; } }
        public static byte PID_ADDR_CHECK { get { return 61; } }
        public static byte PID_PSU_TYPE { get { return 67; } }
        public static byte PID_PSU_STATUS { get { return 68; } }
        public static byte PID_DOMAIN_ADDRESS { get { return 70; } }
        public static byte PID_MGT_DESCRIPTOR_01 { get { return 72; } }
        public static byte PID_PL110_PARAM { get { return 73; } }
        public static byte PID_RANDOM_PAUSE_TABLE { get { return 76; } }
        public static byte PID_RECEIVE_BLOCK_NR { get { return 77; } }
        public static byte PID_HARDWARE_TYPE { get { return 78; } }
        public static byte PID_RF_DOMAIN_ADDRESS { get { return 82; } }
        public static byte PID_DEVICE_DESCRIPTOR { get { return 83; } }

        //Device with Channels
        public static byte PID_CHANNEL_01_PARAM { get { return 101; } }
        /// <summary>
        /// Channel parameter IDs are consecutive, so channel n has ID 100 + n; for example, channel
        /// 17 is 117 and channel 32 is 132. They appear only in the device list.
        /// </summary>
        public static byte PID_CHANNEL_02_PARAM { get { return 102; } }
        public static byte PID_CHANNEL_03_PARAM { get { return 103; } }
        public static byte PID_CHANNEL_04_PARAM { get { return 104; } }
        public static byte PID_CHANNEL_05_PARAM { get { return 105; } }
        public static byte PID_CHANNEL_06_PARAM { get { return 106; } }
        public static byte PID_CHANNEL_07_PARAM { get { return 107; } }
        public static byte PID_CHANNEL_08_PARAM { get { return 108; } }
        public static byte PID_CHANNEL_09_PARAM { get { return 109; } }
        public static byte PID_CHANNEL_10_PARAM { get { return 110; } }
        public static byte PID_CHANNEL_11_PARAM { get { return 111; } }
        public static byte PID_CHANNEL_12_PARAM { get { return 112; } }
        public static byte PID_CHANNEL_13_PARAM { get { return 113; } }
        public static byte PID_CHANNEL_14_PARAM { get { return 114; } }
        public static byte PID_CHANNEL_15_PARAM { get { return 115; } }
        public static byte PID_CHANNEL_16_PARAM { get { return 116; } }
        public static byte PID_CHANNEL_17_PARAM { get { return 117; } }
        public static byte PID_CHANNEL_18_PARAM { get { return 118; } }
        public static byte PID_CHANNEL_19_PARAM { get { return 119; } }
        public static byte PID_CHANNEL_20_PARAM { get { return 120; } }
        public static byte PID_CHANNEL_21_PARAM { get { return 121; } }
        public static byte PID_CHANNEL_22_PARAM { get { return 122; } }
        public static byte PID_CHANNEL_23_PARAM { get { return 123; } }
        public static byte PID_CHANNEL_24_PARAM { get { return 124; } }
        public static byte PID_CHANNEL_25_PARAM { get { return 125; } }
        public static byte PID_CHANNEL_26_PARAM { get { return 126; } }
        public static byte PID_CHANNEL_27_PARAM { get { return 127; } }
        public static byte PID_CHANNEL_28_PARAM { get { return 128; } }
        public static byte PID_CHANNEL_29_PARAM { get { return 129; } }
        public static byte PID_CHANNEL_30_PARAM { get { return 130; } }
        public static byte PID_CHANNEL_31_PARAM { get { return 131; } }
        public static byte PID_CHANNEL_32_PARAM { get { return 132; } }

        //Address Table
        public static byte PID_GROUP_RESPONSER_TABLE { get { return 53; } }

        //Assoc. Table
        public static byte PID_TABLE { get { return 52; } }

        //Router
        public static byte PID_LINE_STATUS { get { return 51; } }
        /// <summary>
        /// Router IDs 51–59 have no gaps, so every router number in that span converts to a name
        /// when objectType is 6.
        /// </summary>
        public static byte PID_MAIN_LCCONFIG { get { return 52; } }
        public static byte PID_SUB_LCCONFIG { get { return 53; } }
        public static byte PID_MAIN_LCGRPCONFIG { get { return 54; } }
        public static byte PID_SUB_LCGRPCONFIG { get { return 55; } }
        public static byte PID_ROUTETABLE_CONTROL { get { return 56; } }
        public static byte PID_COUPL_SERV_CONTROL { get { return 57; } }
        public static byte PID_MAX_APDU_LENGTH { get { return 58; } }
        public static byte PID_L2_COUPLER_TYPE { get { return 59; } }

        //Route Table
        public static byte PID_LTE_ROUTESELECT { get { return 51; } }
        /// <summary>
        /// The route table skips 53–58, so these getters and the type 7 list agree on exactly seven
        /// IDs.
        /// </summary>
        public static byte PID_LTE_ROUTETABLE { get { return 52; } }
        public static byte PID_BIBAT_NEXTBLOCK { get { return 59; } }
        public static byte PID_RF_MODE_SELECT { get { return 60; } }
        public static byte PID_RF_MODE_SUPPORT { get { return 61; } }
        public static byte PID_RF_FILTERING_MODE_SELECT { get { return 62; } }
        public static byte PID_RF_FILTERING_MODE_SUPPORT { get { return 63; } }

        //Medium Coupler
        public static byte PID_MEDIUM_TYPE { get { return 51; } }
        /// <summary>
        /// PID_TRANSP_ENABLE is 56, while 55 has no medium coupler name and comes back as "55" for
        /// object type 8.
        /// </summary>
        public static byte PID_COMM_MODE { get { return 52; } }
        public static byte PID_MEDIUM_AVAILABILITY { get { return 53; } }
        public static byte PID_ADD_INFO_TYPES { get { return 54; } }
        public static byte PID_TRANSP_ENABLE { get { return 56; } }

        //MasterPollGroups
        public static byte PID_POLLING_STATE { get { return 51; } }
        /// <summary>
        /// The poll group numbers 51–53 match numbers used by other types. For example,
        /// PID_POLL_CYCLE and PID_GROUP_RESPONSER_TABLE are both 53, so the name-to-byte overload
        /// cannot tell which object type a 53 came from.
        /// </summary>
        public static byte PID_POLLING_SLAVE_ADDR { get { return 52; } }
        public static byte PID_POLL_CYCLE { get { return 53; } }
    }
}
