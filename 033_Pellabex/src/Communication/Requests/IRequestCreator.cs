/*
 * Reads one parameter of one channel and returns a typed response. The four methods differ only in
 * the value type: bool, byte, ushort or uint.
 */
using Pellabex.Communication.Responses;

namespace Pellabex.Communication.Requests
{
    public interface IRequestCreator
    {
		ReadBoolParameterResponse ReadBoolParameterOneChannel(ushort channel, byte parameterIndex);
		ReadByteParameterResponse ReadByteParameterOneChannel(ushort channel, byte parameterIndex);
		ReadUshortParameterResponse ReadUshortParameterOneChannel(ushort channel, byte parameterIndex);
		ReadUintParameterResponse ReadUintParameterOneChannel(ushort channel, byte parameterIndex);
	}
}
