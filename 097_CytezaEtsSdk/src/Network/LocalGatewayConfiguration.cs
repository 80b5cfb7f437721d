/*
 * Exposes the local gateway settings read from the Falcon driver as SDK values.
 */
using EIBA.Interop.Falcon;
using Cyteza.Ets.Sdk.MasterData;
namespace Cyteza.Ets.Sdk.Network
{
	public sealed class LocalGatewayConfiguration
	{
		private readonly LocalConfiguration _localConfig;
		private readonly Root _root;
		public int RepeaterFlag
		{
			get
			{
				return this._localConfig.nRepeaterFlag;
			}
		}
		public MaskVersion MaskVersion
		{
			get
			{
				// Looks the mask version up in master data by number on each read; MediumType
				// repeats that lookup.
				return this._root.CytezaMasterData.MaskVersions[(ushort)this._localConfig.nMaskVersion];
			}
		}
		public ushort IndividualAddress
		{
			get
			{
				// The cast keeps only the low 16 bits of the driver's value.
				return (ushort)this._localConfig.nIndividualAddress;
			}
		}
		public int DomainAddress
		{
			get
			{
				return this._localConfig.nDomainAddress;
			}
		}
		public int ApduLength
		{
			get
			{
				return this._localConfig.nAPDULen;
			}
		}
		public MediumType MediumType
		{
			get
			{
				return this.MaskVersion.MediumType;
			}
		}
		internal LocalGatewayConfiguration(LocalConfiguration localConfig, Root root)
		{
			this._localConfig = localConfig;
			this._root = root;
		}
	}
}
