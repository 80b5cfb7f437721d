/*
 * Reads and writes a stored BOSEnum, matching incoming mode names against its status texts.
 */
namespace SollaRex.Common.References
{
  using BOSCommon.Object.Attributes;
  using BOSCommon.References.Common;
  using BOSCommon.ValueTypes;
  using SollaRex.Common.Enums;
  using System;
  using System.Linq;
  using System.Runtime.Serialization;
  /// <summary>
  /// Provides a reference to a <see cref="BOSEnum"/>.
  /// </summary>
  [Serializable]
  public class GoogleValueBOSEnum : GoogleValueReferenceBase
  {
    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public GoogleValueBOSEnum()
      : base()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="contex"></param>
    public GoogleValueBOSEnum(SerializationInfo info, StreamingContext contex)
      : base(info, contex)
    {
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Called to get the <see cref="BOSEnum"/> value.
    /// </summary>
    public override object GetValue()
    {
      // Anything stored that is not a BOSEnum, including null, is answered with a new BOSEnum
      // instance.
      if (this.Value is BOSEnum)
        return this.Value;

      return new BOSEnum();
    }

    public override ExecuteStateEnum SetReferenceValue(object value)
    {
      // Matching ignores case and looks for a substring. The first status whose lowercased text
      // contains the lowercased input wins, so "eco" selects a status titled "Eco Mode", and the
      // order of StatusValues decides between several matches.
      string newMode = ((string)value).ToLower();

      BOSEnum re = (BOSEnum)this.GetValue();

      foreach (var item in re.StatusValues)
      {
        if (item.Text.ToLower().Contains(newMode))
        {
          re.Mode = item.Value;
          // Set the value
          return base.SetReferenceValue(re);
        }
      }

      // ERROR is returned when no status matched; the stored value is left unchanged.
      return ExecuteStateEnum.ERROR;
    }

    #endregion
  }
}
