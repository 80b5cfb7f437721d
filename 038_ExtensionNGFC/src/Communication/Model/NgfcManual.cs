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
            byte[] array = allData[0];
            ChannelIndex = Pellabex.Utils.BigEndian.Create(array[2], array[3]);
            List<byte> list = allData.Select((byte[] x) => x.Skip(4)).SelectMany((IEnumerable<byte> x) => x).ToList();
            List<Pellabex.Models.IParameter> list2 = function.Parameters.All().OrderBy((Pellabex.Models.IParameter x) => x.Index).ToList();
            int num = 0;
            int num2 = 0;
            foreach (Pellabex.Models.IParameter item in list2)
            {
                num = item.ParameterInfo.DatapointTypeInfo.Length / 8;
                NgfcManualParameterHandle handle = (NgfcManualParameterHandle)System.Enum.Parse(typeof(NgfcManualParameterHandle), item.ParameterInfo.Handle);
                if (num == 1)
                {
                    _parameters.Add(new NgfcManualParameter(handle, list.Skip(num2).First(), item.Index));
                }
                if (num == 2)
                {
                    List<byte> value = list.Skip(num2).Take(num).ToList();
                    ushort item2 = Pellabex.Utils.BigEndian.Create(value[0], value[1]);
                    _parameters.Add(new NgfcManualParameter(handle, item2, item.Index));
                }
                if (num == 4)
                {
                    List<byte> value2 = list.Skip(num2).Take(num).ToList();
                    uint item3 = Pellabex.Utils.BigEndian.Create(value2[0], value2[1], value2[2], value2[3]);
                    _parameters.Add(new NgfcManualParameter(handle, item3, item.Index));
                }
                num2 += num;
            }
        }

        public NgfcManualParameter GetParameter(NgfcManualParameterHandle handle)
        {
            return _parameters.First((NgfcManualParameter x) => x.Handle == handle);
        }

        public IEnumerable<Pellabex.Communication.Model.Parameters.IParameter> GetParameters()
        {
            return _parameters;
        }
    }
}
