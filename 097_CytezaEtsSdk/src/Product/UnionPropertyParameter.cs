/*
 * Exposes a wrapped union-property parameter as a read-only view of where it sits in union memory
 * and in an interface-object property. Almost every getter passes straight through to the wrapped
 * object via the private TypedDeagleObject cast. The exception is ParameterType, which it resolves
 * lazily by searching the ParameterTypes of the parent union's own parent for the wrapper around
 * the same underlying object, then caches that wrapper. Parent and ParentCollection hide the base
 * members and return the same objects narrowed to Union and ParameterUnionCollection.
 */
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
  using Deagle = Cyteza.Ets.ObjectModel.Product;

  /// <summary>
  /// Union parameter, i.e. parameter mapped to memory area.
  /// </summary>
  /// <inheritdoc />
  public sealed class UnionPropertyParameter : Parameter
  {
    #region Constructors

    /// <summary>
    /// The constructor only accepts a Deagle.UnionPropertyParameter, so the narrowing cast in
    /// TypedDeagleObject holds for instances built here.
    /// </summary>
    internal UnionPropertyParameter(
      Deagle.UnionPropertyParameter deagleObject, ParameterCollection parentCollection)
      : base(deagleObject, parentCollection)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets a boolean value indicating whether the <see cref="UnionPropertyParameter"/>
    /// is defined as "default".
    /// </summary>
    public bool DefaultUnionParameter
    {
      get { return TypedDeagleObject.DefaultUnionParameter; }
    }

    /// <summary>
    /// Gets the <see cref="ParameterType"/> object associated with a parameter.
    /// </summary>
    /// <remarks>
    /// Might be <c>null</c>.
    /// </remarks>
    public ParameterType ParameterType
    {
      get
      {
        // A successful lookup is cached. If the underlying type reference is null, null is
        // returned without a search. If no wrapper matches, FirstOrDefault yields null and the
        // search runs again on the next call.
        if( this._parameterType == null && TypedDeagleObject.ParameterType != null )
        {
          // Matching compares each wrapper's DeagleObject by reference, so the result is the
          // existing wrapper instance rather than a new one.
          this._parameterType =
            this.Parent.Parent.ParameterTypes.Where( p => p.DeagleObject == TypedDeagleObject.ParameterType )
              .FirstOrDefault();
        }

        return this._parameterType;
      }
    }

    /// <summary>
    /// Returns the <see cref="Union"/> object holding this <see cref="UnionPropertyParameter"/> object.
    /// </summary>
    /// <inheritdoc/>
    public new Union Parent
    {
      // The cast throws InvalidCastException if the base parent is not a Union.
      get { return (Union)this.ParentInternal; }
    }

    /// <inheritdoc/>
    public new ParameterUnionCollection ParentCollection
    {
      get { return (ParameterUnionCollection)this.ParentCollectionInternal; }
    }

    /// <summary>
    /// Gets the offset of the parameter in bytes in union memory.
    /// </summary>
    public uint UnionOffset
    {
      get { return TypedDeagleObject.UnionOffset; }
    }

    /// <summary>
    /// Gets the offset of the bit in union memory.
    /// </summary>
    public byte UnionBitOffset
    {
      get { return TypedDeagleObject.UnionBitOffset; }
    }

    /// <summary>
    /// Gets the property offset of the parameter in bytes.
    /// </summary>
    public uint PropertyOffset
    {
      get { return TypedDeagleObject.PropertyOffset; }
    }

    /// <summary>
    /// Gets the property bit offset of the parameter.
    /// </summary>
    public byte PropertyBitOffset
    {
      get { return TypedDeagleObject.PropertyBitOffset; }
    }

    /// <summary>
    /// Gets the property index of the parameter.
    /// </summary>
    public byte? ObjectIndex
    {
      get { return TypedDeagleObject.ObjectIndex; }
    }

    /// <summary>
    /// Gets the interface object type of the parameter.
    /// </summary>
    public ushort? ObjectType
    {
      get { return TypedDeagleObject.ObjectType; }
    }

    /// <summary>
    /// Gets the amount of occurrence of a cyclic pattern within a changeable area of the parameter.
    /// </summary>
    public byte Occurrence
    {
      get { return TypedDeagleObject.Occurrence; }
    }

    /// <summary>
    /// Gets the property identifier of the parameter.
    /// </summary>
    public byte PropertyId
    {
      get { return TypedDeagleObject.PropertyId; }
    }

    /// <summary>
    /// Every pass-through getter depends on this cast.
    /// </summary>
    private Deagle.UnionPropertyParameter TypedDeagleObject
    {
      get { return (Deagle.UnionPropertyParameter)this.DeagleObject; }
    }

    /// <summary>
    /// Holds the resolved ParameterType wrapper once found. It is filled on the first successful
    /// lookup and never cleared.
    /// </summary>
    private ParameterType _parameterType;

    #endregion
  }
}
