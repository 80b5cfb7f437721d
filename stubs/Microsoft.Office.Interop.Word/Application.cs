/*
 * STAND-IN for the word processor (Microsoft Word, a host program that cannot be had here): the
 * application and document objects the label creator (095) drives through Word's automation
 * interfaces, whose declarations 095 carries (Documents, _Document, MailMerge, Fields). A document
 * is plain text; a template's merge fields are written «FieldName». A mail merge to a new document
 * reads the data source (the label creator's CSV: header line, ';' between values) and adds one
 * copy of the template per record, its fields filled, to a new active document.
 * These files are compiled into 095's assembly beside its declarations (they implement them).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        private readonly WordDocuments _documents;

        public Application()
        {
            _documents = new WordDocuments(this);
            LastStarted = this;
        }

        /// <summary>The application started last (what the user sees on the screen).</summary>
        public static Application LastStarted { get; private set; }

        public bool Visible { get; set; }

        public Documents Documents => _documents;

        public Document ActiveDocument { get; internal set; }

        /// <summary>The text of each open document.</summary>
        public IEnumerable<string> OpenDocumentTexts => _documents.Open.Select(document => document.Text);

        /// <summary>Brings the application to the front: the stand-in has no screen.</summary>
        public void Activate()
        {
        }
    }

    /// <summary>A document of the word processor.</summary>
    public interface Document : _Document
    {
        /// <summary>The document's text.</summary>
        string Text { get; set; }
    }

    internal sealed class WordDocuments : Documents
    {
        private readonly Application _application;

        internal WordDocuments(Application application)
        {
            _application = application;
        }

        internal List<Document> Open { get; } = new List<Document>();

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            var template = Template as string;
            var document = new WordDocument(_application, string.IsNullOrEmpty(template) ? string.Empty : File.ReadAllText(template));
            Open.Add(document);
            _application.ActiveDocument = document;
            return document;
        }

        public IEnumerator GetEnumerator() => Open.GetEnumerator();
    }

    internal sealed class WordDocument : Document
    {
        private readonly Application _application;

        internal WordDocument(Application application, string text)
        {
            _application = application;
            Text = text;
            MailMerge = new WordMailMerge(this);
            Fields = new WordFields();
        }

        public string Text { get; set; }

        public Fields Fields { get; }

        public MailMerge MailMerge { get; }

        public bool Saved { get; set; }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            ((WordDocuments)_application.Documents).Open.Remove(this);
            if (_application.ActiveDocument == this)
            {
                _application.ActiveDocument = null;
                foreach (Document open in _application.Documents)
                {
                    _application.ActiveDocument = open;
                }
            }
        }

        /// <summary>Selects the document's content on the screen: the stand-in has none.</summary>
        public void Select()
        {
        }

        /// <summary>A new document, added to the application and made its active one.</summary>
        internal Document AddNew(string text)
        {
            object missing = System.Reflection.Missing.Value;
            Document document = _application.Documents.Add(ref missing, ref missing, ref missing, ref missing);
            document.Text = text;
            return document;
        }
    }

    /// <summary>The document's fields: plain text has none left to update.</summary>
    internal sealed class WordFields : Fields
    {
        public int Update() => 0;

        public IEnumerator GetEnumerator() => new object[0].GetEnumerator();
    }
}
