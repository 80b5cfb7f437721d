/*
 * Wraps an object-model mask version as an SDK object. Plain values such as Name, Version and
 * ManagementModel are read from the wrapped object on every call. Related objects are built on
 * first access and then cached in fields. Referenced masks and medium types are resolved through
 * the owning CytezaMasterData, so the wrapper returned comes from the master data's own
 * collections instead of being a new one.
 */
namespace Cyteza.Ets.Sdk.MasterData
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;

  using Cyteza.Ets.Common.Types.Enumerations;
  using Cyteza.Ets.ObjectModel.MasterData;

  public sealed class MaskVersion : DomObject
  {
    private RefMaskVersionCollection _downwardCompatibleMasks;

    private ReadOnlyCollection<HawkConfigurationData> _hawkconfigurationData;
    
    private MaskEntryCollection _maskEntries;
    
    private MediumType _mediumType;
    
    private MediumType _otherMediumtype;

    #region Constructors and Destructors

    /// <summary>
    /// The parent object is taken from the collection's owner, so a mask version and its collection
    /// share the same master-data parent, which the Parent cast below relies on.
    /// </summary>
    internal MaskVersion(Cyteza.Ets.ObjectModel.MasterData.MaskVersion deagleObject, MaskVersionCollection parentCollection)
      : base(deagleObject, parentCollection.ParentInternal, parentCollection)
    {
    }

    #endregion

    #region Public Properties

    public RefMaskVersionCollection DownwardCompatibleMasks
    {
      get
      {
        // The collection is built once, on first read, and the same instance is returned after
        // that.
        if (_downwardCompatibleMasks == null)
        {
          // Parent.MaskVersions is passed as the root collection, so downward-compatible masks
          // resolve to the mask version wrappers already held by the master data.
          _downwardCompatibleMasks = new RefMaskVersionCollection(this.TypedDeagleObject.DownwardCompabilityMasks, this, this.Parent.MaskVersions);
        }

        return _downwardCompatibleMasks;
      }
    }

    public ReadOnlyCollection<HawkConfigurationData> HawkConfigurationData
    {
      get
      {
        if (_hawkconfigurationData == null)
        {
          var internalList = new List<HawkConfigurationData>();
          // The list is a snapshot taken on first access, and this getter never rebuilds it.
          foreach (Cyteza.Ets.ObjectModel.MasterData.HawkConfigurationData hwData in TypedDeagleObject.HawkConfigurationData)
          {
            // Each item gets this mask version as its parent and no parent collection.
            internalList.Add(new HawkConfigurationData(hwData, this, null));
          }

          _hawkconfigurationData = new ReadOnlyCollection<HawkConfigurationData>(internalList);
        }

        return _hawkconfigurationData;
      }
    }

    public ManagementModels ManagementModel
    {
      get
      {
        return this.TypedDeagleObject.ManagementModel;
      }
    }

    public MaskEntryCollection MaskEntries
    {
      get
      {
        if (this._maskEntries == null)
        {
          this._maskEntries = new MaskEntryCollection(this.TypedDeagleObject.MaskEntries, this);
        }

        return this._maskEntries;
      }
    }

    public MediumType MediumType
    {
      get
      {
        // MediumType is a class, so null here means not yet resolved. Once set, the cached wrapper
        // is returned even if the wrapped value changes later.
        if (this._mediumType == null)
        {
          var deagleMediumtype = this.TypedDeagleObject.MediumType;

          var medTypeCollection = this.Parent.MediumTypes;

          // The master data's MediumTypes indexer is keyed by the wrapped object, which yields the
          // shared SDK wrapper for that medium type.
          _mediumType = (MediumType)medTypeCollection[deagleMediumtype];
        }

        return this._mediumType;
      }
    }

    public byte[] MgmtDescriptor01
    {
      get
      {
        return this.TypedDeagleObject.MgmtDescriptor01;
      }
    }

    public string Name
    {
      get
      {
        return this.TypedDeagleObject.Name;
      }
    }

    public MediumType OtherMediumType
    {
      get
      {
        // The wrapped other medium type is optional. While it is null, this getter returns null
        // and checks again on the next access instead of caching anything.
        if (this._otherMediumtype == null && this.TypedDeagleObject.OtherMediumType != null)
        {
          var deagleMediumtype = this.TypedDeagleObject.OtherMediumType;
          this._otherMediumtype = (MediumType)this.Parent.MediumTypes[deagleMediumtype];
        }

        return this._otherMediumtype;
      }
    }

    public new CytezaMasterData Parent
    {
      get
      {
        // A direct cast, so this throws InvalidCastException if the parent is not a
        // CytezaMasterData.
        return (CytezaMasterData)ParentInternal;
      }
    }

    public new MaskVersionCollection ParentCollection
    {
      get
      {
        return (MaskVersionCollection)ParentCollectionInternal;
      }
    }

    public ushort Version
    {
      get
      {
        return this.TypedDeagleObject.Version;
      }
    }

    #endregion

    #region Properties

    internal Cyteza.Ets.ObjectModel.MasterData.MaskVersion TypedDeagleObject
    {
      get
      {
        // A typed view of the base DeagleObject. It is used by every property above to reach the
        // model's mask version members.
        return (Cyteza.Ets.ObjectModel.MasterData.MaskVersion)DeagleObject;
      }
    }

    #endregion
  }
}
