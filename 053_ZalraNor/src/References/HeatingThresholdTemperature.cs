/*
 * Describes a readable, writable and notifying floating-point setting with format "float" and type
 * code "12", bound to a Double source. Apart from flags, the filter and the range, it relies on
 * DoubleReference. Its constructors forward to the base for new and deserialized instances.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class HeatingThresholdTemperature : DoubleReference
{
    #region Constructors

    /// <instdoc/>
    public HeatingThresholdTemperature()
    {
    }

    /// <instdoc/>
    public HeatingThresholdTemperature(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "float";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "12";

    /// <inheritdoc />
    protected override bool IsDouble => true;

    /// <inheritdoc />
    protected override bool SupportsRead => true;

    /// <inheritdoc />
    public override bool SupportsWrite => true;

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
    [SettingInfo(DisplayName = "Heating Threshold Temperature",
        ObjectReferenceTypeFilter = "System.Double, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The bounds are set after the base creation, so they are the final ones. A range of 0 to
        // 25 in steps of 0.1 gives 25 / 0.1 + 1 = 251 possible values.
        base.OnCreate();
        MinValue = 0;
        MaxValue = 25;
        StepValue = 0.1d;
    }

    #endregion
}
