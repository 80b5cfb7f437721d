/*
 * Decodes one channel's manual parameters from a set of frames, all at construction time. Each
 * frame drops its first four bytes. The remainder is concatenated and read value by value in the
 * order given by the function's definitions sorted by Index. Each value is stored under its handle
 * for lookup by GetParameter.
 */
using Pellabex.Communication.Model;
using Pellabex.Communication.Model.Parameters;
using Pellabex.Utils;
using Pellabex.Models;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Model.Parameters;
using System.Collections.Generic;
using System.Linq;

namespace Extension.NGFC.Communication.Model
{
    public class NgfcManual : IParameterModelBase<NgfcManualParameter, NgfcManualParameterHandle>
    {
        private List<NgfcManualParameter> _parameters { get; }

        public ushort ChannelIndex { get; }

        public NgfcManual(List<byte[]> allData, Function function)
        {
            _parameters = new List<NgfcManualParameter>();
            // The first frame carries the channel index, so an empty frame list or a frame shorter
            // than four bytes throws.
            byte[] firstFrame = allData[0];
            // Bytes 2 and 3 are read big-endian, e.g. 0x01, 0x00 gives 256.
            ChannelIndex = Pellabex.Utils.BigEndian.Create(firstFrame[2], firstFrame[3]);
            List<byte> parameterData = allData.Select(x => x.Skip(4)).SelectMany(x => x).ToList();
            // Sorting the Index text sets the read order; this stays numeric only for equal-width
            // hex indexes.
            List<Pellabex.Models.IParameter> functionParameters = function.Parameters.All().OrderBy(x => x.Index).ToList();
            int byteLength = 0;
            int offset = 0;
            foreach (Pellabex.Models.IParameter item in functionParameters)
            {
                // Width in bytes from the definition's bit length, e.g. 32 bits gives 4, read as a
                // big-endian uint below.
                byteLength = item.ParameterInfo.DatapointTypeInfo.Length / 8;
                // Enum.Parse throws if the definition's handle name is not a
                // NgfcManualParameterHandle member.
                NgfcManualParameterHandle handle = (NgfcManualParameterHandle)System.Enum.Parse(typeof(NgfcManualParameterHandle), item.ParameterInfo.Handle);
                if (byteLength == 1)
                {
                    _parameters.Add(new NgfcManualParameter(handle, parameterData.Skip(offset).First(), item.Index));
                }
                if (byteLength == 2)
                {
                    List<byte> ushortBytes = parameterData.Skip(offset).Take(byteLength).ToList();
                    ushort ushortValue = Pellabex.Utils.BigEndian.Create(ushortBytes[0], ushortBytes[1]);
                    _parameters.Add(new NgfcManualParameter(handle, ushortValue, item.Index));
                }
                if (byteLength == 4)
                {
                    List<byte> uintBytes = parameterData.Skip(offset).Take(byteLength).ToList();
                    uint uintValue = Pellabex.Utils.BigEndian.Create(uintBytes[0], uintBytes[1], uintBytes[2], uintBytes[3]);
                    _parameters.Add(new NgfcManualParameter(handle, uintValue, item.Index));
                }
                // Advanced by each definition's width even when nothing was stored, keeping later
                // values at their positions.
                offset += byteLength;
            }
        }

        public NgfcManualParameter GetParameter(NgfcManualParameterHandle handle)
        {
            // Throws InvalidOperationException when the handle is absent.
            return _parameters.First(x => x.Handle == handle);
        }

        public IEnumerable<Pellabex.Communication.Model.Parameters.IParameter> GetParameters()
        {
            return _parameters;
        }
    }
}
