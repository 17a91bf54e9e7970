// Stand-in for Microsoft Office, which these machines lack: the export of a document, workbook or
// presentation hands on to LibreOffice (to PDF) and Ghostscript (PDF to XPS).
namespace Microsoft.Office.Interop
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using Stubs;

    internal static class FixedFormatExport
    {
        /// <summary>
        /// Writes sourceFilePath to destFilePath as XPS, or as PDF when xps is false. Each call uses
        /// its own LibreOffice profile, so conversions may run at once.
        /// </summary>
        public static void Run(string sourceFilePath, string destFilePath, bool xps)
        {
            string workFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(workFolder);
            try
            {
                ExternalTool.Run("soffice", "-env:UserInstallation=" + new Uri(Path.Combine(workFolder, "profile")).AbsoluteUri,
                    "--headless", "--convert-to", "pdf", "--outdir", workFolder, Path.GetFullPath(sourceFilePath));
                string pdfFilePath = Path.Combine(workFolder, Path.GetFileNameWithoutExtension(sourceFilePath) + ".pdf");
                if (!File.Exists(pdfFilePath))
                {
                    throw new COMException("The document could not be opened: " + sourceFilePath);
                }
                if (xps)
                {
                    ExternalTool.Run("gs", "-q", "-dNOPAUSE", "-dBATCH", "-sDEVICE=xpswrite", "-sOutputFile=" + Path.GetFullPath(destFilePath), pdfFilePath);
                }
                else
                {
                    File.Copy(pdfFilePath, destFilePath, true);
                }
            }
            finally
            {
                Directory.Delete(workFolder, true);
            }
        }
    }
}
