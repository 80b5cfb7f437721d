/*
 * Describes a read-only, notifying integer indicator with format "uint8" and type code "AC", bound
 * to an Int32 source. Beyond flags, the filter and the range, it relies on IntReference. The
 * constructors only forward to that base.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class FilterChangeIndication : IntReference
{
    #region Constructors

    /// <instdoc/>
    public FilterChangeIndication()
    {
    }

    /// <instdoc/>
    public FilterChangeIndication(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "uint8";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "AC";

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
    [SettingInfo(DisplayName = "Filter Change Indication",
        ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The base creation comes first so these bounds are the final ones. A range of 0 to 1 in
        // steps of 1 means the indicator can only be 0 or 1.
        base.OnCreate();
        MinValue = 0;
        MaxValue = 1;
        StepValue = 1;
    }

    #endregion
}
