/*
 * Describes a read-only, notifying floating-point reading with format "float" and type code "6B",
 * bound to a Double source. Unlike most double references here, it declares SupportsStepValue
 * false, so OnCreate sets only a minimum and a maximum. The constructors forward to
 * DoubleReference for new and deserialized instances.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class CurrentAmbientLightLevel : DoubleReference
{
    #region Constructors

    /// <instdoc/>
    public CurrentAmbientLightLevel()
    {
    }

    /// <instdoc/>
    public CurrentAmbientLightLevel(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "float";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "6B";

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
    protected override bool SupportsStepValue => false;

    #endregion

    #region Public Properties

    /// <inheritdoc />
    [SettingInfo(DisplayName = "Current Ambient Light Level",
        ObjectReferenceTypeFilter = "System.Double, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // Only the lower and upper bounds are set after the base creation. StepValue is left
        // untouched because this class declares no step support. The minimum is 0.0001 rather than
        // 0, so the range runs from 0.0001 up to 100000.
        base.OnCreate();
        MinValue = 0.0001;
        MaxValue = 100000;
    }

    #endregion
}
