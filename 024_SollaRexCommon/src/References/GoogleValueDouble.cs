/*
 * Wraps a stored reference value so it can be reported as a double.
 */
namespace SollaRex.Common.References
{
  using BOSCommon.Object.Attributes;
  using BOSCommon.References.Common;
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// Provides a reference to a <see cref="double"/>.
  /// </summary>
  [Serializable]
  public class GoogleValueDouble : GoogleValueReferenceBase
  {
    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public GoogleValueDouble()
      : base()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="contex"></param>
    public GoogleValueDouble(SerializationInfo info, StreamingContext contex)
      : base(info, contex)
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Called to get the <see cref="double"/> value.
    /// </summary>
    public override object GetValue()
    {
      if (this.Value != null)
        return Convert.ToDouble(this.Value);
      else
        return 0.0;
    }

    #endregion
  }
}
