/*
 * Describes a device for the SDK by pairing a mask version from the project's master data with a
 * flag for the association table entry format. Either constructor resolves the mask version by
 * comparing each master data entry's id, as a string, with the given id. The obsolete property and
 * BigAssociationTableFormat share one field, so setting the latter changes what both report.
 */
using System;
using System.Linq;
using Cyteza.Ets.Hawk.TypeDefinitions;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.Sdk.Reconstruction;
namespace Cyteza.Ets.Sdk.Network
{
	public class DeviceDescriptor : IAdditionalDeviceProperties
	{
		private readonly Sdk.MasterData.MaskVersion _maskVersion;
		private bool _has4ByteAssociationTableEntries;
		private readonly IDeviceDescriptor _deviceDescriptor;
		public MasterData.MaskVersion MaskVersion
		{
			get
			{
				return this._maskVersion;
			}
		}
		public string MaskVersionId
		{
			get
			{
				return this._maskVersion.Id;
			}
		}
	    [Obsolete("Please use BigAssociationTableFormat instead")]
		public bool Has4ByteAssociationTableEntries
		{
			get
			{
				return this._has4ByteAssociationTableEntries;
			}
		}
		internal IDeviceDescriptor InternalDeviceDescriptor
		{
			get
			{
				return this._deviceDescriptor;
			}
		}
		internal DeviceDescriptor(Root root, IDeviceDescriptor deviceDescriptor)
		{
			this._deviceDescriptor = deviceDescriptor;
			Cyteza.Ets.Sdk.MasterData.MaskVersionCollection maskVersions = root.CytezaMasterData.MaskVersions;
			// First throws if no master data mask version has a matching id, so the descriptor's
			// id must exist in the master data.
			this._maskVersion = (from maskVersion in maskVersions
			where maskVersion.DeagleObject.Id.ToString() == deviceDescriptor.MaskVersionId
			select maskVersion).First<Cyteza.Ets.Sdk.MasterData.MaskVersion>();
			this._has4ByteAssociationTableEntries = this._deviceDescriptor.Has4ByteAssociationTableEntries;
		}
		internal DeviceDescriptor(Root root, string maskVersionId, bool has4ByteAssociationTableEntries)
		{
			Cyteza.Ets.Sdk.MasterData.MaskVersionCollection maskVersions = root.CytezaMasterData.MaskVersions;
			this._maskVersion = (from maskVersion in maskVersions
			where maskVersion.DeagleObject.Id.ToString() == maskVersionId
			select maskVersion).First<Cyteza.Ets.Sdk.MasterData.MaskVersion>();
			// The inner descriptor is built from the id alone; the association table flag is kept
			// only in this object.
			this._deviceDescriptor = new Cyteza.Ets.Hawk.DeviceDescriptor(maskVersionId);
			this._has4ByteAssociationTableEntries = has4ByteAssociationTableEntries;
		}
	    public bool BigAssociationTableFormat
	    {
	        get { return _has4ByteAssociationTableEntries; }
	        set { _has4ByteAssociationTableEntries = value; }
	    }
	}
}
