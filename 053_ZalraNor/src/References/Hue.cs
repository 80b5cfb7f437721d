/*
 * Describes a readable, writable and notifying integer value with format "float" and type code
 * "13", bound to an Int32 source. The class adds only capability flags, a filter and a range to
 * IntReference. Both constructors pass through to that base.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class Hue : IntReference
{
    #region Constructors

    /// <instdoc/>
    public Hue()
    {
    }

    /// <instdoc/>
    public Hue(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "float";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "13";

    /// <inheritdoc />
    protected override bool IsDouble => false;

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
    [SettingInfo(DisplayName = "Hue",
        ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The base creation runs first so these bounds are final. A range of 0 to 360 in steps of
        // 1 gives 361 whole-number values, with both 0 and 360 included.
        base.OnCreate();
        MinValue = 0;
        MaxValue = 360;
        StepValue = 1;
    }

    #endregion
}
