/*
 * Describes a read-only, notifying integer state with format "uint8" and type code "B3", bound to
 * an Int32 source. Besides flags, the filter and the range, all behaviour comes from IntReference.
 * Both constructors only forward to it, for newly made and for deserialized instances.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class CurrentHumidifierDehumidifierState : IntReference
{
    #region Constructors

    /// <instdoc/>
    public CurrentHumidifierDehumidifierState()
    {
    }

    /// <instdoc/>
    public CurrentHumidifierDehumidifierState(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "uint8";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "B3";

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
    [SettingInfo(DisplayName = "Current Humidifier Dehumidifier State",
        ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The bounds are written after the base creation, so they are the ones that remain. A
        // range of 0 to 3 in steps of 1 gives four states, 0 through 3.
        base.OnCreate();
        MinValue = 0;
        MaxValue = 3;
        StepValue = 1;
    }

    #endregion
}
