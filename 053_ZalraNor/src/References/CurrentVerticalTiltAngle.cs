/*
 * Describes a read-only, notifying integer angle with format "int" and type code "6E", bound to an
 * Int32 source. The signed format fits the negative lower bound set in OnCreate. Both constructors
 * just pass through to IntReference for new and deserialized instances.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class CurrentVerticalTiltAngle : IntReference
{
    #region Constructors

    /// <instdoc/>
    public CurrentVerticalTiltAngle()
    {
    }

    /// <instdoc/>
    public CurrentVerticalTiltAngle(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "int";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "6E";

    /// <inheritdoc />
    protected override bool IsDouble => false;

    /// <inheritdoc />
    protected override bool SupportsRead => true;

    /// <inheritdoc />
    public override bool SupportsWrite => false;

    /// <inheritdoc />
    protected override bool SupportsNotify => true;

    /// <inheritdoc />
    protected override bool SupportsMinValue => true;

    /// <inheritdoc />
    protected override bool SupportsMaxValue => true;

    /// <inheritdoc />
    protected override bool SupportsStepValue => true;

    #endregion

    #region Public Properties

    /// <inheritdoc />
    [SettingInfo(DisplayName = "Current Vertical Tilt Angle",
        ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The bounds are written after the base creation, so they are not overwritten by it. A
        // range of -90 to 90 in steps of 1 gives 90 - (-90) + 1 = 181 angles.
        base.OnCreate();
        MinValue = -90;
        MaxValue = 90;
        StepValue = 1;
    }

    #endregion
}
