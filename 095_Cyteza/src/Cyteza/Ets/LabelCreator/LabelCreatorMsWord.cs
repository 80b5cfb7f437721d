/*
 * Produces labels in Word by mail merge. The constructor fixes a CSV path under the user's local
 * application data and creates a DataSourceCreator for it. Run starts a hidden Word instance,
 * opens a new document from the template, writes the CSV, attaches it as the merge data source,
 * merges into a new document and closes the template document. The steps must run in that order:
 * the file has to exist before OpenDataSource reads it, and the merge needs the attached source.
 * The finally block makes Word visible and releases the COM references even when a step throws.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using _Word = Microsoft.Office.Interop.Word;
using System;
using System.IO;
using System.Threading;

namespace Cyteza.Ets.LabelCreator
{
    public class LabelCreatorMsWord : LabelCreatorBase
    {
        private _Word.Application _wordApplication;

        private _Word.Document _wordDocument;

        private DataSourceCreator _dataSourceCreator;

        private string _dataSourcePath;

        private string _labelCreatorWorkingDirectory;

        public LabelCreatorMsWord(LabelCollection labels, string templatePath, int count, int offset, bool isMultiSelect) :
            base(labels, templatePath, isMultiSelect)
        {
            // A fixed per-user folder, so every run overwrites the same DataSource.csv.
            _labelCreatorWorkingDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CYTEZA\\ETS4\\v4.0\\Label Creator\\");
            _dataSourcePath = Path.Combine(_labelCreatorWorkingDirectory, "DataSource\\DataSource.csv");
            if (!Directory.Exists(Path.GetDirectoryName(_dataSourcePath)))
            {
                // CreateDirectory also creates any missing parent folders of the DataSource
                // folder.
                Directory.CreateDirectory(Path.GetDirectoryName(_dataSourcePath));
            }
            _dataSourceCreator = new DataSourceCreator(_dataSourcePath, count, offset);
        }

        public override void Run()
        {
            // Empty input fails before Word is started.
            if (Labels == null || Labels.Count == 0)
            {
                throw new ArgumentException("No labels to send to MS Word");
            }

            // Boxed because Documents.Add takes its arguments as ref object.
            object templatePathObject = TemplatePath;
            try
            {
                _wordApplication = new _Word.Application();
                // new in Ets 4.0 parallel opened powerpoint could not be started and was frozen
                _wordApplication.Visible = false;
                _wordDocument = _wordApplication.Documents.Add(ref templatePathObject);
                _wordDocument.Select();

                CreateDataSourceFile();
                AssociateDataSource(_dataSourcePath);
                MergeDataSourceAndTarget();

                // Brings Word, holding the merged output, to the foreground.
                _wordApplication.Activate();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Makes sure a Word instance started here is not left running hidden, whether Run
                // succeeds or throws.
                if (_wordApplication != null && !_wordApplication.Visible)
                {
                    _wordApplication.Visible = true;
                }

                // all modern version of office require a FinalReleaseComObject
                if (_wordDocument != null && Marshal.IsComObject(_wordDocument))
                {
                    // Releases the runtime's references to the COM objects. Word is not quit, so
                    // the merged document stays open.
                    Marshal.FinalReleaseComObject(_wordDocument);
                }
                if (_wordApplication != null && Marshal.IsComObject(_wordApplication))
                {
                    Marshal.FinalReleaseComObject(_wordApplication);
                }
                // Cleared so that no later use touches the released wrappers.
                _wordDocument = null;
                _wordApplication = null;
            }
        }

        /// <summary>
        /// default merge
        /// </summary>
        private void MergeDataSourceAndTarget()
        {
            // Run has already set Visible to false, so this branch runs only if Word became
            // visible in the meantime; it then hides it and waits two seconds.
            if (_wordApplication.Visible)
            {
                _wordApplication.Visible = false;
                Thread.Sleep(new TimeSpan(0, 0, 0, 2));
            }

            // The merge result goes to a new document instead of a printer, fax or email.
            _wordDocument.MailMerge.Destination = _Word.WdMailMergeDestination.wdSendToNewDocument;
            object applyToAll = true;
            // applyToAll is passed as Execute's Pause argument.
            _wordDocument.MailMerge.Execute(ref applyToAll);

            // Updates the fields of Word's active document, not those of _wordDocument.
            _wordApplication.ActiveDocument.Fields.Update();
            // prevent save dialogue
            _wordDocument.Saved = true;
            // Missing.Value leaves each optional Close argument at Word's default. Close is called
            // through _Document, which declares it.
            object missing = System.Reflection.Missing.Value;
            ((_Word._Document)_wordDocument).Close(ref missing, ref missing, ref missing);
            _wordApplication.Visible = true;
        }

        private void CreateDataSourceFile()
        {
            // A single selection is sorted by address; a multi-selection keeps the collection's
            // order.
            if (IsMultiSelect == false)
            {
                Labels.Sort();
            }
            _dataSourceCreator.Create(Labels);
        }

        private void AssociateDataSource(string filePath)
        {
            object missingValue = Missing.Value;
            // Only the file name is given; Missing.Value fills each of the fifteen optional
            // parameters.
            _wordDocument.MailMerge.OpenDataSource(filePath, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue);
        }
    }
}
