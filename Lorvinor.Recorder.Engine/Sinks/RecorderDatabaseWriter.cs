/*
 * Writes events into a database table through any ADO.NET provider: creates the table when it is
 * missing, then inserts one row per event with parameters. The columns are given by the caller
 * (the database sink's default columns, or the columns chosen for an export).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.Core.Serialization;

namespace Lorvinor.Recorder.Engine.Sinks
{
    public sealed class DatabaseColumn
    {
        public DatabaseColumn(string name, DbType dataType, int maxLength, bool isNullable, Func<LoggerEvent, object> value)
        {
            Name = Regex.Replace(name, "[^A-Za-z0-9_]", "_");
            DataType = dataType;
            MaxLength = maxLength;
            IsNullable = isNullable;
            Value = value;
        }

        public string Name { get; }
        public DbType DataType { get; }
        public int MaxLength { get; }
        public bool IsNullable { get; }
        public Func<LoggerEvent, object> Value { get; }
    }

    public class RecorderDatabaseWriter : IDisposable
    {
        public static readonly IReadOnlyList<DatabaseColumn> DefaultColumns = new[]
        {
            new DatabaseColumn("Timestamp", DbType.DateTime, -1, false, e => e.Timestamp),
            new DatabaseColumn("EventType", DbType.String, 1, false, e => e.ShortEventTypeName),
            new DatabaseColumn("Interface", DbType.String, 50, false, e => e.Interface),
            new DatabaseColumn("SourceAddress", DbType.String, 20, true, e => e.Frame?.SourceAddress.ToString()),
            new DatabaseColumn("DestinationAddress", DbType.String, 20, true, e => e.Frame?.DestinationAddress.ToString()),
            new DatabaseColumn("Service", DbType.String, 50, true, e => e.Frame?.Apci.ToString()),
            new DatabaseColumn("Value", DbType.String, 255, true, e => e.Frame?.FormattedValue),
            new DatabaseColumn("Data", DbType.String, 512, false, e => e.FormattedData),
        };

        private readonly DbProviderFactory _factory;
        private readonly string _connectionString;
        private readonly IReadOnlyList<DatabaseColumn> _columns;
        private readonly char _parameterPrefix;
        private DbConnection _connection;

        public RecorderDatabaseWriter(DbProviderFactory factory, string connectionString, string tableName, IReadOnlyList<DatabaseColumn> columns)
        {
            if (!Regex.IsMatch(tableName ?? "", "^[A-Za-z_][A-Za-z0-9_]*$"))
                throw new ArgumentException("Invalid table name: " + tableName, nameof(tableName));
            _factory = factory;
            _connectionString = connectionString;
            TableName = tableName;
            _columns = columns;
            string factoryName = factory.GetType().Name;
            _parameterPrefix = factoryName.StartsWith("Odbc") || factoryName.StartsWith("OleDb") ? '?' : '@';
        }

        public string TableName { get; }

        public static DbProviderFactory GetDbProviderFactory(string providerTypeName, string providerAssemblyName)
            => DbProvider.GetFactory(providerTypeName, providerAssemblyName);

        /// <summary>Opens the connection; when it fails for want of a password, asks <paramref name="getPassword"/> once.</summary>
        public void Open(Func<string> getPassword = null)
        {
            var builder = _factory.CreateConnectionStringBuilder() ?? new DbConnectionStringBuilder();
            builder.ConnectionString = _connectionString;
            try
            {
                _connection = Connect(builder.ConnectionString);
            }
            catch (DbException) when (getPassword != null && !builder.ContainsKey("Password"))
            {
                string password = getPassword();
                if (password == null)
                    throw;
                builder["Password"] = password;
                _connection = Connect(builder.ConnectionString);
            }
            EnsureTable();
        }

        private DbConnection Connect(string connectionString)
        {
            var connection = _factory.CreateConnection();
            connection.ConnectionString = connectionString;
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }

        private void EnsureTable()
        {
            try
            {
                using var probe = _connection.CreateCommand();
                probe.CommandText = $"SELECT COUNT(*) FROM {TableName} WHERE 1=0";
                probe.ExecuteScalar();
                return;
            }
            catch (DbException)
            {
                // no such table yet
            }
            using var create = _connection.CreateCommand();
            create.CommandText = $"CREATE TABLE {TableName} ({string.Join(", ", _columns.Select(c => c.Name + " " + SqlType(c) + (c.IsNullable ? " NULL" : " NOT NULL")))})";
            create.ExecuteNonQuery();
        }

        private static string SqlType(DatabaseColumn c) => c.DataType switch
        {
            DbType.DateTime or DbType.DateTime2 or DbType.DateTimeOffset or DbType.Date => "DATETIME",
            DbType.Byte or DbType.SByte or DbType.Int16 or DbType.UInt16 or DbType.Int32 or DbType.Boolean => "INTEGER",
            DbType.UInt32 or DbType.Int64 or DbType.UInt64 => "BIGINT",
            DbType.Single or DbType.Double or DbType.Decimal => "FLOAT",
            _ => "VARCHAR(" + (c.MaxLength > 0 ? c.MaxLength : 1024) + ")",
        };

        public DbTransaction BeginWrite() => (_connection ?? throw new InvalidOperationException("Not open")).BeginTransaction();

        public virtual void Write(DbTransaction transaction, LoggerEvent ev)
        {
            using var insert = _connection.CreateCommand();
            insert.Transaction = transaction;
            var names = new List<string>();
            for (int i = 0; i < _columns.Count; i++)
            {
                var column = _columns[i];
                var parameter = insert.CreateParameter();
                parameter.ParameterName = _parameterPrefix == '@' ? "@p" + i : "p" + i;
                parameter.Value = ToDbValue(column, column.Value(ev));
                insert.Parameters.Add(parameter);
                names.Add(_parameterPrefix == '@' ? parameter.ParameterName : "?");
            }
            insert.CommandText = $"INSERT INTO {TableName} ({string.Join(", ", _columns.Select(c => c.Name))}) VALUES ({string.Join(", ", names)})";
            insert.ExecuteNonQuery();
        }

        private static object ToDbValue(DatabaseColumn column, object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is bool b)
                return b ? 1 : 0;
            if (column.DataType == DbType.String || value is Enum || !(value is IConvertible))
            {
                string text = value is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss.fff") : value.ToString();
                return column.MaxLength > 0 && text.Length > column.MaxLength ? text.Substring(0, column.MaxLength) : text;
            }
            return value;
        }

        public void Dispose() => _connection?.Dispose();
    }
}
