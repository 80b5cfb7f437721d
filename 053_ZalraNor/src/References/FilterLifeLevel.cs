/*
 * Describes a read-only, notifying integer level with format "float" and type code "AB", bound to
 * an Int32 source. Its behaviour beyond the flags, the filter and the range comes from
 * IntReference. Both constructors forward to that base for new and deserialized instances.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class FilterLifeLevel : IntReference
{
    #region Constructors

    /// <instdoc/>
    public FilterLifeLevel()
    {
    }

    /// <instdoc/>
    public FilterLifeLevel(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "float";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "AB";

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
    [SettingInfo(DisplayName = "Filter Life Level",
        ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The bounds are assigned after the base creation, so they replace any it sets. A range of
        // 0 to 100 in steps of 1 gives 101 whole-number levels.
        base.OnCreate();
        MinValue = 0;
        MaxValue = 100;
        StepValue = 1;
    }

    #endregion
}
