/*
 * Builds a browsable tree of event properties, used as filter fields and as columns. Each node
 * holds a name, a dotted prefix, a display name and description from resources, a database type
 * and a maximum length. Two static root arrays start the tree. A node's children are found by
 * reflection over its type the first time `Properties` is read. Public instance properties pass
 * through `IncludeProperty`, and methods marked with `PropertyWithContextAttribute` are added as
 * properties. Children are sorted by name. `FromPath` walks a dotted path down from the column
 * roots.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using CommunityToolkit.Mvvm.ComponentModel;
using Lorvinor.Recorder.Core.Dissector;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.Core.MetaData;
using Lorvinor.Recorder.RecorderUI.Properties;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

/// <summary>
/// Represents a property of a logger event
/// </summary>
public partial class LoggerEventPropertyViewModel: ObservableObject
{
    /// <summary>
    /// Filter roots expose `TagList` as a collection and give no maximum lengths. The column roots
    /// differ: they use `Tag`, and they add `ShortEventTypeName` and `FormattedData`.
    /// </summary>
    public static readonly LoggerEventPropertyViewModel[] RootsForFilter =
        new LoggerEventPropertyViewModel[]
        {
            new(null, nameof(LoggerEvent.Timestamp), typeof(DateTime), Resources.EventPropName_Timestamp, Resources.EventPropDescr_Timestamp),
            new(null, nameof(LoggerEvent.LocalTimestamp), typeof(DateTime), Resources.EventPropName_LocalTimestamp, Resources.EventPropDescr_LocalTimestamp),
            new(null, nameof(LoggerEvent.Interface), typeof(string), Resources.EventPropName_Interface, Resources.EventPropDescr_Interface),
            new(null, nameof(LoggerEvent.EventType), typeof(EventType), Resources.EventPropName_EventType, Resources.EventPropDescr_EventType),
            new(null, nameof(LoggerEvent.TagList), typeof(IReadOnlyList<string>), Resources.EventPropName_TagList, Resources.EventPropDescr_TagList),
            new(null, nameof(LoggerEvent.Frame), typeof(FrameEvent), Resources.EventPropName_Frame, Resources.EventPropDescr_Frame),
            new(null, nameof(LoggerEvent.Meta), typeof(MetaEvent), Resources.EventPropName_MetaEvent, Resources.EventPropDescr_MetaEvent),
            new(null, nameof(LoggerEvent.Busload), typeof(BusloadEvent), Resources.EventPropName_Busload, Resources.EventPropDescr_Busload)
    };

    /// <summary>
    /// These are the only roots `FromPath` searches. Explicit maximum lengths are set here, such as
    /// 50 for `Interface` and 512 for `FormattedData`. The other entries get -1 through the
    /// five-argument constructor.
    /// </summary>
    public static readonly LoggerEventPropertyViewModel[] RootsForColumns =
        new LoggerEventPropertyViewModel[]
        {
            new(null, nameof(LoggerEvent.Timestamp), typeof(DateTime), Resources.EventPropName_Timestamp, Resources.EventPropDescr_Timestamp),
            new(null, nameof(LoggerEvent.LocalTimestamp), typeof(DateTime), Resources.EventPropName_LocalTimestamp, Resources.EventPropDescr_LocalTimestamp),
            new(null, nameof(LoggerEvent.Interface), typeof(string), 50, Resources.EventPropName_Interface, Resources.EventPropDescr_Interface),
            new(null, nameof(LoggerEvent.EventType), typeof(EventType), 10, Resources.EventPropName_EventType, Resources.EventPropDescr_EventType),
            new(null, $"{nameof(LoggerEvent.ShortEventTypeName)}", typeof(String), 1, Resources.EventPropName_ShortEventTypeName, Resources.EventPropDescr_ShortEventTypeName),
            new(null, nameof(LoggerEvent.Tag), typeof(string), Resources.EventPropName_Tags, Resources.EventPropDescr_Tags),
            new(null, nameof(LoggerEvent.Frame), typeof(FrameEvent), Resources.EventPropName_Frame, Resources.EventPropDescr_Frame),
            new(null, nameof(LoggerEvent.Meta), typeof(MetaEvent), Resources.EventPropName_MetaEvent, Resources.EventPropDescr_MetaEvent),
            new(null, nameof(LoggerEvent.Busload), typeof(BusloadEvent), Resources.EventPropName_Busload, Resources.EventPropDescr_Busload),
            new(null, $"{nameof(LoggerEvent.FormattedData)}", typeof(string), 512, Resources.EventPropName_FormattedData, Resources.EventPropDescr_FormattedData)
        };


    /// <summary>
    /// Passes -1 as the maximum length. That is the same value the reflection path uses when a
    /// member has no `AdditionalTypeInfoAttribute`.
    /// </summary>
    public LoggerEventPropertyViewModel(string prefix, string name, Type type, string friendlyName, string description)
        : this(prefix, name, type, -1, friendlyName, description)
    {
    }

    public LoggerEventPropertyViewModel(string prefix, string name, Type type, int maxLength, string friendlyName, string description)
    {
        _prefix = prefix;
        _name = name;
        _friendlyName = friendlyName;
        _type = type;
        _dataType = MapTypeToDbType(type);
        _maxLength = maxLength;
        _description = description;
        // Children are reflected only when `Properties` is first read. Without this, building one
        // root would recursively reflect every nested type up front.
        _subProperties = new Lazy<LoggerEventPropertyViewModel[]>(() =>
        {
            // A root with no prefix and the name "Frame" gives its children the prefix "Frame". A
            // child named "SourceAddress" under it passes "Frame.SourceAddress" on to its own
            // children.
            string subPropPrefix = _prefix != null ? _prefix + "." + _name : name;
            // `IncludeProperty` receives this node's own prefix, not `subPropPrefix`. So for a
            // root `DateTime` node it sees null.
            IEnumerable<LoggerEventPropertyViewModel> properties =
                from p in _type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy)
                where IncludeProperty(_type, p, prefix)
                select new LoggerEventPropertyViewModel(subPropPrefix, p.Name, p.PropertyType, (Attribute.GetCustomAttribute(p, typeof(AdditionalTypeInfoAttribute)) as AdditionalTypeInfoAttribute)?.MaxLength ?? -1, GetFriendlyName(_type, p.Name), GetDescription(_type, p.Name));

            // Methods with `PropertyWithContextAttribute` appear under the attribute's
            // `PropertyName` and are typed by their return type. They skip the `IncludeProperty`
            // filter.
            IEnumerable<LoggerEventPropertyViewModel> methodsWithContext =
                from ma in _type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy).Select(m => (m, Attribute.GetCustomAttribute(m, typeof(PropertyWithContextAttribute)) as PropertyWithContextAttribute))
                where ma.Item2 != null
                select new LoggerEventPropertyViewModel(subPropPrefix, ma.Item2.PropertyName, ma.m.ReturnType, (Attribute.GetCustomAttribute(ma.m, typeof(AdditionalTypeInfoAttribute)) as AdditionalTypeInfoAttribute)?.MaxLength ?? -1, GetFriendlyName(_type, ma.Item2.PropertyName), GetDescription(_type, ma.Item2.PropertyName));

            // Properties and methods are merged without removing duplicates. If two entries share
            // a name, `FromPath` picks whichever sorts first.
            return properties.Concat(methodsWithContext).OrderBy(p => p.Name).ToArray();
        });

        // Nodes whose type derives from `LoggerEvent` start expanded.
        if (typeof(LoggerEvent).IsAssignableFrom(_type))
            _isExpanded = true;

    }

    /// <summary>
    /// Only exact type matches are mapped. Nullable types, enums such as `EventType` and every
    /// other type fall through to `DbType.String`.
    /// </summary>
    public static DbType MapTypeToDbType(System.Type type)
    {
        if (type == typeof(byte))
            return DbType.Byte;
        if (type == typeof(sbyte))
            return DbType.SByte;
        if (type == typeof(short))
            return DbType.Int16;
        if (type == typeof(ushort))
            return DbType.UInt16;
        if (type == typeof(int))
            return DbType.Int32;
        if (type == typeof(uint))
            return DbType.UInt32;
        if (type == typeof(long))
            return DbType.Int64;
        if (type == typeof(ulong))
            return DbType.UInt64;

        if (type == typeof(float))
            return DbType.Single;
        if (type == typeof(double))
            return DbType.Double;
        if (type == typeof(decimal))
            return DbType.Decimal;

        if (type == typeof(bool))
            return DbType.Boolean;

        if (type == typeof(string))
            return DbType.String;
        if (type == typeof(char))
            return DbType.StringFixedLength;

        if (type == typeof(Guid))
            return DbType.Guid;

        if (type == typeof(DateTime))
            return DbType.DateTime;
        if (type == typeof(DateTimeOffset))
            return DbType.DateTimeOffset;

        if (type == typeof(byte[]))
            return DbType.Binary;

        return DbType.String;


    }

    /// <summary>
    /// Tries to find a property in the properties hierarchy of the LoggerEventViewModel
    /// </summary>
    public static LoggerEventPropertyViewModel FromPath(string path)
    {
        // For example, "Frame.SourceAddress" matches the root "Frame" and then its child
        // "SourceAddress", which forces the lazy children of "Frame". "TagList" returns null
        // because it exists only among the filter roots. An empty path splits to one empty part,
        // matches nothing and returns null.
        string[] parts = path.Split('.');
        LoggerEventPropertyViewModel? propViewModel = RootsForColumns.FirstOrDefault(b => b.Name == parts[0]);
        if (propViewModel == null)
        {
            return null;
        }
        for (int i = 1; i < parts.Length; i++)
        { 
            propViewModel = propViewModel.Properties.FirstOrDefault(b => b.Name == parts[i]);
            if (propViewModel == null)
            {
                return null;
            }
        }
        return propViewModel;
    }


    /// <summary>
    /// Apart from the `Browsable` check, every rule tests `type`, the owning node's type, rather
    /// than the property's own type. A matching rule therefore hides all children of that node.
    /// </summary>
    private static bool IncludeProperty(Type type, PropertyInfo prop, string? prefix)
    {
        // Ignore all properties containing the Browsable attribute with a value of false
        if ((Attribute.GetCustomAttribute(prop, typeof(BrowsableAttribute)) as BrowsableAttribute) is { Browsable: false })
            return false;

        // This is a special case for string properties - strings have a string[] property called 'Chars'. We dont want to go to deep and show this
        if (type == typeof(string))
            return false;

        if (type == typeof(IReadOnlyList<string>))
            // No support for collections
            return false;

        if (type == typeof(TimeSpan))
            // no support for timespans
            return false;

        // A root `DateTime` such as `Timestamp` lists its properties except `Kind` and `Ticks`. A
        // `DateTime` found under a prefix, such as `Timestamp.Date`, lists none.
        if (type == typeof(DateTime))
        {
            if (prefix != null)
                // DateTime has a lot of properties we are not interested in, so filter out everything below the root DateTime
                return false;
            if (prop.Name == "Kind" || prop.Name == "Ticks")
                // These two properties are available as roots, so we do not need them as subproperties
                return false;
        }
        if (type.IsArray)
            // No support for arrays
            return false;
        
        // Applies to event nodes such as `Frame`, `Meta` and `Busload`. Members declared on
        // `LoggerEvent` itself are already roots, so they are dropped here.
        if (typeof(LoggerEvent).IsAssignableFrom(type))
        {
            if (prop.DeclaringType == typeof(LoggerEvent))
                // These properties are handled separately, because they are not assignable to the root property
                // (i.e. "Timestamp" is assignable to "Timestamp.Timestamp", "Timestamp.LocalTimestamp", etc., but not to "MetaEvent.Message"
            {
                return false;
            }

            if (prop.Name == "EventType" || prop.Name == "ShortEventTypeName")
                // These are string, and there is a specific ToString available
                return false;
        }

        return true;
    }


    /// <summary>
    /// Looks up the type-specific key first, such as "EventPropDescr_FrameEvent_SourceAddress",
    /// then the general "EventPropDescr_SourceAddress". If neither exists, it returns an empty
    /// string.
    /// </summary>
    private static string GetDescription(Type type, string propName)
    {
        return Resources.ResourceManager.GetString("EventPropDescr_" + type.Name + "_" + propName) ?? Resources.ResourceManager.GetString("EventPropDescr_" + propName) ?? "";
    }

    /// <summary>
    /// Uses the same two-step resource lookup as `GetDescription`. If no resource is found, the
    /// property name itself becomes the friendly name.
    /// </summary>
    private static string GetFriendlyName(Type type, string propName)
    {
        return Resources.ResourceManager.GetString("EventPropName_" + type.Name + "_" + propName) ?? Resources.ResourceManager.GetString("EventPropName_" + propName) ?? propName;
    }

    #region Items

    public string? Prefix
    {
        get
        {
            return _prefix;
        }
    }
    public string Name
    {
        get
        {
            return _name;
        }
    }

    public string FriendlyName => _friendlyName;

    /// <summary>
    /// A node's `Path` equals the `Prefix` given to its children. This is the dotted form
    /// `FromPath` accepts.
    /// </summary>
    public string Path
    {
        get
        {
            if (Prefix != null)
                return Prefix + "." + Name;
            else
                return Name;
        }
    }

    public string Description
    {
        get
        {
            return _description;
        }
    }

    public Type Type
    {
        get
        {
            return _type;
        }
    }

    public DbType DataType => _dataType;

    public int MaxLength => _maxLength;

    /// <summary>
    /// The first read runs the reflection. Later reads return the same array.
    /// </summary>
    public LoggerEventPropertyViewModel[] Properties
    {
        get
        {
            return _subProperties.Value;
        }
    }



    /// <summary>
    /// A friendly name "Source" with the name "SourceAddress" gives "Source (SourceAddress)". When
    /// the friendly name fell back to the name, the result differs only in case, so just the
    /// friendly name is shown.
    /// </summary>
    public override string ToString()
    {
        StringBuilder bld = new(FriendlyName);

        if (!Name.Equals(FriendlyName, StringComparison.CurrentCultureIgnoreCase))
        {
            bld.Append(" (");
            bld.Append(Name);
            bld.Append(")");
        }

        return bld.ToString();
    }

    #endregion

    #region Fields and backing fields
    private readonly string? _prefix;
    private readonly string _name;
    private readonly string _friendlyName;
    private readonly string _description;
    private readonly Type _type;
    private readonly DbType _dataType;
    private readonly int _maxLength;

    /// <summary>
    /// The toolkit generates the `IsExpanded` property from this field. It is preset to true for
    /// event-typed nodes in the constructor.
    /// </summary>
    [ObservableProperty]
    private bool _isExpanded;

    private readonly Lazy<LoggerEventPropertyViewModel[]> _subProperties;

    #endregion
}
