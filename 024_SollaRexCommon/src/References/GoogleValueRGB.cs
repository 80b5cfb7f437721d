/*
 * Wraps a stored colour so it can be reported as a GoogleColor.
 */
namespace SollaRex.Common.References
{
  using BOSCommon.Drawing;
  using BOSCommon.Object.Attributes;
  using BOSCommon.References.Common;
  using SollaRex.Common.States;
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// Provides a reference to a <see cref="ColorValue"/>.
  /// </summary>
  [Serializable]
  public class GoogleValueRGB : GoogleValueReferenceBase
  {
    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public GoogleValueRGB()
      : base()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="contex"></param>
    public GoogleValueRGB(SerializationInfo info, StreamingContext contex)
      : base(info, contex)
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Called to get the <see cref="ColorValue"/> value.
    /// </summary>
    public override object GetValue()
    {
      // The stored value is cast directly to Color, so it must already hold a Color. An unset
      // value still yields a GoogleColor, built from Color.Empty, so callers never receive null
      // from this method.
      if (this.Value != null)
        return new GoogleColor((Color)this.Value);
      else
        return new GoogleColor(Color.Empty);
    }

    #endregion
  }
}
