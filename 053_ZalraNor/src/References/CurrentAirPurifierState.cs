/*
 * Describes a read-only, notifying integer state with format "uint8" and type code "A9", bound to
 * an Int32 source. Apart from the capability flags and the filter, it relies on IntReference, and
 * its constructors only forward to that base. OnCreate adds the allowed range after the base
 * creation has run.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class CurrentAirPurifierState : IntReference
{
    #region Constructors

    /// <instdoc/>
    public CurrentAirPurifierState()
    {
    }

    /// <instdoc/>
    public CurrentAirPurifierState(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "uint8";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "A9";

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
    [SettingInfo(DisplayName = "Current Air Purifier State",
        ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The base creation runs first, so these bounds are the last ones written. A range of 0 to
        // 2 in steps of 1 leaves three states: 0, 1 and 2.
        base.OnCreate();
        MinValue = 0;
        MaxValue = 2;
        StepValue = 1;
    }

    #endregion
}
