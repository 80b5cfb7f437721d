/*
 * Wraps a stored reference value so it can be reported as a 32-bit integer.
 */
namespace SollaRex.Common.References
{
  using BOSCommon.Object.Attributes;
  using BOSCommon.References.Common;
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// Provides a reference to a <see cref="int"/>.
  /// </summary>
  [Serializable]
  public class GoogleValueInteger : GoogleValueReferenceBase
  {
    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public GoogleValueInteger()
      : base()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="contex"></param>
    public GoogleValueInteger(SerializationInfo info, StreamingContext contex)
      : base(info, contex)
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Called to get the <see cref="int"/> value.
    /// </summary>
    public override object GetValue()
    {
      // Convert.ToInt32 rounds a double to the nearest integer with ties going to even, so 2.5
      // gives 2 and 3.5 gives 4. Values outside the Int32 range throw OverflowException, and an
      // unset value reads as 0.
      if (this.Value != null)
        return Convert.ToInt32(this.Value);
      else
        return 0;
    }

    #endregion
  }
}
