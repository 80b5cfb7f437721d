/*
 * Holds a read-only text value with format "string" and type code "52". Unlike the numeric
 * references, it derives from ReferenceBase and keeps the text itself in FirmwareRevisionValue,
 * which is the field shown in settings. It declares no notify support and no bounds, so it has no
 * OnCreate. SetValue, GetValue and IsSet all work on that one string.
 */
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using ZalraNor.References.Base;

namespace ZalraNor.References;

[Serializable]
public class FirmwareRevision : ReferenceBase
{
    #region Constructors

    /// <instdoc/>
    public FirmwareRevision()
    {
    }

    /// <instdoc/>
    public FirmwareRevision(SerializationInfo info, StreamingContext contex) : base(info, contex)
    {
    }

    #endregion

    #region Protected Properties

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Format" />
    public override string Format => "string";

    /// <inheritdoc cref="BOSCommon.References.ValueReference.Type" />
    public override string Type => "52";

    /// <inheritdoc />
    protected override bool IsDouble => false;

    /// <inheritdoc />
    protected override bool SupportsRead => true;

    /// <inheritdoc />
    public override bool SupportsWrite => false;

    /// <inheritdoc />
    protected override bool SupportsNotify => false;

    /// <inheritdoc />
    protected override bool SupportsMinValue => false;

    /// <inheritdoc />
    protected override bool SupportsMaxValue => false;

    /// <inheritdoc />
    protected override bool SupportsStepValue => false;

    #endregion

    #region Public Properties

    /// <inheritdoc />
    [SettingInfo(DisplayName = "Firmware Revision")]
    public string FirmwareRevisionValue { get; set; }

    /// <inheritdoc />
    public override BOSCommon.References.ValueReference ValueReference { get; set; }

    #endregion

    #region Methods

    /// <inheritdoc />
    public override bool IsSet()
    {
        // Null and empty text both count as unset, so an object whose revision was never filled in
        // reports IsSet as false.
        return !string.IsNullOrEmpty(FirmwareRevisionValue);
    }

    /// <inheritdoc />
    public override void SetValue(object value)
    {
        // Convert.ToString turns any object into text, so SetValue(3) stores "3". A null value
        // becomes an empty string, which IsSet then treats as unset.
        FirmwareRevisionValue = Convert.ToString(value);
    }

    /// <inheritdoc />
    public override object GetValue()
    {
        // Returns the stored text unchanged, which is null until a value has been assigned.
        return FirmwareRevisionValue;
    }

    #endregion
}
