/*
 * Binds a database sink configuration to the property grid. Choosing a provider writes the factory
 * type and assembly names into the configuration, then builds a provider-specific
 * connection-string builder and stores its text back, so the two stay in step. The constructor
 * picks the provider from the stored type name. That is the only time a stored connection string
 * is parsed into the new builder; later provider switches start from an empty builder.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data.SqlClient;
using Lorvinor.Recorder.Core.Serialization;
using Lorvinor.Recorder.Engine.Sinks;
using Lorvinor.Recorder.RecorderUI.Properties;
using Microsoft.Data.Sqlite;
using MySql.Data.MySqlClient;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class DatabaseSinkViewModel : SinkViewModel
{
	/// <summary>
	/// Null until Provider is first assigned; that null state marks the first assignment as loading
	/// rather than switching.
	/// </summary>
	private DbConnectionStringBuilder? _connectionStringBuilder;
	private DatabaseProvider _provider = DatabaseProvider.SqlLite;

	protected DatabaseSinkConfiguration Sink => (DatabaseSinkConfiguration)base.Sink;

	public override string Type => Resources.SinkType_Database;

	[LocalizedDisplayName(nameof(Resources.PropName_Sink_DatabaseProvider))]
	[LocalizedDescription(nameof(Resources.PropDesc_Sink_DatabaseProvider))]
	[TypeConverter(typeof(LocalizedEnumConverter))]
	[ItemsSource(typeof(LocalizedEnumItemsSource<DatabaseProvider>))]
	public DatabaseProvider Provider
	{
		set
		{
			// The null check lets the constructor's first assignment run even when the value
			// equals the SqlLite default.
			if (value != _provider || _connectionStringBuilder == null)
			{
				_provider = value;

				OnPropertyChanged(nameof(Provider));

				// Only these three providers are accepted. Any other value throws here, after
				// _provider is updated and the change is raised.
				switch (value)
				{
					case DatabaseProvider.MicrosoftSqlServer:
						Sink.ProviderTypeName = typeof(SqlClientFactory).FullName;
						Sink.ProviderAssemblyName = typeof(SqlClientFactory).Assembly.GetName().Name;
						break;

					case DatabaseProvider.MySql:
						Sink.ProviderTypeName = typeof(MySqlClientFactory).FullName;
						Sink.ProviderAssemblyName = typeof(MySqlClientFactory).Assembly.GetName().Name;
						break;
					
					case DatabaseProvider.SqlLite:
						Sink.ProviderTypeName = typeof(SqliteFactory).FullName;
						Sink.ProviderAssemblyName = typeof(SqliteFactory).Assembly.GetName().Name;
						break;
						
					default:
						// Necessary because compiler is unable to check whether all enum values are handled and whether a default assignment is necessary
						throw new ArgumentOutOfRangeException(nameof(value), value, null);
				}

				// This generic builder is kept if the factory lookup throws. A factory whose
				// CreateConnectionStringBuilder returns null leaves this variable null, which the
				// null checks below handle.
				DbConnectionStringBuilder connectionStringBuilder = new();

				if (!string.IsNullOrEmpty(Sink.ProviderTypeName))
				{
					try
					{
						var factory = RecorderDatabaseWriter.GetDbProviderFactory(Sink.ProviderTypeName, Sink.ProviderAssemblyName);
						connectionStringBuilder = factory.CreateConnectionStringBuilder();
					}
					catch (Exception)
					{
						// Connector for this database not available, using generic connection string builder
					}
				}

				// Only the stored string of a sink being loaded is read into the new builder.
				if (connectionStringBuilder != null && _connectionStringBuilder == null)
				{
					connectionStringBuilder.ConnectionString = Sink.ConnectionString;
				}

				_connectionStringBuilder = connectionStringBuilder;
				// Example: switching from SqlLite to MySql after loading gives an empty MySQL
				// builder, so the stored connection string becomes empty.
				Sink.ConnectionString = _connectionStringBuilder?.ConnectionString ?? "";

				OnPropertyChanged(nameof(ConnectionString));
			}
		}

		get => _provider;
	}

	[LocalizedDisplayName(nameof(Resources.PropName_Sink_ConnectionString))]
	[LocalizedDescription(nameof(Resources.PropDesc_Sink_ConnectionString))]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[ReadOnly(true)]
	public DbConnectionStringBuilder? ConnectionString
	{
		set
		{
			// Compares references, so assigning the same builder instance does nothing. The sink
			// string is rewritten only when a different builder is assigned or the provider
			// changes.
			if (value != ConnectionString)
			{
				_connectionStringBuilder = value;
				Sink.ConnectionString = value?.ToString() ?? "";
				OnPropertyChanged(nameof(ConnectionString));
			}
		}
		get => _connectionStringBuilder;
	}

	[LocalizedDisplayName(nameof(Resources.PropName_Sink_TableName))]
	[LocalizedDescription(nameof(Resources.PropDesc_Sink_TableName))]
	public string? TableName
	{
		set
		{
			if (value != TableName)
			{
				Sink.TableName = value;
				OnPropertyChanged(nameof(TableName));
			}
		}
		get => Sink.TableName;
	}

	[LocalizedDisplayName(nameof(Resources.PropName_Sink_FlushPeriod))]
	[LocalizedDescription(nameof(Resources.PropDesc_Sink_FlushPeriod))]
	public TimeSpan FlushPeriod
	{
		set
		{
			if (value != FlushPeriod)
			{
				Sink.FlushPeriod = value;
				OnPropertyChanged(nameof(FlushPeriod));
			}
		}
		get => Sink.FlushPeriod;
	}

	public DatabaseSinkViewModel(DatabaseSinkConfiguration sink) : base(sink)
	{
		// Set default value to SqLite for securely saving settings.
		// Upon loading settings the actual database provider is set for an existing database configuration.
		if (sink.ProviderTypeName == typeof(SqliteFactory).FullName)
		{
			Provider = DatabaseProvider.SqlLite;
		}
		else if (sink.ProviderTypeName == typeof(MySqlClientFactory).FullName)
		{
			Provider = DatabaseProvider.MySql;
		}
		else if (sink.ProviderTypeName == typeof(SqlClientFactory).FullName)
		{
			Provider = DatabaseProvider.MicrosoftSqlServer;
		}
	}
}
