// Stand-in for Microsoft Word, which these machines lack: only the members that the converters
// call, with the export done by FixedFormatExport.
namespace Microsoft.Office.Interop.Word
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The application is its own Documents collection.
    /// </summary>
    internal class ApplicationClass : Application, Documents
    {
        private readonly List<Document> documents = new List<Document>();

        public Documents Documents
        {
            get { return this; }
        }

        public Document ActiveDocument
        {
            get { return documents[documents.Count - 1]; }
        }

        /// <summary>
        /// The new document is based on the Template file, which is never written.
        /// </summary>
        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            documents.Add(new DocumentClass((string)Template));
            return ActiveDocument;
        }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            documents.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return documents.GetEnumerator();
        }
    }

    internal class DocumentClass : Document
    {
        private readonly string templatePath;

        public DocumentClass(string templatePath)
        {
            this.templatePath = templatePath;
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }

        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport, WdExportOptimizeFor OptimizeFor, WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps, bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, ref object FixedFormatExtClassPtr)
        {
            FixedFormatExport.Run(templatePath, OutputFileName, ExportFormat == WdExportFormat.wdExportFormatXPS);
        }
    }
}
