/*
 * Runs Cvtor.ToXps and Cvtor.ToImage on fixtures copied into a temporary folder, then checks
 * output paths, page counts, image sizes and the handling of missing, broken, unlisted and
 * upper-case inputs. xUnit builds a new instance for each test, so the constructor creates, and
 * Dispose deletes, a folder that no other test sees.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace RENVORA.Cvtor.Tests
{
    /// <summary>
    /// Each fixture has two pages; the PDF's are A4 (595.3 x 841.9 points).
    /// </summary>
    public class CvtorTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps concurrent or leftover runs from sharing a folder.
        /// </summary>
        private readonly string workFolder = Path.Combine(Path.GetTempPath(), "CvtorTests" + Guid.NewGuid().ToString("N"));

        public CvtorTests()
        {
            Directory.CreateDirectory(workFolder);
        }

        public void Dispose()
        {
            Directory.Delete(workFolder, true);
        }

        private string copyFixture(string name)
        {
            string path = Path.Combine(workFolder, name);
            // Fixtures are read from a Fixtures folder beside the test assembly. File.Copy without
            // overwrite throws if the same fixture is copied twice in one test.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fixtures", name), path);
            return path;
        }

        [Theory]
        [InlineData("sample.docx")]
        [InlineData("sample.xlsx")]
        [InlineData("sample.pptx")]
        public void ToXps_WritesAnXpsPackageBesideTheSourceWithOneFixedPageForEachPage(string fixture)
        {
            string source = copyFixture(fixture);

            string xps = Cvtor.ToXps(source);

            Assert.Equal(Path.Combine(workFolder, "sample.xps"), xps);
            using (ZipArchive package = ZipFile.OpenRead(xps))
            {
                // An XPS file is a ZIP package, so counting parts such as
                // Documents/1/Pages/1.fpage checks that both fixture pages came through.
                Assert.Equal(2, package.Entries.Count(e => Regex.IsMatch(e.FullName, @"^Documents/1/Pages/\d+\.fpage$")));
            }
        }

        [Fact]
        public void ToXps_ReturnsNullForAMissingFileAndWritesNothingForAnUnlistedExtension()
        {
            Assert.Null(Cvtor.ToXps(Path.Combine(workFolder, "missing.docx")));

            string text = Path.Combine(workFolder, "notes.txt");
            File.WriteAllText(text, "notes");
            // For .txt the expected XPS path is still returned, but the next check requires the
            // folder to hold only the text file, so nothing was written.
            Assert.Equal(Path.Combine(workFolder, "notes.xps"), Cvtor.ToXps(text));
            Assert.Equal(new[] { text }, Directory.GetFiles(workFolder));
        }

        [Fact]
        public void ToXpsAndToImage_MatchAnUpperCaseExtension()
        {
            string document = Path.Combine(workFolder, "upper.DOCX");
            // copyFixture also leaves sample.docx and sample.pdf in the work folder. Only the
            // pages folder is counted below, so those extra files do not affect the test.
            File.Copy(copyFixture("sample.docx"), document);
            string pdf = Path.Combine(workFolder, "upper.PDF");
            File.Copy(copyFixture("sample.pdf"), pdf);
            string destFolder = Path.Combine(workFolder, "pages");

            Assert.True(File.Exists(Cvtor.ToXps(document)));
            Cvtor.ToImage(pdf, destFolder);

            Assert.Equal(2, Directory.GetFiles(destFolder).Length);
        }

        [Theory]
        [InlineData("broken.docx")]
        [InlineData("broken.xlsx")]
        [InlineData("broken.pptx")]
        public void ToXps_ThrowsWhenTheExportFailsAndAnOlderXpsLiesBeside(string name)
        {
            string source = Path.Combine(workFolder, name);
            // The file begins like a ZIP header but is cut short, so the export cannot read it.
            // The older broken.xps must not pass as a result, so the call has to throw.
            File.WriteAllText(source, "PK\u0003\u0004 truncated");
            File.WriteAllText(Path.Combine(workFolder, "broken.xps"), "older output");

            Assert.ThrowsAny<Exception>(() => Cvtor.ToXps(source));
        }

        [Fact]
        public void ToImage_WritesEachPdfPageAsAPngAt150Dpi()
        {
            string source = copyFixture("sample.pdf");
            string destFolder = Path.Combine(workFolder, "pages");

            Cvtor.ToImage(source, destFolder);

            // Each expected name is the source name, _page_, the zero-based index and a .Png
            // extension with that casing. ToImage has to create the folder itself.
            string[] pages = { Path.Combine(destFolder, "sample_page_0.Png"), Path.Combine(destFolder, "sample_page_1.Png") };
            Assert.Equal(pages, Directory.GetFiles(destFolder).OrderBy(p => p));
            foreach (string page in pages)
            {
                using (Image image = Image.FromFile(page))
                {
                    Assert.Equal(ImageFormat.Png, image.RawFormat);
                    // At 150 dpi, A4 gives 595.3 / 72 × 150 = 1240.2 by 841.9 / 72 × 150 = 1753.96
                    // pixels, so either rounding is accepted.
                    Assert.InRange(image.Width, 1240, 1241);
                    Assert.InRange(image.Height, 1753, 1754);
                }
            }
            // Different bytes show that each page was rendered on its own rather than one page
            // being written twice.
            Assert.NotEqual(File.ReadAllBytes(pages[0]), File.ReadAllBytes(pages[1]));
        }

        [Fact]
        public void ToImage_WritesNothingForAMissingPdf()
        {
            string destFolder = Path.Combine(workFolder, "pages");

            Cvtor.ToImage(Path.Combine(workFolder, "missing.pdf"), destFolder);

            // The destination folder must not even be created when the source is missing.
            Assert.False(Directory.Exists(destFolder));
        }

        [Fact]
        public void ToImage_ThrowsForAnUnreadablePdf()
        {
            string source = Path.Combine(workFolder, "broken.pdf");
            File.WriteAllText(source, "not a PDF");

            Assert.ThrowsAny<Exception>(() => Cvtor.ToImage(source, Path.Combine(workFolder, "pages")));
        }
    }
}
