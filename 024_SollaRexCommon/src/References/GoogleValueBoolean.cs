/*
 * Wraps a stored reference value so it can be reported as a boolean.
 */
namespace SollaRex.Common.References
{
  using BOSCommon.Object.Attributes;
  using BOSCommon.References.Common;
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// Provides a reference to a <see cref="bool"/>.
  /// </summary>
  [Serializable]
  public class GoogleValueBoolean : GoogleValueReferenceBase
  {
    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public GoogleValueBoolean()
      : base()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="contex"></param>
    public GoogleValueBoolean(SerializationInfo info, StreamingContext contex)
      : base(info, contex)
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Called to get the <see cref="bool"/> value.
    /// </summary>
    public override object GetValue()
    {
      // Convert.ToBoolean passes a bool through unchanged, maps any nonzero number to true and
      // parses text such as "True" or "false". An unset value reads as false, never null.
      if (this.Value != null)
        return Convert.ToBoolean(this.Value);
      else
        return false;
    }

    #endregion
  }
}
