/*
 * Describes a readable, writable and notifying floating-point setting with format "float" and type
 * code "D", bound only to a Double source. Besides the capability flags, the filter and the bounds
 * set in OnCreate, it adds nothing to DoubleReference. Both constructors just forward to the base,
 * one for new instances and one for deserialized ones.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class CoolingThresholdTemperature : DoubleReference
{
    #region Constructors

    /// <instdoc/>
    public CoolingThresholdTemperature()
    {
    }

    /// <instdoc/>
    public CoolingThresholdTemperature(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "float";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "D";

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
    [SettingInfo(DisplayName = "Cooling Threshold Temperature",
        ObjectReferenceTypeFilter = "System.Double, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The bounds are assigned after the base creation, so they replace anything it sets. A
        // range of 10 to 35 in steps of 0.1 gives (35 - 10) / 0.1 + 1 = 251 possible values.
        base.OnCreate();
        MinValue = 10;
        MaxValue = 35;
        StepValue = 0.1;
    }

    #endregion
}
