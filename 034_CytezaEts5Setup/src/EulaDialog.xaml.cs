/*
 * Shows the license agreement as RTF in a rich text box and can print it. On construction it
 * searches next to the running assembly for the agreement in the current UI language, walking from
 * specific to neutral cultures, and falls back to the EN file. Printing copies the displayed
 * content into a separate FlowDocument, fits that copy to the printable area the user's print
 * dialog reports, and writes it through XPS.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Xps;
using System.Printing;
using System.Windows.Documents;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace Cyteza.Ets5.Setup
{
    /// <summary>
    /// Interaction logic for EulaDialog.xaml
    /// </summary>
    public partial class EulaDialog : Window
    {
        /// <summary>
        /// Default constructor loads xaml dialog and EULA file.
        /// </summary>
        public EulaDialog()
        {
            // Must come first, because it creates EulaText, which LoadEulaFile fills.
            this.InitializeComponent();
            this.LoadEulaFile();
        }

        private void LoadEulaFile()
        {
            // load the license agreement form based on which language is installed 
            string entryDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The culture is narrowed step by step until a matching file is found. For example,
            // "de-CH" tries "… de-CH.rtf" and then its parent "de". Because "de" is neutral, the
            // loop then ends and the EN file is used.
            CultureInfo currentCulture = CultureInfo.CurrentUICulture;

            while (true)
            {
                string licenseFile = Path.Combine(entryDirectory, String.Format("Software License Agreement {0}.rtf", currentCulture.Name));
                if (File.Exists(licenseFile))
                {
                    this.LoadEulaFile(licenseFile);
                    return;
                }

                // The neutral culture has already been tried by this point, so stopping here skips
                // the parent cultures above it.
                if (currentCulture.IsNeutralCulture)
                {
                    break;
                }

                // special case Zh-Hans as well as Zh-Hant share the same Eula: language culture neutral code Zh
                if (currentCulture.Name.StartsWith("zh-", StringComparison.OrdinalIgnoreCase))
                    {
                        // Both zh-Hans and zh-Hant variants, for example "zh-TW", jump straight to
                        // "zh" and share that file.
                        currentCulture = new CultureInfo("zh");
                    }
                    else
                    {
                        currentCulture = currentCulture.Parent;
                    }
            }

            // Used only when no culture file matched. If this file is also missing, the text box
            // stays empty and no error is raised.
            string defaultLicenseFile = Path.Combine(entryDirectory, "Software License Agreement EN.rtf");
            if (File.Exists(defaultLicenseFile))
            {
                this.LoadEulaFile(defaultLicenseFile);
            }
        }

        /// <summary>
        /// Loading into a range that spans the whole document replaces any earlier content.
        /// FileShare.Read lets other readers open the file at the same time.
        /// </summary>
        private void LoadEulaFile(string path)
        {
            // read the file and set the the content of the EULA text box
            var range = new TextRange(this.EulaText.Document.ContentStart, this.EulaText.Document.ContentEnd);
            using (var licenseFile = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                range.Load(licenseFile, DataFormats.Rtf);
            }
        }

        /// <summary>
        /// The content is copied through a XAML stream into a new FlowDocument, so the page size,
        /// padding and column changes below affect only the printed copy and not the document shown
        /// on screen.
        /// </summary>
        private void PrintEula_Click(object sender, RoutedEventArgs e)
        {
            // This is somehow required for printing
            var contentSource = new MemoryStream();
            var range = new TextRange(this.EulaText.Document.ContentStart, this.EulaText.Document.ContentEnd);
            range.Save(contentSource, DataFormats.Xaml);
            contentSource.Position = 0;

            var printDocument = new FlowDocument();

            range = new TextRange(printDocument.ContentStart, printDocument.ContentEnd);
            range.Load(contentSource, DataFormats.Xaml);

            PrintDocumentImageableArea printableArea = null;
            // Opens the print dialog. The writer comes back null if the user cancels, and in that
            // case nothing is printed.
            XpsDocumentWriter xpsWriter = PrintQueue.CreateXpsDocumentWriter(ref printableArea);
            if (xpsWriter != null && printableArea != null)
            {
                DocumentPaginator paginator = ((IDocumentPaginatorSource)printDocument).DocumentPaginator;
                paginator.PageSize = new Size(printableArea.MediaSizeWidth, printableArea.MediaSizeHeight);
                Thickness pagePadding = printDocument.PagePadding;
                // Each side uses the larger of the document's own padding and the printer's
                // unprintable margin. For example, with a media width of 816, an origin of 48 and
                // an extent of 720, the right margin is 816 − (48 + 720) = 48.
                printDocument.PagePadding = new Thickness(
                    Math.Max(printableArea.OriginWidth, pagePadding.Left),
                    Math.Max(printableArea.OriginHeight, pagePadding.Top),
                    Math.Max(printableArea.MediaSizeWidth - (printableArea.OriginWidth + printableArea.ExtentWidth), pagePadding.Right),
                    Math.Max(printableArea.MediaSizeHeight - (printableArea.OriginHeight + printableArea.ExtentHeight), pagePadding.Bottom));

                // Makes the text run in one column across the full page width instead of several
                // narrow columns.
                printDocument.ColumnWidth = double.PositiveInfinity;

                xpsWriter.Write(paginator);
            }
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // close the dialog when the reader clicks done.
            this.Close();
        }
    }
}
