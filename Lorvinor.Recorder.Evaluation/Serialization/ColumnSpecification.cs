/*
 * Exports of chosen columns: a column takes a property path of the events (e.g.
 * "Frame.SourceAddress"), an optional format, a caption and a database type. Text exports write
 * a caption line and one separated line per event; database exports write a table with one
 * column per specification. An unlicensed UI exports at most 10,000 rows to a database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.Core.Serialization;
using Lorvinor.Recorder.Core.Utilities;
using Lorvinor.Recorder.Engine.Sinks;

namespace Lorvinor.Recorder.Evaluation.Serialization
{
    public sealed class ColumnSpecification
    {
        public ColumnSpecification(string path, string format, string caption, DbType dataType)
        {
            Path = path;
            Format = format;
            Caption = caption;
            DataType = dataType;
        }

        public string Path { get; }
        public string Format { get; }
        public string Caption { get; set; }
        public DbType DataType { get; }
        public int MaxLength { get; set; } = -1;
        public bool IsNullable { get; set; } = true;

        public object GetValue(LoggerEvent ev) => ev.GetPropertyValue(Path, out _);

        public string GetText(LoggerEvent ev)
        {
            object value = GetValue(ev);
            if (value is IFormattable formattable && Format != null)
                return formattable.ToString(Format, CultureInfo.InvariantCulture);
            return value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? "";
        }
    }

    public class ConfigurableColumnsTextWriter : TextRecorderWriter
    {
        public ConfigurableColumnsTextWriter(string path, IServiceProvider serviceProvider, FileMode mode)
            : base(new FileStream(path, mode, FileAccess.Write, FileShare.Read), serviceProvider)
        {
        }

        /// <summary>Null writes the recording's own text lines.</summary>
        public ColumnSpecification[] Columns { get; set; }

        public char Separator { get; set; } = '\t';

        public override void OnOpen()
        {
            if (Columns == null)
                base.OnOpen();
            else
                Writer.WriteLine(string.Join(Separator.ToString(), Columns.Select(c => Quote(c.Caption))));
        }

        public override void Write(LoggerEvent ev)
        {
            if (Columns == null)
                base.Write(ev);
            else
                Writer.WriteLine(string.Join(Separator.ToString(), Columns.Select(c => Quote(c.GetText(ev)))));
        }

        /// <summary>Text holding the separator, a quote or a line break is quoted, quotes doubled.</summary>
        private string Quote(string text)
        {
            text ??= "";
            return text.IndexOfAny(new[] { Separator, '"', '\r', '\n' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
        }
    }

    public sealed class ConfigurableColumnsDatabaseWriter : IDisposable
    {
        public const int UnlicensedRowLimit = 10000;

        private readonly RecorderDatabaseWriter _writer;
        private readonly Func<LoggerEvent, bool> _filter;
        private readonly IServiceProvider _serviceProvider;
        private long _rows;

        public ConfigurableColumnsDatabaseWriter(DbProvider provider, string connectionString, string tableName, ColumnSpecification[] columns, Func<LoggerEvent, bool> filter, IServiceProvider serviceProvider)
        {
            var factory = provider.Factory ?? throw new NotSupportedException("The provider " + provider.Provider + " has no factory");
            var databaseColumns = columns.Select(c => new DatabaseColumn(c.Path, c.DataType, c.MaxLength, c.IsNullable, c.GetValue)).ToList();
            _writer = new RecorderDatabaseWriter(factory, connectionString, tableName, databaseColumns);
            _filter = filter;
            _serviceProvider = serviceProvider;
        }

        public void Open(Func<string> getPassword) => _writer.Open(getPassword);

        /// <summary>The rows written are committed when the returned transaction is disposed.</summary>
        public WriteTransaction BeginWrite() => new(_writer.BeginWrite());

        /// <summary>Writes an event the filter takes; throws NotLicensedException past the unlicensed row limit.</summary>
        public void Write(WriteTransaction transaction, LoggerEvent ev)
        {
            if (_filter != null && !_filter(ev))
                return;
            if (_rows >= UnlicensedRowLimit && !Licensing.IsComponentLicensed("RECORDER"))
                throw new NotLicensedException("Unlicensed exports are limited to " + UnlicensedRowLimit + " rows");
            ev.ServiceProvider ??= _serviceProvider;
            _writer.Write(transaction.Transaction, ev);
            _rows++;
        }

        public void Dispose() => _writer.Dispose();

        public sealed class WriteTransaction : IDisposable
        {
            internal WriteTransaction(System.Data.Common.DbTransaction transaction)
            {
                Transaction = transaction;
            }

            internal System.Data.Common.DbTransaction Transaction { get; }

            public void Dispose()
            {
                Transaction.Commit();
                Transaction.Dispose();
            }
        }
    }
}
