/*
 * Describes a read-only, notifying floating-point reading with format "float" and type code "10",
 * bound to a Double source. Beyond the flags, the filter and the range, it relies on
 * DoubleReference. Both constructors only forward to that base, one for new and one for
 * deserialized instances.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class CurrentRelativeHumidity : DoubleReference
{
    #region Constructors

    /// <instdoc/>
    public CurrentRelativeHumidity()
    {
    }

    /// <instdoc/>
    public CurrentRelativeHumidity(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "float";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "10";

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
    [SettingInfo(DisplayName = "Current Relative Humidity",
        ObjectReferenceTypeFilter = "System.Double, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The bounds are assigned after the base creation, so they are the final ones. Although
        // the value is a double, the step is 1, so 0 to 100 yields 101 steps: 0, 1, and so on up
        // to 100.
        base.OnCreate();
        MinValue = 0;
        MaxValue = 100;
        StepValue = 1;
    }

    #endregion
}
