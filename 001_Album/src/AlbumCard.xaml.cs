/*
 * Shows a folder as an album card. Setting Source to an existing directory records its last path
 * segment as the album name and shows the first picture in a "Cover" subfolder as the cover, or
 * the name text when there is no Cover folder. A folder with no subfolders besides Cover is handed
 * to the card's AlbumPage. Otherwise one child AlbumCard is built for each other subfolder.
 * Completion bubbles upward: a leaf card raises LoadComplete when its page finishes, and a parent
 * counts its children's LoadComplete events and raises its own once all have reported, then hides
 * its progress text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.IO;

namespace Album
{
    /// <summary>
    /// AlbumCard.xaml 的交互逻辑
    /// </summary>
    public partial class AlbumCard : UserControl
    {
        /// <summary>
        /// 数据源
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(
                "Source",
                typeof(String),
                typeof(AlbumCard),
                new UIPropertyMetadata(
                    "",
                    new PropertyChangedCallback(SourceChanged)
                )
            );

        /// <summary>
        /// Set by loadSubFolders to the directory most recently loaded into this card.
        /// </summary>
        public string rootPath { get; set; }

        /// <summary>
        /// Stays null for leaf cards, so SubFolders returns null unless the folder has subfolders
        /// other than Cover.
        /// </summary>
        private List<UIElement> listSubFolders;
        public List<UIElement> SubFolders
        {
            get { return listSubFolders; }
        }

        private AlbumPage albumPage;
        public AlbumPage AlbumPage
        {
            get { return albumPage; }
        }

        public string AlbumName { get; set; }
        public delegate void AlbumLoadEvent(AlbumCard sender);
        public event AlbumLoadEvent LoadComplete;


        /// <summary>
        /// Count of children that have raised LoadComplete, compared against subAlbumCount, which
        /// is the number of non-Cover subfolders.
        /// </summary>
        private int subAlbumLoaded;    
        private int subAlbumCount;

        public AlbumCard()
        {
            InitializeComponent();
            // Every card creates a page, but only a leaf card gives it a Source.
            this.albumPage = new AlbumPage();
            this.albumPage.LoadCompleted += new AlbumPage.LoadCompleteEvent(albumPage_PictureLoadComplete);
            this.albumPage.Loading += new AlbumPage.LoadingEvent(albumPage_Loading);
            // The mark setting is read once here, so a later settings change does not reach
            // existing cards.
            this.albumPage.IsMarkEnabled = Properties.Settings.Default.IsMarkEnabled;
        }

        /// <summary>
        /// Shows leaf-card progress as loaded over total, e.g. "进度：12/40".
        /// </summary>
        private void albumPage_Loading(AlbumPage sender, int photoLoaded)
        {
            this.tbLoadingProgress.Text = "进度：" + photoLoaded + "/" + sender.TotalPhotoAmount;
        }

        /// <summary>
        /// 数据源
        /// </summary>
        public string Source
        {
            get { return (string)this.GetValue(SourceProperty); }
            set { this.SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// 数据源改变时触发
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private static void SourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            AlbumCard uc = obj as AlbumCard;
            // A non-string value becomes null, and Directory.Exists returns false for null and for
            // the default empty string, so nothing loads then.
            string sourceDir = args.NewValue as string;
            if (System.IO.Directory.Exists(sourceDir))
            {
                uc.loadSubFolders(sourceDir);
            }
        }

        /// <summary>
        /// 加载文件夹
        /// </summary>
        /// <param name="sourceDir"></param>
        private void loadSubFolders(string sourceDir)
        {
            try
            {
                rootPath = sourceDir;
                // Only backslashes split the path and empty pieces are dropped, so
                // "D:\Photos\Trip\" gives "Trip" as the album name.
                string[] splitPath = sourceDir.Split(new string[] { "\\" },
                    StringSplitOptions.RemoveEmptyEntries);
                this.AlbumName = splitPath[splitPath.Count() - 1];


                // Cover is matched against GetDirectories results by exact string comparison, so
                // both must spell the path the same way; Path.Combine adds no second separator
                // after a trailing backslash such as "D:\".
                string CoverPath = System.IO.Path.Combine(sourceDir, "Cover");
                // 尝试寻找封面
                if (Directory.Exists(CoverPath))
                {
                    string[] files = Directory.GetFiles(CoverPath);
                    for (var i = 0; i < files.Count(); i++)
                    {
                        // Only the first picture by extension is tried; the loop breaks even if
                        // that picture fails to decode.
                        if (isPictureFile(files[i]))
                        {
                            // A picture that cannot be decoded leaves the cover blank, and the
                            // album still loads.
                            try
                            {
                                SetFrontPage(files[i]);
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // The name text is filled in only when there is no Cover folder.
                    this.tbAlbumName.Text = this.AlbumName;
                }


                string[] foldersInDir = Directory.GetDirectories(sourceDir);

                // A directory whose sole subfolder is Cover counts as a leaf, the same as one with
                // no subfolders.
                if (foldersInDir.Count() == 0 || (
                    foldersInDir.Count() == 1 &&
                    foldersInDir[0].Equals(CoverPath)))
                {
                    this.albumPage.Source = sourceDir;
                }
                else
                {
                    // For example, three subfolders including Cover give a count of 2.
                    subAlbumCount = foldersInDir.Count();
                    if (foldersInDir.Contains(CoverPath))
                    {
                        subAlbumCount--;
                    }

                    this.listSubFolders = new List<UIElement>();
                    foreach (var folder in foldersInDir)
                    {
                        if (!folder.Equals(CoverPath))
                        {
                            AlbumCard ac = new AlbumCard();
                            listSubFolders.Add(ac);
                            // The handler is attached before Source is set because that assignment
                            // runs the child's loading inside the property callback, and a child
                            // whose load throws raises LoadComplete during it; attaching
                            // afterwards would miss that event and the count would never be
                            // reached.
                            ac.LoadComplete += new AlbumLoadEvent(ac_LoadComplete);
                            ac.Source = folder;
                        }
                    }
                }
            }
            catch(Exception)
            {
                // Any exception during the scan still reports completion, so a parent waiting on
                // this card can reach its total.
                loadCompleted();
            }
        }

        /// <summary>
        /// 子文件夹加载完成
        /// </summary>
        /// <param name="sender"></param>
        private void ac_LoadComplete(AlbumCard sender)
        {
            // The progress text is written after the completion check, so on the last child it
            // changes while already hidden.
            this.subAlbumLoaded++;
            if (this.subAlbumLoaded == subAlbumCount)
            {
                loadCompleted();
            }
            this.tbLoadingProgress.Text = "进度：" + this.subAlbumLoaded + "/" + this.subAlbumCount;
        }

        /// <summary>
        /// 图片加载完成
        /// </summary>
        private void albumPage_PictureLoadComplete(AlbumPage sender)
        {
            loadCompleted();
        }

        /// <summary>
        /// 文件夹加载完成
        /// </summary>
        private void loadCompleted()
        {
            if (LoadComplete != null)
            {
                LoadComplete(this);
            }
            this.tbLoadingProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 设置封面
        /// </summary>
        /// <param name="source"></param>
        public void SetFrontPage(string source)
        {
            if (File.Exists(source))
            {
                // FileShare.ReadWrite lets the file be opened while another process holds it for
                // writing. The whole file is read into memory and the reader closed before
                // decoding, so the image does not keep the file open. The length cast to int
                // limits this to files under 2 GB.
                BinaryReader binaryReader = new BinaryReader(File.Open(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                FileInfo fileInfo = new FileInfo(source);
                byte[] pic = binaryReader.ReadBytes((int)fileInfo.Length);
                binaryReader.Close();
                binaryReader.Dispose();
                BitmapImage myBitmapImage = new BitmapImage();
                myBitmapImage.BeginInit();
                // OnLoad decodes the stream fully at EndInit.
                myBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                // Decodes at 200 pixels wide, with the height scaled to keep the aspect ratio.
                myBitmapImage.DecodePixelWidth = 200;
                myBitmapImage.StreamSource = new MemoryStream(pic);
                myBitmapImage.EndInit();
                this.imgFrontPage.Source = myBitmapImage;
            }
        }


        /// <summary>
        /// 判断一个文件是否是图片
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static bool isPictureFile(string fileName)
        {
            // The extension is the text after the last dot, lowercased, so "a.JPG" yields "jpg".
            string[] splitedFileName = fileName.Split(new char[] { '.' });
            string extensionToCheck = splitedFileName[splitedFileName.Count() - 1].ToLower();
            if (extensionToCheck.Equals("jpg") || extensionToCheck.Equals("png") ||
                extensionToCheck.Equals("bmp") || extensionToCheck.Equals("jpeg") ||
                extensionToCheck.Equals("gif"))
            {
                return true;
            }
            return false;
        }

        private void tbAlbumName_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Centres the name vertically on the cover image: top = image top + (image height −
            // text height) / 2, e.g. 10 + (200 − 40) / 2 = 90.
            Canvas.SetTop(this.tbAlbumName, Canvas.GetTop(this.imgFrontPage) + (this.imgFrontPage.Height - e.NewSize.Height) / 2);
        }
    }
}
