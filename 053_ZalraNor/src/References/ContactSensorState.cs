/*
 * Describes a read-only, notifying integer value with format "uint8" and type code "6A". Its
 * setting filter accepts either an Int32 or a Boolean source object. Both constructors only hand
 * off to IntReference: the parameterless one for new instances and the SerializationInfo one for
 * restored instances. The numeric limits are set only when OnCreate runs.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class ContactSensorState : IntReference
{
    #region Constructors

    /// <instdoc/>
    public ContactSensorState()
    {
    }

    /// <instdoc/>
    public ContactSensorState(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "uint8";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "6A";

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
    [SettingInfo(DisplayName = "Contact Sensor State",
        Description = "Can select boolean or integer.",
        ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Boolean, System.Private.CoreLib;")]
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void OnCreate()
    {
        // The base creation runs first, so the three bounds assigned after it are the final ones.
        // A range of 0 to 1 in steps of 1 leaves only the values 0 and 1.
        base.OnCreate();

        MinValue = 0;
        MaxValue = 1;
        StepValue = 1;
    }

    #endregion
}
