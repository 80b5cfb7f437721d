/*
 * Describes a write-only Boolean command with format "bool" and type code "6F", bound to a Boolean
 * source. SupportsRead and SupportsNotify are false and SupportsWrite is true, so values only flow
 * in. The constructors forward to BoolReference for new and deserialized instances.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

/// <summary>
/// No OnCreate override appears because minimum, maximum and step are all declared unsupported. The
/// class consists only of flags, the format, the type code and the Boolean filter.
/// </summary>
[Serializable]
public class HoldPosition : BoolReference
{
    #region Constructors

    /// <instdoc/>
    public HoldPosition()
    {
    }

    /// <instdoc/>
    public HoldPosition(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "bool";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "6F";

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
    [SettingInfo(DisplayName = "Hold Position",
        ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion
}
