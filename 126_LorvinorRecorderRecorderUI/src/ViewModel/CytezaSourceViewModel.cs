/*
 * Presents a CYTEZA source configuration in the property grid. Interface mode and busload
 * reporting go straight to the configuration, while the connection string is parsed once into a
 * builder wrapped by a type-specific connection view model. Edits made through that wrapper raise
 * PropertyChanged, which this view model turns into a rewrite of the configuration's connection
 * string and a Connection change notification.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using Lorvinor.Recorder.Engine.Sources;
using Lorvinor.Recorder.RecorderUI.Properties;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

/// <summary>
/// Exposes a CYTEZA source configuration, choosing a connection editor from the "Type" key of its
/// connection string.
/// </summary>
public class CytezaSourceViewModel : SourceViewModel
{
	private readonly CytezaConnectionViewModel _connection;

	[Browsable(true)]
	[LocalizedDisplayName(nameof(Resources.PropName_Source_ConnectionString))]
	[LocalizedDescription(nameof(Resources.PropDesc_Source_ConnectionString))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public CytezaConnectionViewModel Connection => _connection;

	[Browsable(false)]
	protected CytezaSourceConfiguration Source => (CytezaSourceConfiguration) base.Source;

	[LocalizedDisplayName(nameof(Resources.PropName_Source_InterfaceMode))]
	[LocalizedDescription(nameof(Resources.PropDesc_Source_InterfaceMode))]
	[TypeConverter(typeof(LocalizedEnumConverter))]
	[ItemsSource(typeof(LocalizedEnumItemsSource<CytezaInterfaceMode>))]
	public CytezaInterfaceMode InterfaceMode
	{
		set
		{
			if (value != Source.InterfaceMode)
			{
				Source.InterfaceMode = value;
				OnPropertyChanged(nameof(InterfaceMode));
			}
		}
		get => Source.InterfaceMode;
	}

	/// <summary>
	/// Comes from the connection wrapper, so a tunneling source shows its host address and the
	/// others show their Type value.
	/// </summary>
	[Browsable(false)]
	public override string? ShortConnectionString => _connection?.ShortConnectionString;

	[LocalizedDisplayName(nameof(Resources.PropName_Source_ReportBusload))]
	[LocalizedDescription(nameof(Resources.PropDesc_Source_ReportBusload))]
	public TimeSpan ReportBusload
	{
		set
		{
			if (value != Source.ReportBusload)
			{
				Source.ReportBusload = value;
				OnPropertyChanged(nameof(ReportBusload));
			}
		}
		get => Source.ReportBusload;
	}

	internal CytezaSourceViewModel(CytezaSourceConfiguration source) : base(source)
	{
		// Store the connection string in a builder for easier editing from the GUI.
		// Use a readonly member variable because an editor usually is bound to one instance for its complete lifetime.
		var connectionStringBuilder = new DbConnectionStringBuilder { ConnectionString = source.ConnectionString };
		// A missing key or a non-string value gives null and so the plain wrapper below. The
		// builder's key lookup ignores case, but the switch matches type values exactly, so "usb"
		// gets no USB editor.
		var type = connectionStringBuilder.TryGetValue("Type", out var typeValue) ? typeValue as string : null;

		_connection = type switch
		{
			"USB" => new CytezaUsbConnectionViewModel(connectionStringBuilder),
			"CytezaIpTunneling" or "IpTunneling" => new CytezaTunnelingConnectionViewModel(connectionStringBuilder),
			"CytezaIpRouting" or "IpRouting" => new CytezaRoutingConnectionViewModel(connectionStringBuilder),
			_ => new CytezaConnectionViewModel(connectionStringBuilder)
		};

		// The whole builder is serialized back on every change, so keys that no typed property
		// exposes are kept as parsed.
		_connection.PropertyChanged += (_, _) =>
		{
			Source.ConnectionString = _connection.ConnectionStringBuilder.ToString();
			OnPropertyChanged(nameof(Connection));
		};
	}
}
