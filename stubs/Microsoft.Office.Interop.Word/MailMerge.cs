/*
 * STAND-IN for the word processor's mail merge (see Application.cs).
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    internal sealed class WordMailMerge : MailMerge
    {
        private const char Delimiter = ';';

        private readonly WordDocument _document;
        private string _dataSource;

        internal WordMailMerge(WordDocument document)
        {
            _document = document;
        }

        public WdMailMergeDestination Destination { get; set; }

        public void OpenDataSource(string Name, ref object Format, ref object ConfirmConversions, ref object ReadOnly, ref object LinkToSource, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Connection, ref object SQLStatement, ref object SQLStatement1, ref object OpenExclusive, ref object SubType)
        {
            if (!File.Exists(Name))
            {
                throw new FileNotFoundException("Data source not found", Name);
            }
            _dataSource = Name;
        }

        public void Execute(ref object Pause)
        {
            if (_dataSource == null)
            {
                throw new InvalidOperationException("The document has no data source");
            }
            if (Destination != WdMailMergeDestination.wdSendToNewDocument)
            {
                throw new NotSupportedException("The stand-in merges to a new document only");
            }
            string[] lines = File.ReadAllLines(_dataSource);
            string[] columns = lines[0].Split(Delimiter);
            var merged = new StringBuilder();
            foreach (string line in lines.Skip(1))
            {
                string[] values = line.Split(Delimiter);
                string label = _document.Text;
                for (int i = 0; i < columns.Length; i++)
                {
                    label = label.Replace("«" + columns[i] + "»", i < values.Length ? values[i] : string.Empty);
                }
                merged.AppendLine(label);
            }
            _document.AddNew(merged.ToString());
        }
    }
}
