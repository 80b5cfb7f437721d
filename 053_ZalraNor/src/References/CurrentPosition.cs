/*
 * Describes a read-only, notifying integer position with format "uint8" and type code "6D", bound
 * to an Int32 source. The class only declares capability flags, a filter and a range on top of
 * IntReference. Its constructors pass straight through to that base.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class CurrentPosition : IntReference
{
    #region Constructors

    /// <instdoc/>
    public CurrentPosition()
    {
    }

    /// <instdoc/>
    public CurrentPosition(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "uint8";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "6D";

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
    [SettingInfo(DisplayName = "Current Position",
        ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The base creation comes first so these bounds are not replaced. A range of 0 to 100 in
        // steps of 1 allows 101 whole-number positions.
        base.OnCreate();
        MinValue = 0;
        MaxValue = 100;
        StepValue = 1;
    }

    #endregion
}
