/*
 * Describes one database provider for selection lists: a localized label and an icon path derived
 * from its enum key, plus the matching ADO.NET connection-string builder and factory.
 */
using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using Lorvinor.Recorder.Core.Serialization;
using Lorvinor.Recorder.RecorderUI.Properties;
using Microsoft.Data.Sqlite;
using MySql.Data.MySqlClient;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class DatabaseProviderViewModel
{
	private readonly DbProvider _provider;

	public DbProvider Provider => _provider;
	public DatabaseProvider Key => _provider.Provider;
	/// <summary>
	/// Looks up "EnumName_DatabaseProvider_" plus the key name, and falls back to the bare enum
	/// name when no such resource exists.
	/// </summary>
	public string Text => Resources.ResourceManager.GetString("EnumName_DatabaseProvider_" + Key) ?? Key.ToString();
	public string Icon => "/Resources/DatabaseProvider_" + Key + ".png";

	public DatabaseProviderViewModel(DbProvider provider)
	{
		_provider = provider;
	}

	/// <summary>
	/// Custom yields null. OleDb on a system other than Windows falls to the default arm and throws
	/// ArgumentOutOfRangeException, whereas DbProviderFactory returns null for the same case.
	/// </summary>
	public DbConnectionStringBuilder? CreateConnectionStringBuilder() => Key switch
	{
		DatabaseProvider.MySql => new MySqlConnectionStringBuilder(),
		DatabaseProvider.MicrosoftSqlServer => new SqlConnectionStringBuilder(),
		DatabaseProvider.OleDb when OperatingSystem.IsWindows() => new OleDbConnectionStringBuilder(),
		DatabaseProvider.Odbc => new OdbcConnectionStringBuilder(),
		DatabaseProvider.Custom => null,
		DatabaseProvider.SqlLite => new SqliteConnectionStringBuilder(),
		_ => throw new ArgumentOutOfRangeException()
	};

	public DbProviderFactory? DbProviderFactory => Key switch
	{
		DatabaseProvider.MySql => MySqlClientFactory.Instance,
		DatabaseProvider.MicrosoftSqlServer => SqlClientFactory.Instance,
		DatabaseProvider.OleDb when OperatingSystem.IsWindows() => OleDbFactory.Instance,
		DatabaseProvider.Odbc => OdbcFactory.Instance,
		DatabaseProvider.Custom => null,
		DatabaseProvider.SqlLite => SqliteFactory.Instance,
		_ => null
	};
}
