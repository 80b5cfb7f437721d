/*
 * Describes a read-only, notifying floating-point reading with format "float" and type code "11",
 * bound to a Double source. Apart from flags, the filter and the range, it adds nothing to
 * DoubleReference. Its constructors forward to the base for new and deserialized instances.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class CurrentTemperature : DoubleReference
{
    #region Constructors

    /// <instdoc/>
    public CurrentTemperature()
    {
    }

    /// <instdoc/>
    public CurrentTemperature(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "float";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "11";

    /// <inheritdoc />
    protected override bool IsDouble => true;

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
    [SettingInfo(DisplayName = "Current Temperature",
        ObjectReferenceTypeFilter = "System.Double, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The bounds are set after the base creation so they win over any it sets. A range of 0 to
        // 100 in steps of 0.1 gives 100 / 0.1 + 1 = 1001 possible values.
        base.OnCreate();
        MinValue = 0;
        MaxValue = 100;
        StepValue = 0.1d;
    }

    #endregion
}
