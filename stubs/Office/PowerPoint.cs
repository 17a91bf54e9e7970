// Stand-in for Microsoft PowerPoint, which these machines lack: only the members that the
// converters call, with the export done by FixedFormatExport.
namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The application is its own Presentations collection.
    /// </summary>
    internal class ApplicationClass : Application, Presentations
    {
        private readonly List<Presentation> presentations = new List<Presentation>();

        public Presentations Presentations
        {
            get { return this; }
        }

        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            // This only records the path. PowerPoint opens the file here and throws if it cannot,
            // so in this stub a missing or broken file fails only at ExportAsFixedFormat.
            Presentation presentation = new PresentationClass(FileName);
            presentations.Add(presentation);
            return presentation;
        }

        public void Quit()
        {
            presentations.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return presentations.GetEnumerator();
        }
    }

    internal class PresentationClass : Presentation
    {
        private readonly string path;

        public PresentationClass(string path)
        {
            this.path = path;
        }

        public void Close()
        {
        }

        public void ExportAsFixedFormat(string Path, PpFixedFormatType FixedFormatType, PpFixedFormatIntent Intent, MsoTriState FrameSlides, PpPrintHandoutOrder HandoutOrder, PpPrintOutputType OutputType, MsoTriState PrintHiddenSlides, PrintRange PrintRange, PpPrintRangeType RangeType, string SlideShowName, bool IncludeDocProperties, bool KeepIRMSettings, bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, object ExternalExporter)
        {
            FixedFormatExport.Run(path, Path, FixedFormatType == PpFixedFormatType.ppFixedFormatTypeXPS);
        }
    }
}
