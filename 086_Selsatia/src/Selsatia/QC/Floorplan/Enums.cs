/*
 * Declares the floorplan's shared enums and its event delegate types. BlindsType, ElementType,
 * HingeType and LightType use EnumDescriptionTypeConverter, and their members carry
 * LocalizedDescription keys that are looked up in fpLanguage, so the text shown for them comes
 * from resources rather than from the member names. ClipMode, and ElementType.None, use fixed
 * Description strings instead. The delegates define event signatures that pass either the sender
 * or the affected wall, room, floor or element.
 */
using System.ComponentModel;
using floorplan.Resources;

namespace Selsatia.QC.Floorplan
{
    /// <summary>
    /// The converter shows each member by its localized description: State uses the digital key and
    /// Value uses the analog key.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum BlindsType
    {
        [LocalizedDescription("blinds_state_digital", typeof(fpLanguage))]
        State = 0,
        [LocalizedDescription("blinds_state_analog", typeof(fpLanguage))]
        Value = 1,
    }

    /// <summary>
    /// These descriptions are fixed strings, not resource keys, so they do not change with the
    /// fpLanguage translation.
    /// </summary>
    public enum ClipMode
    {
        [Description("ohne")]
        clipNone = 0,
        [Description("90° unterstützen")]
        clip90 = 1,
        [Description("45° unterstützen")]
        clip45 = 2,
    }

    public enum ColorMode
    {
        QuadClient = 0,
        Editor = 1,
        AssignKO = 2,
    }

    public delegate void DelegateAssignableComponentChanged(object sender);

    public delegate void DelegateMoveWall(fpWall wall);

    public delegate void DelegateRoomComplete(fpRoom room);

    public delegate void DelegateRoomListChanged(object sender);

    /// <summary>
    /// Element kinds returned by overrides such as fpWindow.GetElementTye. Note that the Sector
    /// member is described through the "section" key.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ElementType
    {
        [Description("None")]
        None = 0,
        [LocalizedDescription("building", typeof(fpLanguage))]
        Building = 1,
        [LocalizedDescription("floor", typeof(fpLanguage))]
        Floor = 2,
        [LocalizedDescription("room", typeof(fpLanguage))]
        Room = 3,
        [LocalizedDescription("wall", typeof(fpLanguage))]
        Wall = 4,
        [LocalizedDescription("window", typeof(fpLanguage))]
        Window = 5,
        [LocalizedDescription("roof_window", typeof(fpLanguage))]
        RoofWindow = 6,
        [LocalizedDescription("blinds", typeof(fpLanguage))]
        Blinds = 7,
        [LocalizedDescription("door", typeof(fpLanguage))]
        Door = 8,
        [LocalizedDescription("section", typeof(fpLanguage))]
        Sector = 9,
        [LocalizedDescription("light", typeof(fpLanguage))]
        Light = 10,
        [LocalizedDescription("heating", typeof(fpLanguage))]
        Heating = 11,
    }

    public delegate void FloorChangedEventHandler(object sender, fpFloor floor);

    /// <summary>
    /// Stored in HS_Link.LinkType. HSProjectParser sets HSCObject on HS_CObject entries and HSRoom
    /// on HS_Room entries.
    /// </summary>
    public enum HSLinkType
    {
        HSCObject = 0,
        HSRoom = 1,
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum HingeType
    {
        [LocalizedDescription("door_hinge_left", typeof(fpLanguage))]
        left = 0,
        [LocalizedDescription("door_hinge_right", typeof(fpLanguage))]
        right = 1,
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum LightType
    {
        [LocalizedDescription("light_type_state", typeof(fpLanguage))]
        State = 0,
        [LocalizedDescription("light_type_downlight", typeof(fpLanguage))]
        Downlight = 1,
        [LocalizedDescription("light_type_lightband", typeof(fpLanguage))]
        Lightband = 2,
        [LocalizedDescription("light_type_dynamic", typeof(fpLanguage))]
        Dynamic = 3,
    }

    public delegate void NameChangedEventHandler(fpBase element);

    public enum SelectionMode
    {
        NotSelectable = 0,
        SelectOne = 1,
        SelectMore = 2,
        SelectOnMouseDown = 3,
    }
}
