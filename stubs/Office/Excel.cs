// Stand-in for Microsoft Excel, which these machines lack: only the members that the converters
// call, with the export done by FixedFormatExport.
namespace Microsoft.Office.Interop.Excel
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The application is its own Workbooks collection.
    /// </summary>
    internal class ApplicationClass : Application, Workbooks
    {
        private readonly List<Workbook> workbooks = new List<Workbook>();

        public Workbooks Workbooks
        {
            get { return this; }
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            // This only records the path. Excel opens the file here and throws if it cannot, so in
            // this stub a missing or broken file fails only at ExportAsFixedFormat.
            Workbook workbook = new WorkbookClass(Filename);
            workbooks.Add(workbook);
            return workbook;
        }

        public void Quit()
        {
            workbooks.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return workbooks.GetEnumerator();
        }
    }

    internal class WorkbookClass : Workbook
    {
        private readonly string path;

        public WorkbookClass(string path)
        {
            this.path = path;
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }

        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties, object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr)
        {
            FixedFormatExport.Run(path, (string)Filename, Type == XlFixedFormatType.xlTypeXPS);
        }
    }
}
