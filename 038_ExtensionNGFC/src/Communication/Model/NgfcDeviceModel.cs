/*
 * Decodes a device-level parameter block from raw byte arrays and exposes one flag from it. The
 * channel index comes from bytes 2 and 3 of the first array. Each array's first four bytes are
 * dropped, and the rest are concatenated in list order. Every parameter definition, sorted by
 * Index, is then decoded from a running byte offset. No check is made against a list of read
 * indexes, so the payload must contain every defined parameter in that order.
 */
using System.Collections.Generic;
using System.Linq;
using Pellabex.Communication.Model;
using Pellabex.Communication.Model.Parameters;
using Pellabex.Models;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Model.Parameters;

namespace Extension.NGFC.Communication.Model
{
    public class NgfcDeviceModel : IParameterModelBase<NgfcDeviceParameter, NgfcDeviceParameterHandle>
    {
        #region Properties
        /// <summary>
        /// Filled by the constructor with one entry per definition of size 1, 2 or 4 bytes.
        /// </summary>
        private readonly List<NgfcDeviceParameter> _parameters;

        public ushort ChannelIndex { get; }

        public bool IsSectorControlEnabled => System.Convert.ToBoolean(GetParameter(NgfcDeviceParameterHandle.PID_JASDEVICE_OBJ_CND_SECTOR_CONTROL).Value);
        #endregion

        #region Constructor
        /// <summary>
        /// allData[0] throws ArgumentOutOfRangeException on an empty list. The arrays are joined in
        /// the order given, with no batch sorting.
        /// </summary>
        public NgfcDeviceModel(List<byte[]> allData, Function function)
        {
            _parameters = new List<NgfcDeviceParameter>();
            var firstData = allData[0];
            ChannelIndex = BigEndian.Create(firstData[2], firstData[3]);
            var data =
                allData
                    .Select(x => x.Skip(4))
                    .SelectMany(x => x)
                    .ToList();

            var parameters =
                function.Parameters.All()
                    .OrderBy(x => x.Index)
                    .ToList();
            // skipBytes is the running offset into the joined data. For example, lengths of 1, 2
            // and 1 bytes read from offsets 0, 1 and 3.
            int parameterLength;
            int skipBytes = 0;
            foreach (var parameter in parameters)
            {
                // parameter length
                parameterLength =
                    parameter.ParameterInfo.DatapointTypeInfo.Length / 8;

                var handle =
                    (NgfcDeviceParameterHandle)System.Enum.Parse(typeof(NgfcDeviceParameterHandle), parameter.ParameterInfo.Handle);

                if (parameterLength == 1)
                {
                    // First throws InvalidOperationException if the data runs out; the 2- and
                    // 4-byte branches throw when the list indexer finds too few bytes.
                    _parameters.Add(new NgfcDeviceParameter(handle, data.Skip(skipBytes).First(), parameter.Index));
                }

                if (parameterLength == 2)
                {
                    var twoBytes =
                        data.Skip(skipBytes).Take(parameterLength).ToList();
                    var value =
                        BigEndian.Create(twoBytes[0], twoBytes[1]);

                    _parameters.Add(new NgfcDeviceParameter(handle, value, parameter.Index));
                }

                if (parameterLength == 4)
                {
                    var fourBytes =
                        data.Skip(skipBytes).Take(parameterLength).ToList();
                    var value =
                        BigEndian.Create(fourBytes[0], fourBytes[1], fourBytes[2], fourBytes[3]);

                    _parameters.Add(new NgfcDeviceParameter(handle, value, parameter.Index));
                }

                // The offset advances even for lengths outside 1, 2 or 4, so later values stay
                // aligned.
                skipBytes += parameterLength;
                    
            }
            

        }
        #endregion

        #region Methods
        /// <summary>
        /// Throws InvalidOperationException when the handle was not decoded, which
        /// IsSectorControlEnabled relies on.
        /// </summary>
        public NgfcDeviceParameter GetParameter(NgfcDeviceParameterHandle handle)
        {
            return _parameters
                .First(x => x.Handle == handle);
        }

        public IEnumerable<Pellabex.Communication.Model.Parameters.IParameter> GetParameters()
        {
            return _parameters;
        }
        #endregion

    }
}
