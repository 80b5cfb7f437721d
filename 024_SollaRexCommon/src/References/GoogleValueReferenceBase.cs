namespace SollaRex.Common.References
{
  using BOSCommon.References;
  using SollaRex.Common.Enums;
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// A reference to a value of another node that a trait reports and sets. GetValue gives the value in
  /// the type the trait reports; SetReferenceValue writes a value from a command and tells how it went.
  /// </summary>
  [Serializable]
  public abstract class GoogleValueReferenceBase : ValueReference
  {
    protected GoogleValueReferenceBase()
    {
    }

    protected GoogleValueReferenceBase(SerializationInfo info, StreamingContext contex)
      : base(info, contex)
    {
    }

    /// <summary>The referenced value in the type this reference reports.</summary>
    public abstract object GetValue();

    /// <summary>
    /// Writes a value from a command: OFFLINE when the referenced node is missing, ERROR when the value
    /// can't be set, else SUCCESS.
    /// </summary>
    public virtual ExecuteStateEnum SetReferenceValue(object value)
    {
      if (this.ReferencedHost == null)
        return ExecuteStateEnum.OFFLINE;
      return this.SetValue(value) ? ExecuteStateEnum.SUCCESS : ExecuteStateEnum.ERROR;
    }
  }
}
