/*
 * Supplies attributes and converters that show resource-file text in the Xceed property grid.
 * Display names and descriptions are resolved when the attribute is built, and categories when
 * first read. Enum members use resource names of the form "EnumName_{type}_{member}", which the
 * converter and the items source share so that a chosen label converts back to its value. Missing
 * resources fall back to the key or member name.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Lorvinor.Recorder.RecorderUI.Properties;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

[AttributeUsage(AttributeTargets.All)]
class LocalizedDescriptionAttribute : DescriptionAttribute
{
	static string Localize(string key)
	{
		return Resources.ResourceManager.GetString(key, Resources.Culture) ?? key;
	}

	/// <summary>
	/// The text is fixed when the attribute instance is created, using Resources.Culture.
	/// </summary>
	public LocalizedDescriptionAttribute(string key) : base(Localize(key))
	{
	}
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
class LocalizedDisplayNameAttribute : DisplayNameAttribute
{
	static string Localize(string key)
	{
		return Resources.ResourceManager.GetString(key, Resources.Culture) ?? key;
	}

	public LocalizedDisplayNameAttribute(string key) : base(Localize(key))
	{
	}
}

[AttributeUsage(AttributeTargets.All)]
class LocalizedCategoryAttribute : CategoryAttribute
{
	public LocalizedCategoryAttribute(string key) : base(key)
	{
	}

	/// <summary>
	/// CategoryAttribute calls this when its Category is first read, passing the key given to the
	/// constructor.
	/// </summary>
	protected override string GetLocalizedString(string value)
	{
		return Resources.ResourceManager.GetString(value, Resources.Culture) ?? value;
	}
}

/// <summary>
/// Maps enum values to resource strings named "EnumName_" plus the type name, "_" and the member
/// name. Example: "EnumName_CytezaInterfaceMode_" followed by the member name.
/// </summary>
public class LocalizedEnumConverter : EnumConverter
{
	private readonly Type _enumType;

	public LocalizedEnumConverter(Type type) : base(type)
	{
		_enumType = type;
	}

	public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destType)
	{
		return destType == typeof(string);
	}

	public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type? destType)
	{
		if (value == null)
			return null;

		var s = Enum.GetName(_enumType, value);
		if (s != null)
		{
			// Uses the current UI culture rather than Resources.Culture. An undefined value, such
			// as a cast number, skips the lookup and prints as value.ToString().
			var r = Resources.ResourceManager.GetString("EnumName_" + _enumType.Name + "_" + s);
			if (r != null)
				return r;
		}

		return value.ToString();
	}

	public override bool CanConvertFrom(ITypeDescriptorContext? context, Type? srcType)
	{
		return srcType == typeof(string);
	}

	public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object? value)
	{
		if (value == null)
			return null;

		// Matches the localized label first, then falls back to parsing the member name, which
		// throws ArgumentException when neither matches.
		foreach (string t in Enum.GetNames(_enumType))
		{
			if (Resources.ResourceManager.GetString("EnumName_" + _enumType.Name + "_" + t) == (string) value)
				return Enum.Parse(_enumType, t);
		}

		return Enum.Parse(_enumType, (string) value);
	}
}

public class LocalizedEnumItemsSource<T> : Xceed.Wpf.Toolkit.PropertyGrid.Attributes.IItemsSource
{
	public Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ItemCollection GetValues()
	{
		var collection = new Xceed.Wpf.Toolkit.PropertyGrid.Attributes.ItemCollection();

		// Pairs each value with the same resource label the converter produces, so the grid's
		// selected text converts back through ConvertFrom.
		foreach (object item in Enum.GetValues(typeof(T)))
		{
			string? name = Enum.GetName(typeof(T), item);

			if (name != null)
			{
				string? localized = Resources.ResourceManager.GetString("EnumName_" + typeof(T).Name + "_" + name);
				if (localized != null)
					name = localized;
			}

			collection.Add(item, name);
		}

		return collection;
	}
}
