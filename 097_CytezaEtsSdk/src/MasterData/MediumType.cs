/*
 * Read-only SDK wrapper around an object-model medium type. Each property casts the wrapped
 * DeagleObject and returns the value it holds on every call, with no caching, so values always
 * match the wrapped object.
 */
namespace Cyteza.Ets.Sdk.MasterData
{
  using Cyteza.Ets.ObjectModel.MasterData;

  public sealed class MediumType : DomObject
  {
    #region Constructors and Destructors

    /// <summary>
    /// The constructor accepts any DomCollection, but ParentCollection below casts it to
    /// MediumTypeCollection. Passing another collection type makes that getter throw. The parent is
    /// the collection's owner.
    /// </summary>
    internal MediumType(Cyteza.Ets.ObjectModel.DomObject deagleObject, DomCollection parentCollection)
      : base(deagleObject, parentCollection.ParentInternal, parentCollection)
    {
    }

    #endregion

    #region Public Properties

    public short DomainAddressLength
    {
      get
      {
        return ((Cyteza.Ets.ObjectModel.MasterData.MediumType)this.DeagleObject).DomainAddressLength;
      }
    }

    public string Name
    {
      get
      {
        return ((Cyteza.Ets.ObjectModel.MasterData.MediumType)this.DeagleObject).Name;
      }
    }

    public uint Number
    {
      get
      {
        return ((Cyteza.Ets.ObjectModel.MasterData.MediumType)this.DeagleObject).Number;
      }
    }

    public new CytezaMasterData Parent
    {
      get
      {
        // A direct cast of the inherited parent, which throws if the owner is not a
        // CytezaMasterData.
        return (CytezaMasterData)ParentInternal;
      }
    }

    public new MediumTypeCollection ParentCollection
    {
      get
      {
        return (MediumTypeCollection)ParentCollectionInternal;
      }
    }

    public bool SupportsDomainAddress
    {
      get
      {
        return ((Cyteza.Ets.ObjectModel.MasterData.MediumType)this.DeagleObject).SupportsDomainAddress;
      }
    }

    public string Text
    {
      get
      {
        return ((Cyteza.Ets.ObjectModel.MasterData.MediumType)this.DeagleObject).Text;
      }
    }

    #endregion
  }
}
