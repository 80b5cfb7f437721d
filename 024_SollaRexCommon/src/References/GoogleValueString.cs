/*
 * Wraps a stored reference value so it can be reported as text.
 */
namespace SollaRex.Common.References
{
  using BOSCommon.Object.Attributes;
  using BOSCommon.References.Common;
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// Provides a reference to a <see cref="string"/>.
  /// </summary>
  [Serializable]
  public class GoogleValueString : GoogleValueReferenceBase
  {
    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public GoogleValueString()
      : base()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="contex"></param>
    public GoogleValueString(SerializationInfo info, StreamingContext contex)
      : base(info, contex)
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Called to get the <see cref="string"/> value.
    /// </summary>
    public override object GetValue()
    {
      // Convert.ToString formats any stored object as text, with numbers formatted using the
      // current culture. An unset value reads as the empty string, so callers can always treat the
      // result as a non-null string.
      if (this.Value != null)
        return Convert.ToString(this.Value);
      else
        return "";
    }

    #endregion
  }
}
