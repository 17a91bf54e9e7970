/*
 * Edits album settings and turns Office, PDF and XPS documents into page images for the album. The
 * constructor fills the controls from Properties.Settings and the application's themeBrush
 * resource. A caller reads the read-only properties and the Is...Changed flags after the dialog
 * closes with DialogResult true. Loading runs on a separate STA thread: convertFiles makes one
 * folder per chosen file under the copied root path and hands it to ToImage. ToImage renders PDF
 * or XPS pages to PNG directly, and first exports other files through Word, Excel or PowerPoint.
 * The worker reports progress to lbConvertingInfo through Dispatcher.Invoke, and the UI thread and
 * the worker share isLoadDocStopped to stop a load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.IO;
using System.Windows.Interop;

using WordApp = Microsoft.Office.Interop.Word;

using System.Reflection;

using Word = Microsoft.Office.Interop.Word;

using ExcelApp = Microsoft.Office.Interop.Excel;
using System.Threading;
using System.Drawing.Imaging;
using Microsoft.Win32.SafeHandles;
using System.Windows.Markup.Primitives;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System.Windows.Xps.Packaging;
using O2S.Components.PDFRender4NET;



namespace Album
{
    /// <summary>
    /// ConfigWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ConfigWindow : Window
    {
        /// <summary>
        /// Default logo locations under the working directory, set in the constructor. The change
        /// handlers compare a picked file against them, so choosing the default file again does not
        /// count as a change.
        /// </summary>
        private string mainPageLogoPath;
        private string albumPageLogoPath;
        /// <summary>
        /// Root folder copied from the text box on the UI thread just before the worker starts.
        /// convertFiles reads this copy instead of the control, which belongs to the UI thread.
        /// </summary>
        private string albumRootPath;

        /// <summary>
        /// 主页logo是否更改了
        /// </summary>
        public bool IsMainPageLogoChanged { get; set; }
        /// <summary>
        /// 主页logo路径,仅路径。
        /// </summary>
        public string MainPageLogoPath { get; set; }

        /// <summary>
        /// 专辑首页logo是否更改了
        /// </summary>
        public bool IsAlbumLogoChanged { get; set; }
        /// <summary>
        /// 专辑首页logo路径,仅路径。
        /// </summary>
        public string AlbumLogoPath { get; set; }

        /// <summary>
        /// 专辑根路径是否更改了
        /// </summary>
        public bool IsAlbumRootPathChanged { get; set; }
        /// <summary>
        /// 专辑根路径
        /// </summary>
        public string AlbumRootPath
        {
            // Reads the text box directly, so typed edits show up here. With no setter, the value
            // changes only through the control, so it has to be read on the UI thread.
            get
            {
                return tbAlbumRootPath.Text;
            }
            
        }

        /// <summary>
        /// 配色方案是否更改了。
        /// </summary>
        public bool IsThemeChanged { get; set; }
        /// <summary>
        /// 配色方案
        /// </summary>
        public Color ThemeColor
        {
            get
            {
                // Each slider value is cast to byte, which drops the fraction: a red slider at
                // 134.7 gives R = 134. The same four sliders feed the preview in
                // slider_valueChanged.
                return Color.FromArgb((byte)a.Value, (byte)r.Value, (byte)g.Value,(byte)b.Value);
            }
            
        }
        /// <summary>
        /// 每页文章左下角是否显示专辑标识
        /// </summary>
        public bool IsMarkEnabled { 
            get
            {
                // IsChecked is a nullable bool, so comparing with true turns an indeterminate
                // (null) check box into false. The three properties below do the same.
                return cbMarkSwitch.IsChecked == true;
            }        
        }
        /// <summary>
        /// 文档是否倒转(适应书皮正反面)。
        /// </summary>
        public bool IsUpsideDownEnabled
        {
            get
            {
                return cbUpsideDown.IsChecked == true;
            }        
        }
        /// <summary>
        /// 文档是否变为竖直方向即旋转90度(适应手机视频)。
        /// </summary>
        public bool IsPortrait
        {
            get
            {
                return cbPortrait.IsChecked == true;
            }        
        }
        /// <summary>
        /// 文章首页是否显示文件名
        /// </summary>
        public bool IsShowFileNameEnabled 
        {
            get
            {
                return cbFileName.IsChecked == true;
            }        
        }

        /// <summary>
        /// True while no load is running, or once a stop has been asked. The UI thread sets it from
        /// the buttons; the worker reads it before each file and page and sets it again when it
        /// stops or finishes.
        /// </summary>
        private bool isLoadDocStopped = true;

        /// <summary>
        /// Control values are set here, before the window has loaded, so the TextChanged and slider
        /// handlers, which check IsLoaded, do not raise the change flags for them. MainPageLogoPath
        /// and AlbumLogoPath stay null until a logo is picked.
        /// </summary>
        public ConfigWindow()
        {
            InitializeComponent();
            IsMainPageLogoChanged = false;
            IsAlbumLogoChanged = false;
            IsAlbumRootPathChanged = false;
            IsThemeChanged = false;
            
            tbAlbumRootPath.Text = Properties.Settings.Default.AlbumPath;
            String currentDir = System.Environment.CurrentDirectory;
            // The default logos are looked up in an Images folder under
            // Environment.CurrentDirectory, the process's working directory. Starting the program
            // from another directory leaves the images empty, because setLogo skips missing files.
            mainPageLogoPath = currentDir + @"\Images\logo-mainPage.png";
            setLogo(mainPageLogoPath, imgMainPageLogo);

            albumPageLogoPath = currentDir + @"\Images\logo-album.png";
            setLogo(albumPageLogoPath, imgAlbumLogo);

            cbMarkSwitch.IsChecked = Properties.Settings.Default.IsMarkEnabled;
            cbUpsideDown.IsChecked = Properties.Settings.Default.IsUpsideDownEnabled;
            cbPortrait.IsChecked = Properties.Settings.Default.IsPortrai;
             cbFileName.IsChecked = Properties.Settings.Default.IsShowFileNameEnabled;

            // The resource must exist and be a SolidColorBrush; otherwise the as-cast gives null
            // and the next line throws NullReferenceException.
            SolidColorBrush themeBrush = Application.Current.Resources["themeBrush"] as SolidColorBrush;
            a.Value = themeBrush.Color.A;
            r.Value = themeBrush.Color.R;
            g.Value = themeBrush.Color.G;
            b.Value = themeBrush.Color.B;

        }

        private void btnBrowseAlbum_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1 = new  System.Windows.Forms.FolderBrowserDialog();

            // The flag is raised only for an OK with a different path. The string comparison is
            // case-sensitive, so "D:\Album" and "d:\album" count as different. Setting the text
            // also fires tbAlbumRootPath_TextChanged, which raises the same flag once the window
            // is loaded.
            if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK &&
                !folderBrowserDialog1.SelectedPath.Equals(AlbumRootPath) )
            {
                this.IsAlbumRootPathChanged = true;
                tbAlbumRootPath.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Leaves the image as it was when the file does not exist. The file is read fully into
        /// memory and closed before decoding, so the image does not keep the file open.
        /// FileShare.ReadWrite lets the file be read while another process has it open for writing.
        /// </summary>
        private void setLogo( String absoluteLogoPath, Image img)
        {        
            if (File.Exists(absoluteLogoPath))
            {
                BinaryReader binR = new BinaryReader(File.Open(absoluteLogoPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                FileInfo info = new FileInfo(absoluteLogoPath);
                byte[] logoByte = binR.ReadBytes((int)info.Length);
                binR.Close();
                binR.Dispose();
                BitmapImage appicon = new BitmapImage();
                appicon.BeginInit();
                appicon.StreamSource = new System.IO.MemoryStream(logoByte);
                appicon.EndInit();
                img.Source = appicon;
            }
        }

        private void albumPageLogoChange(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

           
            // Compares with the default path only, and case-sensitively. A file chosen earlier in
            // this dialog and chosen again is still treated as a change and reloaded.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK 
                && !openFileDialog1.FileName.Equals(albumPageLogoPath))
            {
                 setLogo(openFileDialog1.FileName, imgAlbumLogo);
                 this.AlbumLogoPath = openFileDialog1.FileName;
                this.IsAlbumLogoChanged = true;
            }
        }

        private void mainPageLogoChange(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

            // Same rule as the album logo: a pick marks a change unless it is the default
            // main-page logo path, compared case-sensitively.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK 
                && !openFileDialog1.FileName.Equals(mainPageLogoPath))
            {
                setLogo(openFileDialog1.FileName, imgMainPageLogo);
                this.MainPageLogoPath = openFileDialog1.FileName;
                this.IsMainPageLogoChanged = true;

            }
        }

        private void slider_valueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Slider values set in the constructor fire this handler before the window is loaded.
            // The IsLoaded check keeps those from marking the theme changed or repainting the
            // preview.
            if (this.IsLoaded)
            {
                this.IsThemeChanged = true;
                rectColor.Fill = new SolidColorBrush(Color.FromArgb((byte)a.Value, (byte)r.Value, (byte)g.Value, (byte)b.Value));
            }


        }


        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Raising the flag makes a running worker stop at its next page check instead of
            // starting further pages. Setting DialogResult closes a window opened with ShowDialog.
            this.isLoadDocStopped = true;
            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.isLoadDocStopped = true;
            this.DialogResult = false;
            this.Close();
        }

        private void btnColorReset_Click(object sender, RoutedEventArgs e)
        {
            // Restores a fixed color. Each assignment that changes a slider fires
            // slider_valueChanged, so after loading, a reset marks the theme changed and refreshes
            // the preview.
            a.Value = 255;
            r.Value = 0;
            g.Value = 135;
            b.Value = 183;
        }
       

       

        private void btnLoadDocuments_Click(object sender, RoutedEventArgs e)
        {
            if (isLoadDocStopped)
            {
                System.Windows.Forms.OpenFileDialog fi = new System.Windows.Forms.OpenFileDialog();
                // Three filter entries: Office files, PDF, and everything. Only the last entry
                // lets .xps files be chosen.
                fi.Filter = "Office Files(*.doc;*.docx;*.doc;*.docx;*.ppt;*.pptx;*.ppt;*.pptx;*.xls;*.xlsx;*.xls;*.xlsx)|(*.doc;*.docx;*.doc;*.docx;*.ppt;*.pptx;*.ppt;*.pptx;*.xls;*.xlsx;*.xls;*.xlsx)|PDF(*.pdf)|*.pdf|All(*.*)|*.*";
                fi.Multiselect = true;
                if (fi.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Raised whenever files are chosen, whether or not the path itself changed.
                    this.IsAlbumRootPathChanged = true;
                    this.albumRootPath = this.AlbumRootPath;
                    string[] srcPaths = fi.FileNames;
                    lbConvertingInfo.Text = "加载中，请耐心等待...";
                    // Asks for a redraw. The work then moves to its own thread, which leaves the
                    // UI thread free to paint the message.
                    this.InvalidateVisual();
                    // Cleared before the worker starts, so its first page check sees the load as
                    // running. A cancelled dialog leaves the button as it was.
                    isLoadDocStopped = false;
                    btnLoadDocuments.Content = "停止装载";
                    ParameterizedThreadStart ds = new ParameterizedThreadStart(convertFiles);
                    Thread t = new Thread(ds);
                    // WPF's XpsDocument and RenderTargetBitmap, used in xpsToImage, require an STA
                    // thread, so the apartment is set before Start. IsBackground is left false, so
                    // this is a foreground thread and the process stays alive until it finishes.
                    t.SetApartmentState(ApartmentState.STA);
                    t.Start(srcPaths);
                }
            }
            else
            {
                // This only raises the flag. The worker notices it before its next page, reports
                // the stop and leaves the current file and those after it.
                isLoadDocStopped = true;
                btnLoadDocuments.Content = "装载文档";

            }
        }

        void convertFiles(object param)
        {
          
            // Expects the string array that btnLoadDocuments_Click passes to Thread.Start.
            string[] srcPaths = param as string[];
            foreach (string srcPath in srcPaths)
            {
                // A stop also skips the files not yet started, so no empty album folders are made.
                if (this.isLoadDocStopped)
                {
                    break;
                }
                // The folder is named after the file without its extension.
                string dstDir = System.IO.Path.Combine(this.albumRootPath, System.IO.Path.GetFileNameWithoutExtension(srcPath));
                if (!System.IO.Directory.Exists(dstDir))
                {
                    System.IO.Directory.CreateDirectory(dstDir);
                }
                else
                {
                    // Example: if Root\Report exists, the loop tries Root\Report000, then
                    // Root\Report001 and so on, and creates the first one that is missing. The
                    // number is appended with no separator.
                    int index = 0;
                    string newDir = dstDir + index.ToString("D3");
                    while (System.IO.Directory.Exists(newDir))
                    {
                        index++;
                        newDir = dstDir + index.ToString("D3");
                    }
                    System.IO.Directory.CreateDirectory(newDir);
                    dstDir = newDir;
                }
                // Errors inside ToImage are caught there, so one failing file does not end this
                // loop.
                ToImage(srcPath, dstDir);
            }
            // Marks the load as over so the next click of the load button opens the file dialog
            // again, and gives the button back its load label.
            this.Dispatcher.Invoke((System.Action)delegate ()
            {
                btnLoadDocuments.Content = "装载文档";
            });
            this.isLoadDocStopped = true;

        }
        /// <summary>
        /// Chooses a route by lower-cased extension. Office files go to XPS first, and go to PDF
        /// only when no .xps file exists next to the source afterwards. File existence is the only
        /// success test, because the exporters catch their own errors. Any exception here is caught
        /// with no message. For another extension, e.g. .txt, neither exporter writes anything, and
        /// unless a matching .xps or .pdf is already there, nothing is rendered or reported.
        /// </summary>
        private void ToImage(string sourceFilePath,string destFolder)
        {
            try
            {
                string extension = System.IO.Path.GetExtension(sourceFilePath).ToLower();
                if (extension == ".pdf")
                {
                    pdfToImage(sourceFilePath, destFolder);
                }
                else if (extension == ".xps")
                {
                    xpsToImage(sourceFilePath, destFolder);
                }
                else
                {
                    // ToXps writes the .xps beside the source file, not in destFolder, and returns
                    // null when the source is missing. File.Exists(null) returns false, so that
                    // case falls through to ToPdf, which also returns null.
                    string xpsFilePath = this.ToXps(sourceFilePath);
                    if (System.IO.File.Exists(xpsFilePath))
                    {
                        xpsToImage(xpsFilePath, destFolder);
                    }
                    else
                    {
                        string destFilePath = this.ToPdf(sourceFilePath);
                        if (System.IO.File.Exists(destFilePath))
                        {
                            pdfToImage(destFilePath, destFolder);
                        }


                    }
                }
            }catch(Exception)
            {
                
            }

        }

        /// <summary>
        /// Lookups are case-sensitive. Callers lower-case the extension first, so "Report.DOCX"
        /// still matches ".docx".
        /// </summary>
        static List<string> wordExtensions=new List<string>{ ".doc", ".docx"};
        static List<string> excelExtensions = new List<string> { ".xls", ".xlsx" };
        static List<string> powerpointExtensions = new List<string> { ".ppt", ".pptx" };
        /// <summary>
        /// Returns the path the export would produce, whether or not an exporter ran or succeeded,
        /// e.g. C:\Docs\Plan.pptx gives C:\Docs\Plan.xps. Returns null when the source file does
        /// not exist.
        /// </summary>
        public string ToXps(string sourceFilePath)
        {
            if (System.IO.File.Exists(sourceFilePath))
            {
                string destFilePath = System.IO.Path.ChangeExtension(sourceFilePath, ".xps");
                string extension = System.IO.Path.GetExtension(sourceFilePath).ToLower();
                if (wordExtensions.Contains(extension))
                {
                    this.wordToXps(sourceFilePath, destFilePath);
                }
                else if (excelExtensions.Contains(extension))
                {
                    this.excelToXps(sourceFilePath, destFilePath);

                }
                else if (powerpointExtensions.Contains(extension))
                {
                    this.pptToXps(sourceFilePath, destFilePath);
                }
                
                return destFilePath;
            }
            else
            {
                return null;
            }
        }


        private delegate void ToImageDele(String s,String s1);

        private delegate void VisibilityChange(Visibility visibility);
        /// <summary>
        /// Sets a control, so it must run on the UI thread.
        /// </summary>
        private void changeLbConvertingInfoVisibility(Visibility visibility)
        {
            lbConvertingInfo.Visibility = visibility;
        }

        private void tbAlbumRootPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The constructor's assignment from settings fires this before the window loads and is
            // ignored. After that, any edit to the text raises the flag, even an edit that ends
            // with the original text.
            if (this.IsLoaded)
            {
                this.IsAlbumRootPathChanged = true;
            }
           
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            // Opens a web page with the shell's default handler; any failure to start it is
            // ignored.
            try{
                System.Diagnostics.Process.Start("http://www.mitario.com/duodianchumoruanjian/503.htm");
            }
            catch
            {
            }
        }

        /// <summary>
        /// One Word instance is started and quit per file, so nothing is shared between
        /// conversions. Export errors are caught and dropped, and ToImage learns the outcome only
        /// from whether the .xps file exists.
        /// </summary>
        private void wordToXps(String sourceFilePath, String destFilePath)
        {
            WordApp.Application objWord = null;
            WordApp._Document objDoc = null;

            try
            {
                objWord = new WordApp.Application();
                object fileName = sourceFilePath;
                object missing = Missing.Value;
                // Documents.Add uses the file as a template and creates a new unsaved document
                // from it instead of opening the file itself. ActiveDocument then returns that new
                // document.
                objWord.Documents.Add(ref fileName, ref missing, ref missing, ref missing);
                objDoc = objWord.ActiveDocument;
                // Exports the whole document as XPS, optimized for print, content only, with no
                // bookmarks and without opening the result afterwards.
                objDoc.ExportAsFixedFormat(destFilePath, Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatXPS, false, Word.WdExportOptimizeFor.wdExportOptimizeForPrint, Word.WdExportRange.wdExportAllDocument, 0, 0, Word.WdExportItem.wdExportDocumentContent, true, true, Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks, true, true, false, ref missing);


            }
            catch (Exception)
            {
            }
            finally
            {
                // Cleanup runs whether or not the export failed, and the document is closed before
                // Word quits. Missing.Value leaves Close and Quit to their default handling of
                // unsaved changes.
                if (objDoc != null)
                {
                    object saveChanges = Missing.Value;
                    object originalFormat = Missing.Value;
                    object routeDocument = Missing.Value;
                    objDoc.Close(ref saveChanges, ref originalFormat, ref routeDocument);
                    objDoc = null;
                }
                if (objWord != null)
                {
                    object saveChanges = Missing.Value;
                    object originalFormat = Missing.Value;
                    object routeDocument = Missing.Value;
                    objWord.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                    objWord = null;
                }
                // Forces a collection and waits for finalizers, so the COM wrappers dropped above
                // are released now and not at some later collection.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        private void excelToXps(String sourceFilePath, String destFilePath)
        {
            ExcelApp.Application xlApp = null;
            ExcelApp.Workbook excelDoc = null;
            try
            {
                xlApp = new ExcelApp.Application();
                // Workbooks.Open opens the file itself, unlike the Word path.
                excelDoc = xlApp.Workbooks.Open(sourceFilePath);
              
                // Exports every page as XPS at standard quality with document properties. It
                // ignores print areas set in the workbook and does not open the result.
                excelDoc.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypeXPS, destFilePath,
                    ExcelApp.XlFixedFormatQuality.xlQualityStandard, true, true, Type.Missing, Type.Missing, false, Type.Missing);

             
               
            }
            catch (Exception)
            {
            }
            finally
            {
                // The workbook is closed before Excel quits, and both steps run even after a
                // failed export.
                if (excelDoc != null) { excelDoc.Close(); excelDoc = null; }
                if (xlApp != null) { xlApp.Quit(); xlApp = null; }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        private void pptToXps(String sourceFilePath, String destFilePath)
        {
            PowerPoint.Application ppApp = null;
            PowerPoint.Presentation ppt = null;
            try
            {
                ppApp = new PowerPoint.Application();
                // Opens the presentation read-only, as an untitled copy, and with no window.
                ppt = ppApp.Presentations.Open(sourceFilePath, MsoTriState.msoTrue, MsoTriState.msoTrue, MsoTriState.msoFalse);
           

                // Exports all slides as XPS for print, one slide per page, leaving out hidden
                // slides.
                ppt.ExportAsFixedFormat(destFilePath, PowerPoint.PpFixedFormatType.ppFixedFormatTypeXPS, PowerPoint.PpFixedFormatIntent.ppFixedFormatIntentPrint,
                    MsoTriState.msoFalse, PowerPoint.PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, PowerPoint.PpPrintOutputType.ppPrintOutputSlides,
                MsoTriState.msoFalse, null, PowerPoint.PpPrintRangeType.ppPrintAll, String.Empty, true, true, true, true, false
                , Type.Missing);
               

            }
            catch (Exception)
            {
            }
            finally
            {
                // The presentation is closed before PowerPoint quits, and the forced collection
                // that follows releases the COM wrappers.
                if (ppt != null)
                {
                    ppt.Close();
                    ppt = null;
                }
                if (ppApp != null)
                {
                    ppApp.Quit();
                    ppApp = null;
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();

            }
        }

        /// <summary>
        /// Mirrors ToXps but for PDF: the PDF goes beside the source, e.g. C:\Docs\Plan.pptx
        /// becomes C:\Docs\Plan.pdf. The path comes back whether or not the export worked, and null
        /// comes back when the source is missing.
        /// </summary>
        private string ToPdf(String sourceFilePath)
        {
            if (System.IO.File.Exists(sourceFilePath))
            {
              

                string destFilePath = System.IO.Path.ChangeExtension(sourceFilePath, ".pdf");
                string extension = System.IO.Path.GetExtension(sourceFilePath).ToLower();
                if (wordExtensions.Contains(extension))
                {
                    this.wordToPdf(sourceFilePath, destFilePath);
                }
                else if (excelExtensions.Contains(extension))
                {
                    this.excelToPdf(sourceFilePath, destFilePath);

                }
                else if (powerpointExtensions.Contains(extension))
                {
                    this.pptToPdf(sourceFilePath, destFilePath);
                }
                return destFilePath;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Same steps as wordToXps with PDF as the export format, including the per-file Word
        /// instance and the forced collection after quitting.
        /// </summary>
        private void wordToPdf(String sourceFilePath, String destFilePath)
        {
            WordApp.Application objWord = null;
            WordApp._Document objDoc = null;
            
            try
            {
                objWord = new WordApp.Application();
                object fileName = sourceFilePath;
                object missing = Missing.Value;
                objWord.Documents.Add(ref fileName, ref missing, ref missing, ref missing);
                objDoc = objWord.ActiveDocument;
                objDoc.ExportAsFixedFormat(destFilePath, Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatPDF, false, Word.WdExportOptimizeFor.wdExportOptimizeForPrint, Word.WdExportRange.wdExportAllDocument, 0, 0, Word.WdExportItem.wdExportDocumentContent, true, true, Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks, true, true, false, ref missing);


            }
            catch (Exception)
            {
            }
            finally
            {
                if (objDoc != null)
                {
                    object saveChanges = Missing.Value;
                    object originalFormat = Missing.Value;
                    object routeDocument = Missing.Value;
                    objDoc.Close(ref saveChanges, ref originalFormat, ref routeDocument);
                    objDoc = null;
                }
                if (objWord != null)
                {
                    object saveChanges = Missing.Value;
                    object originalFormat = Missing.Value;
                    object routeDocument = Missing.Value;
                    objWord.Quit(ref saveChanges, ref originalFormat, ref routeDocument);
                    objWord = null;
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Same steps as excelToXps, exporting PDF instead of XPS.
        /// </summary>
        private void excelToPdf(String sourceFilePath, String destFilePath)
        {
            ExcelApp.Application xlApp = null;
            ExcelApp.Workbook excelDoc = null;
            try
            {
                xlApp = new ExcelApp.Application();
                excelDoc = xlApp.Workbooks.Open(sourceFilePath);
                excelDoc.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF, destFilePath,
                    ExcelApp.XlFixedFormatQuality.xlQualityStandard, true, true, Type.Missing, Type.Missing, false, Type.Missing);

            }
            catch (Exception)
            {
            }
            finally
            {
                if (excelDoc != null) { excelDoc.Close(); excelDoc = null; }
                if (xlApp != null) { xlApp.Quit(); xlApp = null; }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Same steps as pptToXps, exporting PDF instead of XPS.
        /// </summary>
        private void pptToPdf(String sourceFilePath, String destFilePath)
        {
            PowerPoint.Application ppApp = null;
            PowerPoint.Presentation ppt = null;
            try
            {
                ppApp = new PowerPoint.Application();
                ppt = ppApp.Presentations.Open(sourceFilePath, MsoTriState.msoTrue, MsoTriState.msoTrue, MsoTriState.msoFalse);
                ppt.ExportAsFixedFormat(destFilePath, PowerPoint.PpFixedFormatType.ppFixedFormatTypePDF, PowerPoint.PpFixedFormatIntent.ppFixedFormatIntentPrint,
                    MsoTriState.msoFalse, PowerPoint.PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, PowerPoint.PpPrintOutputType.ppPrintOutputSlides,
                MsoTriState.msoFalse, null, PowerPoint.PpPrintRangeType.ppPrintAll, String.Empty, true, true, true, true, false
                , Type.Missing);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (ppt != null)
                {
                    ppt.Close();
                    ppt = null;
                }
                if (ppApp != null)
                {
                    ppApp.Quit();
                    ppApp = null;
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();

            }
        }

        

        /// <summary>
        /// Renders each PDF page to a PNG in destFolder, reports progress per page, and stops
        /// between pages when isLoadDocStopped is raised. A missing source, or an exception while
        /// opening or rendering, ends with a message in lbConvertingInfo instead. Pages saved
        /// before a failure stay on disk.
        /// </summary>
        private void pdfToImage(string sourceFilePath, string destFolder)
        {
            if (System.IO.File.Exists(sourceFilePath))
            {

                try
                {
                    PDFFile pdfFile = PDFFile.Open(sourceFilePath);
                    if (!System.IO.Directory.Exists(destFolder))
                    {
                        System.IO.Directory.CreateDirectory(destFolder);
                    }


                    int startPageNum = 0;
                    // Page indexes run from 0 to PageCount - 1. An empty document writes no images
                    // and reports completion straight away.
                    int endPageNum = pdfFile.PageCount;
                    string destFilePath = destFolder + @"\" + System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                    for (int i = startPageNum; i < endPageNum; i++)
                    {
                        if (!isLoadDocStopped)
                        {

                            // Renders page i with 150 as the resolution argument. The bitmap is
                            // disposed right after saving.
                            System.Drawing.Bitmap pageImage = pdfFile.GetPageImage(i, 150);

                            // Names look like Report_page_0000.Png. D4 pads the zero-based index,
                            // so names sort in page order up to 9999 pages.
                            // ImageFormat.Png.ToString() supplies the capitalized "Png" extension,
                            // unlike the lower-case "png" in xpsToImage.
                            pageImage.Save(destFilePath + "_page_" + i.ToString("D4") + "." + System.Drawing.Imaging.ImageFormat.Png.ToString(), System.Drawing.Imaging.ImageFormat.Png);
                            pageImage.Dispose();

                            // Invoke waits for the UI thread, so the delegate reads i before the
                            // loop moves on. The count shown is for the page just saved, e.g. 3
                            // after page index 2.
                            this.Dispatcher.Invoke((System.Action)delegate ()
                                {
                                    lbConvertingInfo.Text = "正在加载文件：" + System.IO.Path.GetFileNameWithoutExtension(sourceFilePath) + ",共 " + pdfFile.PageCount + " 页,已加载 " + (i + 1) + " 页";
                                });
                        }
                        else
                        {

                            // When a stop is seen at index i, pages 0 to i-1 are saved, so i is
                            // reported as the loaded count. Returning here skips the completion
                            // message.
                            this.Dispatcher.Invoke((System.Action)delegate ()
                            {
                                lbConvertingInfo.Text = "文件：" + System.IO.Path.GetFileNameWithoutExtension(sourceFilePath) + " 的加载被停止,共 " + pdfFile.PageCount + " 页,已加载 " + i + " 页";
                            });
                            this.isLoadDocStopped = true;
                            return ;
                        }

                    }


                    this.Dispatcher.Invoke((System.Action)delegate ()
                    {
                        lbConvertingInfo.Text = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath) + "  加载完成";
                    });

                }
                catch (Exception e)
                {

                    // Shows the exception message. The remaining pages of this file are skipped,
                    // and convertFiles moves on to the next file.
                    this.Dispatcher.Invoke((System.Action)delegate ()
                    {
                        lbConvertingInfo.Text = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath) + "  加载失败.原因是：" + e.Message;
                    });

                }
            }
            else
            {
                this.Dispatcher.Invoke((System.Action)delegate ()
                {
                    lbConvertingInfo.Text = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath) + "  未找到";
                });
            }
        }

        /// <summary>
        /// Renders XPS pages to PNG with WPF, following the same stop and message rules as
        /// pdfToImage. It creates WPF visuals, so it has to run on an STA thread such as the one
        /// started in btnLoadDocuments_Click. It handles .xps input directly and also the files
        /// that ToXps produces.
        /// </summary>
        void xpsToImage(string sourceFilePath, string destFolder)
        {
            if (System.IO.File.Exists(sourceFilePath))
            {
                if (!System.IO.Directory.Exists(destFolder))
                {
                    System.IO.Directory.CreateDirectory(destFolder);
                }


                try
                {
                 
                    // Opened read-only. The using block disposes the package even when a stop
                    // returns from inside the loop.
                    using (XpsDocument xpsDocument = new XpsDocument(sourceFilePath, FileAccess.Read))
                    {
                        System.Windows.Documents.FixedDocumentSequence fixedDocSeq = xpsDocument.GetFixedDocumentSequence();
                        DocumentPaginator paginator = fixedDocSeq.DocumentPaginator;
                        string namefix = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath);
                        for (int i = 0; i < paginator.PageCount; i++)
                        {
                            if (!isLoadDocStopped)
                            {
                                // The cast throws for a page visual that is not a
                                // FrameworkElement, and the catch below reports that as a failure.
                                Visual fixedPageVisual = paginator.GetPage(i).Visual;
                                FrameworkElement element = (FrameworkElement)fixedPageVisual;
                                // At 96 DPI one pixel equals one device-independent unit, and the
                                // casts truncate. An A4 page of about 793.7 by 1122.5 units
                                // becomes a 793 by 1122 pixel image.
                                RenderTargetBitmap renderBitmap = new RenderTargetBitmap(
                                    (int)(element.ActualWidth),
                                    (int)(element.ActualHeight), 96, 96,
                                    PixelFormats.Default);
                                renderBitmap.Render(element);
                                PngBitmapEncoder bitmapEncoder = new PngBitmapEncoder();
                                bitmapEncoder.Frames.Add(BitmapFrame.Create(renderBitmap));

                                // Names look like Report_page_0000.png in destFolder, with a
                                // lower-case extension.
                                string memberFilePath = System.IO.Path.Combine(destFolder, namefix) + "_page_" + i.ToString("D4") + "." + "png";
                                using (Stream fileStream = File.Create(memberFilePath))
                                {
                                    bitmapEncoder.Save(fileStream);
                                }
                                // As in pdfToImage, the synchronous Invoke shows i + 1 for the
                                // page just written.
                                this.Dispatcher.Invoke((System.Action)delegate ()
                                {
                                    lbConvertingInfo.Text = "正在加载文件：" + System.IO.Path.GetFileNameWithoutExtension(sourceFilePath) + ",共 " + paginator.PageCount + " 页,已加载 " + (i + 1) + " 页";
                                });
                            }
                            else
                            {
                                this.Dispatcher.Invoke((System.Action)delegate ()
                                {
                                    lbConvertingInfo.Text = "文件：" + System.IO.Path.GetFileNameWithoutExtension(sourceFilePath) + " 的加载被停止,共 " + paginator.PageCount + " 页,已加载 " + i + " 页";

                                });
                                this.isLoadDocStopped = true;
                                return;
                            }

                        }

                    }

                    // Runs only after the whole loop, because the stop branch returns before
                    // reaching it.
                    this.Dispatcher.Invoke((System.Action)delegate ()
                    {
                        lbConvertingInfo.Text = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath) + "  加载完成";
                    });

                }
                catch (Exception e)
                {

                    this.Dispatcher.Invoke((System.Action)delegate ()
                    {
                        lbConvertingInfo.Text = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath) + "  加载失败.原因是：" + e.Message;

                    });
                }
            }
            else
            {
                this.Dispatcher.Invoke((System.Action)delegate ()
                {
                    lbConvertingInfo.Text = System.IO.Path.GetFileNameWithoutExtension(sourceFilePath) + "  未找到";
                });
            }

        }
        
       
    }
}
