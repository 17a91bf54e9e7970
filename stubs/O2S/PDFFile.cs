// Replaces the commercial PDF renderer O2S.Components.PDFRender4NET, which no registry serves:
// only the members that the converters call, handing on to Debian's poppler-utils (pdfinfo and
// pdftoppm).
namespace O2S.Components.PDFRender4NET
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Text.RegularExpressions;
    using Stubs;

    public class PDFFile
    {
        private readonly string path;

        private PDFFile(string path, int pageCount)
        {
            this.path = path;
            PageCount = pageCount;
        }

        public int PageCount { get; private set; }

        /// <summary>
        /// Reads the page count with pdfinfo; a file that is no PDF throws.
        /// </summary>
        public static PDFFile Open(string path)
        {
            string info = ExternalTool.Run("pdfinfo", path);
            return new PDFFile(path, int.Parse(Regex.Match(info, @"^Pages:\s*(\d+)", RegexOptions.Multiline).Groups[1].Value));
        }

        /// <summary>
        /// Renders the page at pageIndex (from 0) at the given dpi. The bitmap holds no file.
        /// </summary>
        public Bitmap GetPageImage(int pageIndex, int dpi)
        {
            string prefix = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string page = (pageIndex + 1).ToString();
            ExternalTool.Run("pdftoppm", "-f", page, "-l", page, "-r", dpi.ToString(), "-png", "-singlefile", path, prefix);
            try
            {
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(prefix + ".png")))
                using (Bitmap image = new Bitmap(stream))
                {
                    return new Bitmap(image);
                }
            }
            finally
            {
                File.Delete(prefix + ".png");
            }
        }
    }
}
