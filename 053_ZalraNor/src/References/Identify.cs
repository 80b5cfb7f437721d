/*
 * Holds a write-only Boolean trigger with format "bool" and type code "14", deriving from
 * ReferenceBase. It keeps its own flag in IdentifyValue rather than in a bound source. That flag
 * is shown read-only in settings and is filled through SetValue. It declares no read, notify or
 * bounds.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class Identify : ReferenceBase
{
    #region Constructors

    /// <instdoc/>
    public Identify()
    {
    }

    /// <instdoc/>
    public Identify(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "bool";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "14";

    /// <inheritdoc />
    protected override bool IsDouble => false;

    /// <inheritdoc />
    protected override bool SupportsRead => false;

    /// <inheritdoc />
    public override bool SupportsWrite => true;

    /// <inheritdoc />
    protected override bool SupportsNotify => false;

    /// <inheritdoc />
    protected override bool SupportsMinValue => false;

    /// <inheritdoc />
    protected override bool SupportsMaxValue => false;

    /// <inheritdoc />
    protected override bool SupportsStepValue => false;

    #endregion

    #region Public Properties

    /// <inheritdoc />
    [SettingInfo(DisplayName = "Indentify", ReadOnly = true)]
    public bool IdentifyValue { get; set; }
    
    /// <inheritdoc />
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    public override bool IsSet()
    {
        // Always reports set, whatever IdentifyValue holds, so the reference counts as configured
        // even while the flag is false.
        return true;
    }

    /// <inheritdoc />
    public override void SetValue(object value)
    {
        // Convert.ToBoolean maps any non-zero number to true, so 1 gives true and 0 gives false.
        // It accepts the strings "True" and "False" in any case, and null gives false. Any other
        // string throws a FormatException.
        IdentifyValue = Convert.ToBoolean(value);
    }

    #endregion
}
