/*
 * Database providers the recorder can write to, and how each provider's ADO.NET factory is found
 * (by type and assembly name; the factory's static Instance field).
 */
using System;
using System.Data.Common;
using System.Reflection;

namespace Lorvinor.Recorder.Core.Serialization
{
    public enum DatabaseProvider
    {
        None,
        SqlLite,
        MySql,
        MicrosoftSqlServer,
        Odbc,
        OleDb,
        Custom,
    }

    public sealed class DbProvider
    {
        private DbProvider(DatabaseProvider provider, string factoryTypeName, string assemblyName)
        {
            Provider = provider;
            FactoryTypeName = factoryTypeName;
            AssemblyName = assemblyName;
        }

        public DatabaseProvider Provider { get; }

        public string FactoryTypeName { get; }

        public string AssemblyName { get; }

        /// <summary>Null for a custom provider, which names its factory itself.</summary>
        public DbProviderFactory Factory => FactoryTypeName == null ? null : GetFactory(FactoryTypeName, AssemblyName);

        /// <summary>Throws when the provider's connector cannot be loaded on this machine.</summary>
        public static DbProvider FromProviderType(DatabaseProvider provider)
        {
            var result = provider switch
            {
                DatabaseProvider.SqlLite => new DbProvider(provider, "Microsoft.Data.Sqlite.SqliteFactory", "Microsoft.Data.Sqlite"),
                DatabaseProvider.MySql => new DbProvider(provider, "MySql.Data.MySqlClient.MySqlClientFactory", "MySql.Data"),
                DatabaseProvider.MicrosoftSqlServer => new DbProvider(provider, "System.Data.SqlClient.SqlClientFactory", "System.Data"),
                DatabaseProvider.Odbc => new DbProvider(provider, "System.Data.Odbc.OdbcFactory", "System.Data"),
                DatabaseProvider.OleDb => new DbProvider(provider, "System.Data.OleDb.OleDbFactory", "System.Data"),
                DatabaseProvider.Custom => new DbProvider(provider, null, null),
                _ => throw new ArgumentOutOfRangeException(nameof(provider)),
            };
            _ = result.Factory;
            return result;
        }

        public static DbProviderFactory GetFactory(string typeName, string assemblyName)
        {
            Assembly assembly = string.IsNullOrEmpty(assemblyName) || assemblyName == "System.Data"
                ? typeof(DbProviderFactory).Assembly
                : Assembly.Load(assemblyName);
            Type type = assembly.GetType(typeName, true);
            var field = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static)
                ?? throw new InvalidOperationException(typeName + " is no provider factory");
            return (DbProviderFactory)field.GetValue(null);
        }
    }
}
