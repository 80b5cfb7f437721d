/*
 * Turns XML readers into model objects with XmlSerializer. The binary tags info is deserialized as
 * one object from the reader's current element. Every other info type is collected by scanning the
 * stream for elements with a fixed name and deserializing each into a list. All methods reject a
 * null reader first and let deserialization errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Pellabex.Binary.Layout.BinaryTags.Models;
using Pellabex.Models.Info;

namespace Pellabex.Utils
{
    public class ExternalDataSerializer : IExternalDataSerializer
    {
        /// <summary>
        /// Deserializes from wherever the reader is positioned, so the caller has to place it on
        /// the root element first, as ProvideXmlReader does with MoveToContent.
        /// </summary>
        public BinaryTagsInfo SerializeBinaryTagsInfo(XmlReader xmlReader)
        {
            CheckXmlReader(xmlReader, "Cannot serialize SerializeBinaryTagsInfo. XmlReader cannot be null");

            try
            {
                var formatter = new XmlSerializer(typeof(BinaryTagsInfo));

                return (BinaryTagsInfo)formatter.Deserialize(xmlReader);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IEnumerable<FunctionInfo> SerializeFunctionInfo(XmlReader xmlReader)
        {
            CheckXmlReader(xmlReader, "Cannot serialize SerializeFunctionInfo. XmlReader cannot be null");
            var retVal = new List<FunctionInfo>();
            // The name test comes first so that Read is skipped when Deserialize has already left
            // the reader on the next function element; reading again would step past it and drop
            // every second adjacent element. When Read returns false at the end of input the loop
            // stops, so a file with no function elements gives an empty list.
            while (xmlReader.Name == "function" || xmlReader.Read())
            {
                // A function element is taken wherever it appears. One nested inside another
                // matched element is consumed as part of its parent rather than read separately.
                if (xmlReader.Name == "function")
                {
                    try
                    {
                        // A serializer is built for each matched element and reads exactly that
                        // element, leaving the reader on the node after it.
                        var formatter = new XmlSerializer(typeof(FunctionInfo));
                        retVal.Add((FunctionInfo)formatter.Deserialize(xmlReader));
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return retVal;
        }

        public IEnumerable<ChannelInfo> SerializeChannelInfo(XmlReader xmlReader)
        {
            CheckXmlReader(xmlReader, "Cannot serialize SerializeChannelInfo. XmlReader cannot be null");
            var retVal = new List<ChannelInfo>();
            // Same scan as SerializeFunctionInfo, keyed on channel elements.
            while (xmlReader.Name == "channel" || xmlReader.Read())
            {
                if (xmlReader.Name == "channel")
                {
                    try
                    {
                        var formatter = new XmlSerializer(typeof(ChannelInfo));
                        retVal.Add((ChannelInfo)formatter.Deserialize(xmlReader));
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return retVal;
        }

        public IEnumerable<DatapointTypeInfo> SerializeDatapointTypeInfo(XmlReader xmlReader)
        {
            CheckXmlReader(xmlReader, "Cannot serialize SerializeDataPointTypeInfo. XmlReader cannot be null");
            var retVal = new List<DatapointTypeInfo>();
            // Same scan keyed on datapointType. The name comparison is case-sensitive, so the
            // element casing in the file must match exactly.
            while (xmlReader.Name == "datapointType" || xmlReader.Read())
            {
                if (xmlReader.Name == "datapointType")
                {
                    try
                    {
                        var formatter = new XmlSerializer(typeof(DatapointTypeInfo));
                        retVal.Add((DatapointTypeInfo)formatter.Deserialize(xmlReader));
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }

            return retVal;
        }

        public IEnumerable<DeviceInfo> SerializeDeviceInfo(XmlReader xmlReader)
        {
            CheckXmlReader(xmlReader, "Cannot serialize SerializeDeviceInfo. XmlReader cannot be null");
            var retVal = new List<DeviceInfo>();
            // Same scan keyed on device elements.
            while (xmlReader.Name == "device" || xmlReader.Read())
            {
                if (xmlReader.Name == "device")
                {
                    try
                    {
                        var formatter = new XmlSerializer(typeof(DeviceInfo));
                        retVal.Add((DeviceInfo)formatter.Deserialize(xmlReader));
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return retVal;
        }

        public IEnumerable<PairingInfo> SerializePairingInfo(XmlReader xmlReader)
        {
            CheckXmlReader(xmlReader, "Cannot serialize SerializePairingInfo. XmlReader cannot be null");
            var retVal = new List<PairingInfo>();
            // Same scan keyed on pairing elements.
            while (xmlReader.Name == "pairing" || xmlReader.Read())
            {
                if (xmlReader.Name == "pairing")
                {
                    try
                    {
                        var formatter = new XmlSerializer(typeof(PairingInfo));
                        retVal.Add((PairingInfo)formatter.Deserialize(xmlReader));
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return retVal;
        }

        public IEnumerable<ParameterInfo> SerializeParameterInfo(XmlReader xmlReader)
        {
            CheckXmlReader(xmlReader, "Cannot serialize SerializeParameterInfo. XmlReader cannot be null");
            var retVal = new List<ParameterInfo>();
            // Same scan keyed on parameter elements.
            while (xmlReader.Name == "parameter" || xmlReader.Read())
            {
                if (xmlReader.Name == "parameter")
                {
                    try
                    {
                        var formatter = new XmlSerializer(typeof(ParameterInfo));
                        retVal.Add((ParameterInfo)formatter.Deserialize(xmlReader));
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return retVal;
        }

        public IEnumerable<StateInfo> SerializeStateInfo(XmlReader xmlReader)
        {
            CheckXmlReader(xmlReader, "Cannot serialize SerializeStateInfo. XmlReader cannot be null");
            var retVal = new List<StateInfo>();
            // Same scan keyed on state elements.
            while (xmlReader.Name == "state" || xmlReader.Read())
            {
                if (xmlReader.Name == "state")
                {
                    try
                    {
                        var formatter = new XmlSerializer(typeof(StateInfo));
                        retVal.Add((StateInfo)formatter.Deserialize(xmlReader));
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Shared guard: a null reader raises ArgumentNullException naming the xmlReader parameter
        /// and carrying the caller's message.
        /// </summary>
        private void CheckXmlReader(XmlReader xmlReader, string errorMessage)
        {
            if (xmlReader == null)
                throw new ArgumentNullException(nameof(xmlReader), errorMessage);
        }

    }
}
