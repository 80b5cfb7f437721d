/*
 * Converts bus data-point values between raw bytes, strings and objects by handing the work to
 * DataPoint subclasses found by reflection. One shared instance is built the first time Instance
 * is used. It maps each id that a subclass lists in Ids to an instance of that subclass, and maps
 * short connection codes to one of those ids. Every public method looks up the id and forwards to
 * the matching DataPoint. Both an unknown id and any exception give null, so callers cannot tell
 * the two apart.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.DPT {
    sealed class DataPointTranslator {
        public static readonly DataPointTranslator Instance = new DataPointTranslator();
        private readonly IDictionary<string, DataPoint> _dataPoints = new Dictionary<string, DataPoint>();
        /// <summary>
        /// Maps a connection code to a data-point id string. Each value must also be a key in
        /// _dataPoints, or fromConnectionCode returns null for that code.
        /// </summary>
        private readonly IDictionary<string, string> _omegaDataPoints = new Dictionary<string, string>();

        private DataPointTranslator()
        {
            _omegaDataPoints.Add("DC", "3.007");
            _omegaDataPoints.Add("TO", "9.001");
            _omegaDataPoints.Add("TR", "9.001");
            _omegaDataPoints.Add("TF", "9.001");
            _omegaDataPoints.Add("TRSETP", "9.001");
            _omegaDataPoints.Add("ITRSETP", "9.001");
            _omegaDataPoints.Add("DV", "5.010");
            _omegaDataPoints.Add("IDV", "5.010");
            _omegaDataPoints.Add("SHPOS", "5.010");
            _omegaDataPoints.Add("SLPOS", "5.010");
            _omegaDataPoints.Add("HV", "5.010");
            _omegaDataPoints.Add("IHV", "5.010");
            _omegaDataPoints.Add("ISHPOS", "5.010");
            _omegaDataPoints.Add("ISLPOS", "5.010");
            _omegaDataPoints.Add("HV-sec", "5.010");
            _omegaDataPoints.Add("TARIFF", "5.010");
            _omegaDataPoints.Add("SV", "5.001");
            _omegaDataPoints.Add("VENT", "5.001");
            _omegaDataPoints.Add("HUM", "5.001");

            var type = typeof(DataPoint);

            // Only assemblies already loaded when Instance is first touched are scanned, so a
            // subclass in an assembly loaded later is never registered. Each derived type needs a
            // parameterless constructor for Activator.CreateInstance.
            foreach (var dataPointType in AppDomain.CurrentDomain.GetAssemblies().SelectMany(s => s.GetTypes()).Where(p => type.IsAssignableFrom(p) && p != type))
            {
                var dataPoint = (DataPoint)Activator.CreateInstance(dataPointType);

                foreach (var id in dataPoint.Ids)
                {
                    // Add throws if two subclasses list the same id. Because this runs inside the
                    // static Instance initializer, the whole class would then fail with a
                    // TypeInitializationException.
                    _dataPoints.Add(id, dataPoint);
                }
            }
        }

        /// <summary>
        /// Example: code "TR" maps to "9.001", and the bytes go to the DataPoint registered under
        /// "9.001". An unmapped code, an unregistered id or an exception during conversion all give
        /// null.
        /// </summary>
        public object fromConnectionCode(string code, byte[] data)
        {
            try
            {
                if (_omegaDataPoints.TryGetValue(code, out string dataPoint))
                {
                    return FromDataPoint(dataPoint, data);

                }
            }
            catch
            {
                return null;
            }

            return null;
        }

        public object FromDataPoint(string type, string data)
        {
            try
            {
                if (_dataPoints.TryGetValue(type, out DataPoint dataPoint))
                {
                    return dataPoint.FromDataPoint(data);
                }
            }
            catch
            {
                return null;
            }

            return null;
        }

        public object FromDataPoint(string type, byte[] data)
        {
            try
            {
                if (_dataPoints.TryGetValue(type, out DataPoint dataPoint))
                {
                    return dataPoint.FromDataPoint(data);
                }
            }
            catch
            {
                return null;
            }

            return null;
        }

        public byte[] ToDataPoint(string type, string value)
        {
            try
            {
                if (_dataPoints.TryGetValue(type, out DataPoint dataPoint))
                {
                    return dataPoint.ToDataPoint(value);
                }
            }
            catch
            {
                return null;
            }

            return null;
        }

        public byte[] ToDataPoint(string type, object value)
        {
            try
            {
                if (_dataPoints.TryGetValue(type, out DataPoint dataPoint))
                {
                    return dataPoint.ToDataPoint(value);
                }
            }
            catch
            {
                return null;
            }

            return null;
        }
    }
}
