/*
 * Turns Word, Excel and PowerPoint files into XPS, and Office, PDF or XPS files into one PNG per
 * page. ToXps chooses an application by lower-cased extension; each helper starts its own Office
 * instance over COM, exports XPS beside the source, and in finally closes the file, quits and
 * forces a collection. ToImage renders PDFs with the PDF library and XPS files with WPF, and sends
 * any other file through ToXps first. The only shared state is the three static extension lists.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;
using O2S.Components.PDFRender4NET;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
namespace RENVORA.Cvtor
{

    public class Cvtor
    {
        #region convertToXps
        /// <summary>
        /// The result is the source path with its extension swapped, e.g. "report.docx" gives
        /// "report.xps" in the same folder. A missing source returns null before any extension is
        /// checked.
        /// </summary>
        public static string ToXps(string sourceFilePath){
            if (File.Exists(sourceFilePath)){
                string destFilePath = Path.ChangeExtension(sourceFilePath, ".xps");
                // Lower-cased, so ".DOCX" matches the same list as ".docx".
                string extension = Path.GetExtension(sourceFilePath).ToLower();
                if (wordExtensions.Contains(extension)){
                    wordToXps(sourceFilePath, destFilePath);
                }
                else if (excelExtensions.Contains(extension)){
                    excelToXps(sourceFilePath, destFilePath);
                }
                else if (powerpointExtensions.Contains(extension)){
                    pptToXps(sourceFilePath, destFilePath);
                }
                // The path is returned even when the extension matched no list, so callers
                // cannot assume the file exists; a failed export throws instead.
                return destFilePath;
            }
            return null;
        }

        /// <summary>
        /// The lower-cased extension must equal an entry exactly, so ".docm" or ".xlsm" match no
        /// list and nothing is converted.
        /// </summary>
        static List<string> wordExtensions = new List<string>() { ".doc", ".docx" };
        static List<string> excelExtensions = new List<string>() { ".xls", ".xlsx" };
        static List<string> powerpointExtensions = new List<string>() { ".ppt", ".pptx", };
        #endregion

        #region word operate
        /// <summary>
        /// Passes the source as the template of a new Word document rather than opening the file
        /// itself, then exports that document.
        /// </summary>
        private static void wordToXps(string sourceFilePath, string destFilePath){
            Microsoft.Office.Interop.Word.Application application = null;
            Microsoft.Office.Interop.Word._Document doc = null;
            try {
                application = new Microsoft.Office.Interop.Word.Application();
                Object sourcePath = sourceFilePath;
                Object missing = System.Reflection.Missing.Value;
                // Add takes its arguments by ref, hence the object locals; the returned document
                // is ignored and read back through ActiveDocument.
                application.Documents.Add(ref sourcePath, ref missing, ref missing, ref missing);
                doc = application.ActiveDocument;
                // Exports the whole document (From and To are 0) as XPS, optimized for print and
                // not opened afterwards. Content only, document properties and IRM settings kept,
                // no bookmarks, structure tags and font bitmaps on, no ISO 19005-1.
                doc.ExportAsFixedFormat(destFilePath, WdExportFormat.wdExportFormatXPS, false, WdExportOptimizeFor.wdExportOptimizeForPrint, WdExportRange.wdExportAllDocument, 0, 0,
                    WdExportItem.wdExportDocumentContent, true, true, WdExportCreateBookmarks.wdExportCreateNoBookmarks,
                    true, true, false,
                    ref missing);
            }
            catch (Exception) {
                // The error goes on to the caller once finally has closed Word, so a failed export
                // is not taken for a written file.
                throw;
            }
            finally
            {
                // The document is closed before Word quits. If the constructor or Add threw, doc
                // is still null and only what was created gets cleaned up.
                if (doc != null)
                {
                    object saveChanges = Type.Missing;
                    object originalFormat = Type.Missing;
                    object routeDocument = Type.Missing;
                    doc.Close(ref saveChanges, ref originalFormat, ref routeDocument);
                    doc = null;
                }
                if (application != null)
                {
                    object saveChanges = Type.Missing;
                    object originalFormat = Type.Missing;
                    object routeDocument = Type.Missing;
                    application.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                    application = null;
                }
                // Forcing a collection and waiting for finalizers lets the runtime release the COM
                // wrappers dropped above before the method returns.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
        #endregion

        #region excel operate
        /// <summary>
        /// Follows the same open, export, close, quit order as the Word path, but opens the
        /// workbook directly by its path.
        /// </summary>
        private static void excelToXps(string sourceFilePath, string destFilePath){
            Microsoft.Office.Interop.Excel.Application application = null;
            Microsoft.Office.Interop.Excel.Workbook workBook = null;
            try
            {
                application = new Microsoft.Office.Interop.Excel.Application();
                // The path is followed by fourteen Type.Missing values, one for each optional
                // VARIANT of Open, so each of those options is omitted.
                workBook = application.Workbooks.Open(sourceFilePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // Standard quality, with document properties included and print areas ignored;
                // From and To are omitted, and OpenAfterPublish is false.
                workBook.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypeXPS, destFilePath, XlFixedFormatQuality.xlQualityStandard, true, true, Type.Missing, Type.Missing, false, Type.Missing);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (workBook != null)
                {
                    workBook.Close(Type.Missing, Type.Missing, Type.Missing);
                    workBook = null;
                }
                if (application != null)
                {
                    application.Quit();
                    application = null;
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
        #endregion

        #region powerpoint operate
        /// <summary>
        /// Opens the file read-only, untitled and without a window, exports every slide as XPS for
        /// print, then closes the presentation and quits.
        /// </summary>
        private static void pptToXps(string sourceFilePath, string destFilePath){
            Microsoft.Office.Interop.PowerPoint.Application application = null;
            Microsoft.Office.Interop.PowerPoint.Presentation presentation = null;
            try
            {
                application = new Microsoft.Office.Interop.PowerPoint.Application();
                presentation = application.Presentations.Open(sourceFilePath, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse);
                // After path, type and intent: no frames, vertical-first order, slide output, no
                // hidden slides, and a null PrintRange with ppPrintAll. Then an empty show name;
                // properties, IRM, structure tags and font bitmaps on; ISO 19005-1 off.
                presentation.ExportAsFixedFormat(destFilePath, PpFixedFormatType.ppFixedFormatTypeXPS, PpFixedFormatIntent.ppFixedFormatIntentPrint, Microsoft.Office.Core.MsoTriState.msoFalse, PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, PpPrintOutputType.ppPrintOutputSlides, Microsoft.Office.Core.MsoTriState.msoFalse, null, PpPrintRangeType.ppPrintAll, string.Empty, true, true, true, true, false, Type.Missing);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (presentation != null)
                {
                    presentation.Close();
                    presentation = null;
                }
                if (application != null)
                {
                    application.Quit();
                    application = null;
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
        #endregion

        #region convertToImage
        /// <summary>
        /// Dispatch is by extension in any case; anything else goes through XPS first.
        /// </summary>
        public static void ToImage(string sourceFilePath, string destFolder){
            string extension = Path.GetExtension(sourceFilePath).ToLower();
            if(extension==".pdf"){
                pdfToImage(sourceFilePath, destFolder);
                return;
            }
            if (extension==".xps"){
                xpsToImage(sourceFilePath, destFolder);
                return;
            }
            // A missing source makes ToXps return null, and xpsToImage then does nothing because
            // File.Exists(null) is false. For an extension no list matches, the returned path is
            // rendered only if a file already exists there.
            string xpsFilePath = ToXps(sourceFilePath);
            xpsToImage(xpsFilePath, destFolder);
        }

        #endregion

        #region pdf operate
        /// <summary>
        /// Writes one PNG per PDF page into destFolder, creating the folder if needed; a missing
        /// source is skipped without error.
        /// </summary>
        private static void pdfToImage(string sourceFilePath, string destFolder){
            if (File.Exists(sourceFilePath)){
                try{
                    PDFFile pdfFile = PDFFile.Open(sourceFilePath);
                    if (!Directory.Exists(destFolder)){
                        Directory.CreateDirectory(destFolder);
                    }
                    // Pages are indexed from 0, so a three-page "report.pdf" gives report_page_0
                    // through report_page_2.
                    int startPageNum = 0;
                    int convertPageNum = pdfFile.PageCount;
                    string fileName = Path.Combine(destFolder, Path.GetFileNameWithoutExtension(sourceFilePath));
                    for (int i = startPageNum; i < convertPageNum; i++)
                    {
                        Bitmap bitmap = pdfFile.GetPageImage(i, 150);
                        // ImageFormat.Png.ToString() gives "Png", so these files end in ".Png",
                        // while the XPS path writes ".png".
                        bitmap.Save(fileName + "_page_" + i + "." + ImageFormat.Png.ToString(), ImageFormat.Png);
                        bitmap.Dispose();
                    }
                }
                catch (Exception){
                    throw;
                }
            }
        }
        #endregion

        #region xps operate
        /// <summary>
        /// Renders each XPS page through WPF into a PNG; like the PDF path, it skips a missing
        /// source and numbers pages from 0.
        /// </summary>
        private static void xpsToImage(string sourceFilePath, string destFolder)
        {
            if (File.Exists(sourceFilePath))
            {
                try
                {
                    if (!Directory.Exists(destFolder)){
                        Directory.CreateDirectory(destFolder);
                    }
                    // The pages are rendered while the package is open.
                    using (XpsDocument document = new XpsDocument(sourceFilePath, FileAccess.Read)){
                        FixedDocumentSequence sequence = document.GetFixedDocumentSequence();
                        string fileName = Path.GetFileNameWithoutExtension(sourceFilePath);
                        DocumentPaginator paginator = sequence.DocumentPaginator;
                        for (int i = 0; i < paginator.PageCount; ++i){
                            // GetPage builds WPF elements, so the calling thread must be STA.
                            Visual visual = paginator.GetPage(i).Visual;
                            // The cast throws InvalidCastException if a page visual is not a
                            // FrameworkElement; its ActualWidth and ActualHeight set the bitmap
                            // size.
                            var visualElement = (FrameworkElement)visual;
                            // At 96 DPI one pixel is one WPF unit of 1/96 inch, so a page 816
                            // units wide gives an 816-pixel image; fractional sizes are truncated.
                            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)visualElement.ActualWidth, (int)visualElement.ActualHeight, 96, 96, PixelFormats.Default);
                            bitmap.Render(visualElement);
                            PngBitmapEncoder encoder = new PngBitmapEncoder();
                            encoder.Frames.Add(BitmapFrame.Create(bitmap));
                            // Page 2 of "report.xps" becomes report_page_2.png; File.Create
                            // replaces any existing file with that name.
                            string path = Path.Combine(destFolder, fileName) + "_page_" + i + ".png";
                            using (Stream fileStream = File.Create(path)){
                                encoder.Save(fileStream);
                            }
                        }
                    }
                }
                catch (Exception){
                    throw;
                }
            }
        }
        #endregion
    }
}
