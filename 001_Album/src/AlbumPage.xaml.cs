/*
 * Shows a folder of photos, videos and audio as a slider of thumbnail cards, then as a full-size
 * view that can be swiped and annotated with ink. Setting Source lists the playable files, and a
 * 20 ms timer adds one card per tick, raising Loading after each file and LoadCompleted once all
 * are handled. Tapping a card fills three MediaControl slots as left, middle and right neighbours;
 * a drag by touch or mouse of more than 20 units starts a storyboard whose Completed handler swaps
 * the slot references, wraps the index and preloads the new neighbour on the thread pool.
 * showingMediaIndex is -1 while no item is open, and loadedMedia is the item count used for all
 * wrap-around. Pen, rubber and browse modes decide whether a drag moves photos or draws notes,
 * which can be flattened into the picture file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Threading;
using System.Windows.Threading;

namespace Album
{
    /// <summary>
    /// Interaction logic for AlbumPage.xaml
    /// </summary>
    public partial class AlbumPage : UserControl
    {
        private delegate void deleParamString(String str);
        /// <summary>
        /// Raised once, from the load timer, after every listed file has been handled.
        /// </summary>
        public delegate void LoadCompleteEvent(AlbumPage sender);
        private LoadCompleteEvent _loadCompleteEvent;
        /// <summary>
        /// The accessors store handlers in a private field so the timer can check it for null
        /// before invoking it.
        /// </summary>
        public event LoadCompleteEvent LoadCompleted
        {
            add
            {
                _loadCompleteEvent += value;
            }
            remove
            {
                _loadCompleteEvent -= value;
            }
        }

        /// <summary>
        /// photoLoaded is the running count after each file, so loading 10 files raises this with
        /// 1, 2, and so on up to 10.
        /// </summary>
        public delegate void LoadingEvent(AlbumPage sender,int photoLoaded);
        private LoadingEvent _loadingEvent;
        public event LoadingEvent Loading
        {
            add
            {
                _loadingEvent += value;
            }
            remove
            {
                _loadingEvent -= value;
            }
        }

        /// <summary>
        /// Counts the files that setPhotos accepted, so the total is known as soon as Source is
        /// set, before loading finishes. It is 0 only while the list is null.
        /// </summary>
        public int TotalPhotoAmount
        {
            get
            {
                if (mediaFilePathList != null)
                {
                    return mediaFilePathList.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Fetched from Resources in AlbumPage_Loaded, so these stay null until the control is
        /// loaded.
        /// </summary>
        Storyboard sbMoveLeft, sbMoveRight,sbHideHeader,sbShowHeader;

        /// <summary>
        /// The references rotate after each swipe, so imgLeft is not always imgFullSize1. Each
        /// control's Name is used to retarget the storyboards to whichever slot now holds a role.
        /// </summary>
        MediaControl imgLeft, imgMiddle, imgRight;
        /// <summary>
        /// -1 means the thumbnail view is showing with no item open; Image_MouseLeftButtonUp tests
        /// for it.
        /// </summary>
        private int showingMediaIndex=-1;
        List<string> mediaFilePathList;

        DispatcherTimer loadMediaTimer;
        /// <summary>
        /// Its interval switches between 1 second, right after an item opens, and 3 seconds for
        /// later hides.
        /// </summary>
        DispatcherTimer hideHeaderTimer;

        /// <summary>
        /// Keyed by item index. loadMediaToCache checks it, and saving notes replaces the entry for
        /// the shown index.
        /// </summary>
        Hashtable mediaCache;

        /// <summary>
        /// Number of files the load timer has handled so far. Navigation wraps on this count rather
        /// than on the list's count.
        /// </summary>
        int loadedMedia = 0;
        
        /// <summary>
        /// Held while loadMediaToCache checks the cache and adds a card.
        /// </summary>
        private object syncRoot = new Object();
        private object imageSyncRoot = new Object();
        public AlbumPage()
        {
            InitializeComponent();
            // Portrait layout is 540 by 960, and the side slots are parked one width, 540, off
            // each side of the middle slot.
            if (Album.Properties.Settings.Default.IsPortrai)
            {
                this.Width = 540;
                this.Height = 960;
                this.mainCanvas.Width = 540;
                this.mainCanvas.Height  =960;
                bodyCanvas.Height = 900;
                Canvas.SetTop(imgLogo, 830);

                Canvas.SetLeft(mediaPause, 250);
                Canvas.SetLeft(markTools, 470);
                Canvas.SetTop(markTools, 360);
                Canvas.SetLeft(imgFullSize1, -540);
                Canvas.SetLeft(imgFullSize3, 540);
                Canvas.SetLeft(mediaPause, 250);
                Canvas.SetTop(mediaPause, 910);
                Canvas.SetLeft(mediaPlay, 250);
                Canvas.SetTop(mediaPlay, 910);
            }
            if (Album.Properties.Settings.Default.IsShowFileNameEnabled)
            {
                tbFileName.Visibility = Visibility.Visible;
            }
            else
            {
                tbFileName.Visibility = Visibility.Collapsed;
            }
            // EraseByStroke serves as the browse state: dragging to swipe and tapping to toggle
            // the header both check for this mode, and changeToNonMarkMode returns to it.
            this.inkCanvas.EditingMode = Microsoft.Surface.Presentation.Controls.SurfaceInkEditingMode.EraseByStroke;

            // Preselects a colour and a width so the ink has drawing attributes before the first
            // stroke. Both current rectangles are still null here, so no earlier choice is reset.
            getStrokeColorFromColorRect(redPen);
            getStrokeWidthFromWidthRect(thinPen);
            

            psPhoto.SetViewMode(PageSliderViewMode.Small);
            mediaFilePathList = new List<string>();
            mediaCache = new Hashtable();
            // Initial roles. They are reassigned on every swipe.
            imgLeft = imgFullSize1;
            imgMiddle = imgFullSize2;
            imgRight = imgFullSize3;

            // One file per 20 ms tick, so the UI thread gets control back between files.
            loadMediaTimer = new DispatcherTimer();
            loadMediaTimer.Interval = TimeSpan.FromMilliseconds(20);
            loadMediaTimer.Tick += new EventHandler(loadMediaTimer_Tick);
            hideHeaderTimer = new DispatcherTimer();
            hideHeaderTimer.Interval = TimeSpan.FromSeconds(3);
            hideHeaderTimer.Tick += new EventHandler(hideHeaderTimer_Tick);
            // The storyboards and the logo are set up in the Loaded handler.
            this.Loaded += new RoutedEventHandler(AlbumPage_Loaded);

            // Shows or hides the mark toolbar from the saved setting; Show() reapplies it through
            // the IsMarkEnabled property.
            if (Album.Properties.Settings.Default.IsMarkEnabled)
            {
                EnableMark();
            }
            else
            {
                DisableMark();
            }

            biPen = new BitmapImage(new Uri("Images\\pen.png", UriKind.Relative));
            biPenFocus = new BitmapImage(new Uri("Images\\pen_focus.png", UriKind.Relative));
            biRubber = new BitmapImage(new Uri("Images\\rubber.png", UriKind.Relative));
            biRubberFocus = new BitmapImage(new Uri("Images\\rubber_focus.png", UriKind.Relative));

            // Focused icons get a 2-unit margin so they look larger than unfocused ones, with 10
            // units for the pen and 14 for the rubber.
            var shadowMargin = 10.0;
            var focusShadow = 2.0;
            var rubberMargin = 14.0;
            focusMargin = new Thickness(focusShadow,focusShadow,focusShadow,focusShadow);
            noFocusMargin = new Thickness(shadowMargin, shadowMargin, shadowMargin, shadowMargin);
            rubberNoFocusMargin = new Thickness(rubberMargin, rubberMargin, rubberMargin, rubberMargin);

            // Every slot shares one handler because any slot can become the middle one after a
            // swipe.
            imgFullSize1.MediaEnded += new MediaControl.MediaEndedDele(imgFullSize_MediaEnded);
            imgFullSize2.MediaEnded += new MediaControl.MediaEndedDele(imgFullSize_MediaEnded);
            imgFullSize3.MediaEnded += new MediaControl.MediaEndedDele(imgFullSize_MediaEnded);

        }

        /// <summary>
        /// hideHeader also stops the timer and restores the 3-second interval, so the header hides
        /// once per start.
        /// </summary>
        void hideHeaderTimer_Tick(object sender, EventArgs e)
        {
            hideHeader();
            hideHeaderTimer.Stop();
        }

        /// <summary>
        /// With 3 files, ticks 1 to 3 handle indexes 0 to 2 and raise Loading with 1, 2 and 3; tick
        /// 4 finds nothing left and takes the completion branch. With no files, the first tick
        /// completes at once.
        /// </summary>
        void loadMediaTimer_Tick(object sender, EventArgs e)
        {
            if (loadedMedia < mediaFilePathList.Count)
            {
                loadMediaToCache(loadedMedia);
                loadedMedia++;
                // Built after the increment, so the first file shows 1 of the total.
                string info = "正在加载" + loadedMedia.ToString() + "/" + mediaFilePathList.Count + ",请稍候......";
                lbInfo.Content = info;
                if (_loadingEvent != null)
                {
                    _loadingEvent(this,loadedMedia);
                }
            }
            else
            {
                loadMediaTimer.Stop();
                // The slider is unlocked only after every file has been handled.
                psPhoto.IsLocked = false;
                lbInfo.Visibility = Visibility.Collapsed;
                if (_loadCompleteEvent != null)
                {
                    _loadCompleteEvent(this);
                }
            }
        }


        Rectangle currentColorRect;

        Rectangle currentWidthRect;

        /// <summary>
        /// The chosen rectangle widens to 50 and the previous one shrinks back to 20. The stroke
        /// width is taken from the chosen rectangle's Height, so a taller swatch gives a thicker
        /// pen.
        /// </summary>
        private void getStrokeWidthFromWidthRect(Rectangle widthRect)
        {
            if (currentWidthRect != null)
            {
                currentWidthRect.Width = 20;
            }
            widthRect.Width = 50;
            inkCanvas.DefaultDrawingAttributes.Width = widthRect.Height;
            currentWidthRect = widthRect;
        }

        /// <summary>
        /// The chosen rectangle drops its 4-unit margin so it looks larger, and the previous one
        /// gets the margin back. The rectangle's Fill must be a SolidColorBrush, because its Color
        /// is read directly.
        /// </summary>
        private void getStrokeColorFromColorRect(Rectangle colorRect)
        {
            if (currentColorRect != null)
            {
                currentColorRect.Margin = new Thickness(4, 4, 4, 4);
            }
            colorRect.Margin = new Thickness(0, 0, 0, 0);
            inkCanvas.DefaultDrawingAttributes.Color = (colorRect.Fill as SolidColorBrush).Color;
            currentColorRect = colorRect;
        }
        
        /// <summary>
        /// Reads the whole file into memory and closes the reader before decoding, so the bitmap
        /// does not keep the file open. FileShare.ReadWrite lets the file be opened even while
        /// another process is writing it. A missing path leaves the current logo unchanged.
        /// </summary>
        public void SetLogo(string absoluteLogoPath)
        {
            if (File.Exists(absoluteLogoPath))
            {
                BinaryReader reader = new BinaryReader(File.Open(absoluteLogoPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                FileInfo fi = new FileInfo(absoluteLogoPath);
                byte[] imageBytes = reader.ReadBytes((int)fi.Length);
                reader.Close();
                reader.Dispose();
                System.Windows.Media.Imaging.BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();
                bi.BeginInit();
                bi.StreamSource = new MemoryStream(imageBytes);
                bi.EndInit();
                imgLogo.Source = bi;
            }
        }

        private void showText(String text)
        {
            this.lbInfo.Content = text;
        }

        /// <summary>
        /// Adds a thumbnail only for an index that is not in the cache and whose path has a known
        /// media type.
        /// </summary>
        private void loadMediaToCache(int index)
        {
            lock (syncRoot)
            {
                if (!mediaCache.ContainsKey(index))
                {
                    MediaType mType = MediaControl.GetMediaType(mediaFilePathList[index]);
                    if (mType != MediaType.None)
                    {
                        setPhoto(mediaFilePathList[index]);
                    }
                }
            }
        }

        private delegate void setPhotoDele(string filePath);

        /// <summary>
        /// PhotoCard is a UI element, so it is built on the dispatcher thread. Calls from other
        /// threads are marshalled with Dispatcher.Invoke, which blocks until the card has been
        /// added. Each card's tap handler opens the full-size view.
        /// </summary>
        private void setPhoto(string filePath)
        {
            if (Dispatcher.Thread == Thread.CurrentThread)
            {
                PhotoCard pc = new PhotoCard();
                pc.Source = filePath;
                pc.MouseLeftButtonUp += new MouseButtonEventHandler(pc_MouseLeftButtonUp);
                psPhoto.Add(pc);
            }
            else
            {
                Dispatcher.Invoke(new setPhotoDele(setPhoto), filePath);
            }
        }

        /// <summary>
        /// The logo path is built from the current working directory, not from the executable's
        /// folder.
        /// </summary>
        private void AlbumPage_Loaded(object sender, RoutedEventArgs e)
        {
            this.sbMoveLeft = this.Resources["sbMoveLeft"] as Storyboard;
            this.sbMoveRight = this.Resources["sbMoveRight"] as Storyboard;
            this.sbHideHeader = this.Resources["sbHideHeader"] as Storyboard;
            this.sbShowHeader = this.Resources["sbShowHeader"] as Storyboard;
            string absolutePath = Environment.CurrentDirectory + "\\Images\\logo-album.png";
            SetLogo(absolutePath);
        }

        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty =DependencyProperty.Register("Source", typeof(string), typeof(AlbumPage), new UIPropertyMetadata("",SourceChanged));

        /// <summary>
        /// Acts only on an existing directory. The name shown is the last backslash-separated part,
        /// so "D:\Photos\Trip\" gives "Trip" because the trailing empty entry is dropped. Only the
        /// top level of the folder is listed, not subfolders.
        /// </summary>
        private static void SourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            AlbumPage ab = obj as AlbumPage;
            string dirPath = args.NewValue as string;
            if (Directory.Exists(dirPath))
            {
                string[] paths = dirPath.Split(new[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                ab.tbName.Text = paths[paths.Count() - 1];
                string[] files = Directory.GetFiles(dirPath);
                
                ab.setPhotos(files);
            }
        }
        /// <summary>
        /// Filters on the file name alone, keeps the order that Directory.GetFiles returns, and
        /// then starts the load timer.
        /// </summary>
        private void setPhotos(string[] files)
        {
            try
            {
                for (int i = 0; i < files.Count(); i++)
                {
                     string fileName = System.IO.Path.GetFileName(files[i]);
                     if (MediaControl.GetMediaType(fileName) != MediaType.None)
                    {
                        mediaFilePathList.Add(files[i]);
                    }
                }
                loadMediaTimer.Start();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Opens the full-size view at the tapped card's index, found by looking up its path in the
        /// list. Neighbours wrap around: with 5 loaded items, tapping index 0 puts 4 on the left
        /// and 1 on the right, and tapping 4 puts 3 on the left and 0 on the right. With one item,
        /// the side slots are left empty.
        /// </summary>
        private void pc_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PhotoCard pc = sender as PhotoCard;
            if (pc != null)
            {
                tbName.Visibility = Visibility.Hidden;
                imageCanvas.Visibility = Visibility.Visible;
                showingMediaIndex = mediaFilePathList.IndexOf(pc.Source);
                setMediaByIndex(imgMiddle, showingMediaIndex);
                showFileName();

                // Video and audio start playing with the pause button shown; images hide both
                // buttons.
                if (!imgMiddle.IsImage)
                {
                    imgMiddle.Play();
                    mediaPause.Visibility = Visibility.Visible;
                    mediaPlay.Visibility = Visibility.Hidden;
                }
                else
                {
                    mediaPause.Visibility = Visibility.Hidden;
                    mediaPlay.Visibility = Visibility.Hidden;
                }
                if (loadedMedia > 1)
                {
                    int indexLeft = 0, indexRight=0;
                    indexLeft = showingMediaIndex == 0?loadedMedia-1:showingMediaIndex-1;
                    indexRight = showingMediaIndex == loadedMedia-1?0:showingMediaIndex+1;
                    setMediaByIndex(imgLeft, indexLeft);
                    setMediaByIndex(imgRight, indexRight);
                }

                // The first hide comes after 1 second; hideHeader sets the interval back to 3
                // seconds.
                hideHeaderTimer.Interval = TimeSpan.FromSeconds(1);
                hideHeaderTimer.Start();
            }
        }

        private delegate void delegateSetImage(System.Windows.Controls.Image img, int index);

        /// <summary>
        /// Images are decoded with OnLoad caching, so the file is read completely at EndInit and
        /// can be overwritten later by a save. DecodePixelWidth caps the decode at 1920 pixels
        /// wide, and freezing lets a bitmap made on a pool thread be used on the UI thread. Other
        /// media types only pass the path on, and a type that is none of these leaves the slot as
        /// it was.
        /// </summary>
        private void setMediaByIndex(MediaControl mc, int mediaIndex)
        {
            MediaType mType = MediaControl.GetMediaType(mediaFilePathList[mediaIndex]);
            if (mType == MediaType.Image)
            {
                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.DecodePixelWidth = 1920;
                bi.UriSource = new Uri(mediaFilePathList[mediaIndex], UriKind.Absolute);
                bi.EndInit();
                if (bi.CanFreeze)
                {
                    bi.Freeze();
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    mc.SetImage(bi);
                }));
            }
            else if (mType == MediaType.Video || mType == MediaType.Audio)
            {
                mc.SetMedia(mediaFilePathList[mediaIndex]);
            }
        }

        /// <summary>
        /// Compares the text after the last dot, lowercased, so "a.JPG" matches "jpg". A name with
        /// no dot is compared as a whole.
        /// </summary>
        private static bool isPictureFile(string fileName)
        {
            string[] paths = fileName.Split(new char[] { '.' });
            string fileType = paths[paths.Count() - 1].ToLower();
            if (fileType.Equals("jpg") || fileType.Equals("png") || fileType.Equals("bmp")
                || fileType.Equals("jpeg") || fileType.Equals("gif"))
            {
                return true;
            }
            return false;
        }
        

        private void hide()
        {
            this.Visibility = Visibility.Hidden;
            
        }
        /// <summary>
        /// Reapplies the saved setting through the dependency property, whose change callback shows
        /// or hides the toolbar.
        /// </summary>
        public void Show()
        {
            this.Visibility = Visibility.Visible;

            IsMarkEnabled = Properties.Settings.Default.IsMarkEnabled;
        }

        /// <summary>
        /// With no item open, this hides the whole page. With an item open, it closes the full view
        /// only while the header is fully visible; otherwise it does nothing.
        /// </summary>
        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (showingMediaIndex == -1)
            {
                hide();
                return;
            }
                if (headerCanvas.Opacity == 1)
                {
                    hideHeaderTimer.Stop();
                    tbName.Visibility = Visibility.Visible;
                    imageCanvas.Visibility = Visibility.Collapsed;
                    inkCanvas.Strokes.Clear();
                    showingMediaIndex = -1;

                    if (!imgMiddle.IsImage)
                    {
                        imgMiddle.Stop();
                    }
                    imgMiddle.Clear();
                    imgLeft.Clear();
                    imgRight.Clear();

                    // Collects, waits for finalizers, and collects again, so that objects released
                    // by finalizers, such as decoded bitmaps from the cleared slots, are also
                    // reclaimed.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }
        }

        /// <summary>
        /// Using the page as the container keeps the translations in page coordinates, not in those
        /// of the slot that moves.
        /// </summary>
        private void psFullSize_ManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            e.ManipulationContainer = this;
            e.Handled = true;
        }

        /// <summary>
        /// Every drag clears the notes first, because they belong to the item being moved away. A
        /// single item moves at a fifth of the finger's travel, so 100 units moves it 20, and snaps
        /// back when the drag completes. With more items, all three slots move by the same amount
        /// and keep their spacing.
        /// </summary>
        private void psFullSize_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            if (inkCanvas.Strokes.Count > 0)
            {
                inkCanvas.Strokes.Clear();
            }
            if (loadedMedia == 1)
            {
                //只有一张照片,不出现拉动效果,仅居中显示缩小后照片
                Canvas.SetLeft(imgMiddle, Canvas.GetLeft(imgMiddle) + e.DeltaManipulation.Translation.X/5);
            }
            else if (loadedMedia > 1)
            {
                Canvas.SetLeft(imgLeft, Canvas.GetLeft(imgLeft) + e.DeltaManipulation.Translation.X);
                Canvas.SetLeft(imgMiddle, Canvas.GetLeft(imgMiddle) + e.DeltaManipulation.Translation.X);
                Canvas.SetLeft(imgRight, Canvas.GetLeft(imgRight) + e.DeltaManipulation.Translation.X);
                
            }

            e.Handled = true;
        }

        
        /// <summary>
        /// Under 2 units on both axes the gesture is handled as a tap, not a swipe. Otherwise a
        /// move beyond 20 units picks the direction: -35 moves to the next item, 35 to the previous
        /// one, and 15 snaps the slots back.
        /// </summary>
        private void imgFullSize_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            if (Math.Abs(e.TotalManipulation.Translation.X) < 2 && Math.Abs(e.TotalManipulation.Translation.Y) < 2)
            {
                //这种情况被认为是鼠标点击事件
                e.Cancel();
                return;
            }
            if (loadedMedia == 1)
            {
                Canvas.SetLeft(imgMiddle, 0);
                return;
            }
            if (e.TotalManipulation.Translation.X < -20)
            {
                imgMoveLeft();

            }
            else if (e.TotalManipulation.Translation.X > 20)
            {
                imgMoveRight();
            }
            else
            {
                imgReset();
            }
            
        }

        /// <summary>
        /// Set on the first move with the button held in browse mode; tells the button-up and leave
        /// handlers that a drag, not a tap, is ending.
        /// </summary>
        bool isMouseManipulating = false;
        /// <summary>
        /// mouseDownPoint measures the whole drag, and mouseLastPoint measures each step.
        /// </summary>
        Point mouseDownPoint = new Point();
        Point mouseLastPoint = new Point();
        /// <summary>
        /// A new start point is taken only when no drag is in progress.
        /// </summary>
        private void imgFullSize_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (isMouseManipulating == false)
            {
                mouseDownPoint = e.GetPosition(this);
                mouseLastPoint = mouseDownPoint;
            }
        }

        /// <summary>
        /// Drags only in browse mode, so the pen and rubber modes do not move the photos. Each step
        /// moves by the change since the last event: from 300 to 280 moves every slot 20 units
        /// left.
        /// </summary>
        private void imgFullSize_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && inkCanvas.EditingMode == Microsoft.Surface.Presentation.Controls.SurfaceInkEditingMode.EraseByStroke)
            {
                isMouseManipulating = true;
                    Point mp = e.GetPosition(this);
                    double deltaX = mp.X - mouseLastPoint.X;
                    mouseLastPoint = mp;

                    if (inkCanvas.Strokes.Count > 0)
                    {
                        inkCanvas.Strokes.Clear();
                    }
                    if (loadedMedia == 1)
                    {
                        //只有一张照片,不出现拉动效果,仅居中显示缩小后照片
                        Canvas.SetLeft(imgMiddle, Canvas.GetLeft(imgMiddle) + deltaX / 5);
                    }
                    else if (loadedMedia > 1)
                    {
                        Canvas.SetLeft(imgLeft, Canvas.GetLeft(imgLeft) + deltaX);
                        Canvas.SetLeft(imgMiddle, Canvas.GetLeft(imgMiddle) + deltaX);
                        Canvas.SetLeft(imgRight, Canvas.GetLeft(imgRight) + deltaX);

                    }
                

            }
            
            
        }

        /// <summary>
        /// A drag ends with the same 20-unit thresholds, measured from the down point: down at 500
        /// and up at 430 gives -70, so the view moves to the next item. A release without a drag
        /// toggles the header in browse mode only.
        /// </summary>
        private void imgFullSize_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isMouseManipulating)
            {
                isMouseManipulating = false;
                if (loadedMedia == 1)
                {
                    Canvas.SetLeft(imgMiddle, 0);
                    return;
                }
                Point mp = e.GetPosition(this);
                double deltaX = mp.X - mouseDownPoint.X;
                if (deltaX < -20)
                {
                    imgMoveLeft();
                }
                else if (deltaX > 20)
                {
                    imgMoveRight();
                }
                else
                {
                    imgReset();
                }
                return;
            }

            if (inkCanvas.EditingMode == Microsoft.Surface.Presentation.Controls.SurfaceInkEditingMode.EraseByStroke)
            {
                if (isHeaderHidden)
                {
                    showHeader();
                }
                else
                {
                    hideHeader();
                }
            }

        }

        /// <summary>
        /// Finishes a drag when the pointer leaves, as a release would, so the slots do not stay
        /// halfway.
        /// </summary>
        private void imgFullSize_MouseLeave(object sender, MouseEventArgs e)
        {
            if (isMouseManipulating)
            {
                isMouseManipulating = false;
                if (loadedMedia == 1)
                {
                    Canvas.SetLeft(imgMiddle, 0);
                    return;
                }
                Point mp = e.GetPosition(this);
                double deltaX = mp.X - mouseDownPoint.X;
                if (deltaX < -20)
                {
                    imgMoveLeft();
                }
                else if (deltaX > 20)
                {
                    imgMoveRight();
                }
                else
                {
                    imgReset();
                }
            }
        }

        /// <summary>
        /// Parks each side slot one of its own widths off the middle slot.
        /// </summary>
        private void imgReset()
        {
            Canvas.SetLeft(imgLeft, -imgLeft.Width);
            Canvas.SetLeft(imgMiddle, 0);
            Canvas.SetLeft(imgRight, imgRight.Width);
        }

        /// <summary>
        /// Children are retargeted by the current Names because the slot references rotate. The
        /// resource's child order must match: two animations for the left slot, then one for the
        /// middle and one for the right.
        /// </summary>
        private void imgMoveLeft()
        {
            Storyboard.SetTargetName(sbMoveLeft.Children[0], imgLeft.Name);
            Storyboard.SetTargetName(sbMoveLeft.Children[1], imgLeft.Name);
            Storyboard.SetTargetName(sbMoveLeft.Children[2], imgMiddle.Name);
            Storyboard.SetTargetName(sbMoveLeft.Children[3], imgRight.Name);
            sbMoveLeft.Begin();
        }

        /// <summary>
        /// Mirror of imgMoveLeft, with the first two children on the right slot and the last one on
        /// the left.
        /// </summary>
        private void imgMoveRight()
        {
            Storyboard.SetTargetName(sbMoveRight.Children[0], imgRight.Name);
            Storyboard.SetTargetName(sbMoveRight.Children[1], imgRight.Name);
            Storyboard.SetTargetName(sbMoveRight.Children[2], imgMiddle.Name);
            Storyboard.SetTargetName(sbMoveRight.Children[3], imgLeft.Name);
            sbMoveRight.Begin();
        }

        /// <summary>
        /// Moves to the next item, wrapping: with 5 items, index 4 becomes 5 and then 0. The old
        /// middle's playback is stopped before the roles change.
        /// </summary>
        private void sbMoveLeft_Completed(object sender, EventArgs e)
        {
            showingMediaIndex++;
            if (showingMediaIndex == loadedMedia)
            {
                showingMediaIndex = 0;
            }
            showFileName();
            if (!imgMiddle.IsImage)
            {
                imgMiddle.Stop();
            }
            // The old right slot takes the middle position, the old middle goes off to the left,
            // and the old left moves to the right side, where it will be reloaded.
            Canvas.SetLeft(imgLeft, imgLeft.Width);
            Canvas.SetLeft(imgMiddle, -imgMiddle.Width);
            Canvas.SetLeft(imgRight, 0);
            // The references follow the positions: the old middle becomes the left slot, the old
            // right becomes the middle, and the old left becomes the right.
            MediaControl tmp = imgMiddle;
            imgMiddle = imgRight;
            imgRight = imgLeft;
            imgLeft = tmp;
            if (!imgMiddle.IsImage)
            {
                imgMiddle.Play();
                mediaPause.Visibility = Visibility.Visible;
                mediaPlay.Visibility = Visibility.Hidden;
            }
            else
            {
                mediaPause.Visibility = Visibility.Hidden;
                mediaPlay.Visibility = Visibility.Hidden;
            }
            // Preloads the new right-hand neighbour off the UI thread, wrapping past the end. With
            // 5 items and the new index at 4, this loads index 0. The slot and index are taken
            // now, so a quicker next swipe cannot move them before the load runs.
            MediaControl slotRight = imgRight;
            int indexRight = showingMediaIndex + 1;
            if (indexRight == loadedMedia)
            {
                indexRight = 0;
            }
            System.Threading.ThreadPool.QueueUserWorkItem(
              o =>
              {
                  setMediaByIndex(slotRight, indexRight);
              }
            );
        }

        /// <summary>
        /// Moves to the previous item, wrapping: with 5 items, index 0 becomes -1 and then 4.
        /// </summary>
        private void sbMoveRight_Completed(object sender, EventArgs e)
        {
            showingMediaIndex--;
            if (showingMediaIndex == -1)
            {
                showingMediaIndex = loadedMedia - 1;
            }
            showFileName();
            if (!imgMiddle.IsImage)
            {
                imgMiddle.Stop();
            }
            // The old left takes the middle position, the old middle goes to the right, and the
            // old right goes off to the left, where it will be reloaded.
            Canvas.SetLeft(imgLeft, 0);
            Canvas.SetLeft(imgMiddle, imgMiddle.Width);
            Canvas.SetLeft(imgRight, -imgRight.Width);

            // The old middle becomes the right slot, the old left becomes the middle, and the old
            // right becomes the left.
            MediaControl tmp = imgMiddle;
            imgMiddle = imgLeft;
            imgLeft = imgRight;
            imgRight = tmp;
            if (!imgMiddle.IsImage)
            {
                imgMiddle.Play();
                mediaPause.Visibility = Visibility.Visible;
                mediaPlay.Visibility = Visibility.Hidden;
            }
            else
            {
                mediaPause.Visibility = Visibility.Hidden;
                mediaPlay.Visibility = Visibility.Hidden;
            }
            // Preloads the new left-hand neighbour off the UI thread, wrapping below zero. With 5
            // items and the new index at 0, this loads index 4. The slot and index are taken now,
            // as in sbMoveLeft_Completed.
            MediaControl slotLeft = imgLeft;
            int indexLeft = showingMediaIndex - 1;
            if (indexLeft == -1)
            {
                indexLeft = loadedMedia - 1;
            }
            System.Threading.ThreadPool.QueueUserWorkItem(
                (o)=>{
                    setMediaByIndex(slotLeft, indexLeft);
                }
            );
        }

        /// <summary>
        /// Shows the text between the last backslash and the first dot, so
        /// "C:\Album\beach.day1.jpg" shows "beach".
        /// </summary>
        private void showFileName()
        {
            string itemPath = mediaFilePathList[showingMediaIndex];
            string[] nameArray = itemPath.Split(new char[] { '\\' });
            string fileName = nameArray[nameArray.Count() - 1];
            string[] fileNameArray = fileName.Split(new char[] { '.' });
            string realFileName = fileNameArray[0];
            tbFileName.Text = realFileName;
        }

        /// <summary>
        /// Runs the hide animation, stops any pending auto-hide, and resets the interval to 3
        /// seconds for the next showHeader.
        /// </summary>
        private void hideHeader()
        {
            hideHeaderTimer.Interval = TimeSpan.FromSeconds(3);
            hideHeaderTimer.Stop();
            sbHideHeader.Begin();
            isHeaderHidden = true;
        }

        bool isHeaderHidden = false;

        /// <summary>
        /// Restarting the timer hides the header again after the interval unless the user hides it
        /// first.
        /// </summary>
        private void showHeader()
        {

            isHeaderHidden = false;
            sbShowHeader.Begin();
            hideHeaderTimer.Start();
        }

        private void tbName_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Centres the title horizontally on the page's actual width.
            double left = (this.ActualWidth - tbName.ActualWidth) / 2;
            Canvas.SetLeft(tbName, left);
        }

        private Thickness noFocusMargin;
        private Thickness focusMargin;
        private Thickness rubberNoFocusMargin;
        BitmapImage biPen, biPenFocus, biRubber, biRubberFocus;
        /// <summary>
        /// Tapping the pen switches to ink mode, or back to browse mode if ink mode is already on.
        /// Marking the event handled keeps the tap from reaching the view underneath.
        /// </summary>
        private void pen_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (inkCanvas.EditingMode != Microsoft.Surface.Presentation.Controls.SurfaceInkEditingMode.Ink)
            {
                changeToMarkMode();
            }
            else
            {
                changeToNonMarkMode();
            }
            e.Handled = true;

        }

        /// <summary>
        /// Browse mode: manipulation is turned back on so swipes work, and both icons show as
        /// unfocused.
        /// </summary>
        private void changeToNonMarkMode()
        {
            inkCanvas.EditingMode = Microsoft.Surface.Presentation.Controls.SurfaceInkEditingMode.EraseByStroke;
            imageCanvas.IsManipulationEnabled = true;
            imgPen.Source = biPen;
            imgPen.Margin = noFocusMargin;

            imgRubber.Source = biRubber;
            imgRubber.Margin = rubberNoFocusMargin;

        }

        /// <summary>
        /// Manipulation is turned off so pen strokes do not drag the photos.
        /// </summary>
        private void changeToMarkMode()
        {
            inkCanvas.EditingMode = Microsoft.Surface.Presentation.Controls.SurfaceInkEditingMode.Ink;
            imageCanvas.IsManipulationEnabled = false;
            imgRubber.Source = biRubber;
            imgRubber.Margin = rubberNoFocusMargin;
            imgPen.Source = biPenFocus;
            imgPen.Margin = focusMargin;
        }

        /// <summary>
        /// Sets the editing mode to None, turns manipulation off, and shows the rubber as focused.
        /// </summary>
        private void changeToEraseMode()
        {
            inkCanvas.EditingMode = Microsoft.Surface.Presentation.Controls.SurfaceInkEditingMode.None;
            imageCanvas.IsManipulationEnabled = false;
            imgRubber.Source = biRubberFocus;
            imgRubber.Margin = focusMargin;
            imgPen.Source = biPen;
            imgPen.Margin = noFocusMargin;
        }

        /// <summary>
        /// Toggles between this mode and browse mode, in the same way as the pen.
        /// </summary>
        private void rubber_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (inkCanvas.EditingMode != Microsoft.Surface.Presentation.Controls.SurfaceInkEditingMode.None)
            {
                changeToEraseMode();
            }
            else
            {
                changeToNonMarkMode();
            }
            e.Handled = true;
        }

        /// <summary>
        /// The change callback hides the toolbar for false and shows it for any other value.
        /// </summary>
        public bool? IsMarkEnabled
        {
            get { return (bool?)GetValue(IsMarkEnabledProperty); }
            set { SetValue(IsMarkEnabledProperty, value); }
        }

        public static readonly DependencyProperty IsMarkEnabledProperty =
                                  DependencyProperty.Register("IsMarkEnabled", typeof(bool), typeof(AlbumPage),
                                  new UIPropertyMetadata(false, IsMarkEnabledValueChanged));

        private static void IsMarkEnabledValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            AlbumPage page = obj as AlbumPage;
            bool? IsMarkEnabled = args.NewValue as bool?;
            if (IsMarkEnabled == false)
            {
                page.DisableMark();
            }
            else
            {
                page.EnableMark();
            }
        }

        private void DisableMark()
        {
            markTools.Visibility = Visibility.Hidden;
        }

        private void EnableMark()
        {
            markTools.Visibility = Visibility.Visible;
        }

        private void inkCanvas_StrokeErased(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Picking a colour also switches to ink mode, so the next stroke uses it.
        /// </summary>
        private void colorRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (inkCanvas.EditingMode != Microsoft.Surface.Presentation.Controls.SurfaceInkEditingMode.Ink)
            {
                changeToMarkMode();
            }
            getStrokeColorFromColorRect(sender as Rectangle);
        }

        /// <summary>
        /// Each swatch and its backing element select the same width rectangle; tapping
        /// mediumPenBack selects mediumPen.
        /// </summary>
        private void widthRect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (inkCanvas.EditingMode != Microsoft.Surface.Presentation.Controls.SurfaceInkEditingMode.Ink)
            {
                changeToMarkMode();
            }
            if (sender == thinPen || sender == thinPenBack)
            {
                getStrokeWidthFromWidthRect(thinPen);
            }
            else if (sender == mediumPen || sender == mediumPenBack)
            {
                getStrokeWidthFromWidthRect(mediumPen);
            }
            else if (sender == widePen || sender == widePenBack)
            {
                getStrokeWidthFromWidthRect(widePen);
            }
        }

        /// <summary>
        /// Swaps to the play button and pauses the middle slot.
        /// </summary>
        private void mediaPause_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            

            mediaPause.Visibility = Visibility.Hidden;
            mediaPlay.Visibility = Visibility.Visible;
            imgMiddle.Pause();
            e.Handled = true;
        }

        private void mediaPlay_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mediaPlay.Visibility = Visibility.Hidden;
            mediaPause.Visibility = Visibility.Visible;
            imgMiddle.Play();
            e.Handled = true;
        }

        /// <summary>
        /// Shows the play button so the item can be restarted, whichever slot raised the event.
        /// </summary>
        private void imgFullSize_MediaEnded()
        {
            mediaPause.Visibility = Visibility.Hidden;
            mediaPlay.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Saving overwrites the shown file with the strokes baked in, so they can no longer be
        /// erased afterwards. Cancelling keeps the strokes on the ink canvas, and notes over a
        /// video or audio item are not saved.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Offered only when there are notes and the shown path has a picture extension.
            if (inkCanvas.Strokes.Count > 0 && isPictureFile(mediaFilePathList[showingMediaIndex]))
            {
                MessageBoxResult result = MessageBox.Show("标记保存后将无法擦除，是否将标记保存至图片？", "提示", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    string path = mediaFilePathList[showingMediaIndex];
                    ImageSource imgSource = imgMiddle.ImageSource;
                    // A photo that cannot be rewritten, such as a read-only file, keeps its notes
                    // on the ink canvas.
                    try
                    {
                        saveInkToImage(inkCanvas, path, path);
                    }
                    catch (Exception exp)
                    {
                        MessageBox.Show("标记保存失败：" + exp.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    // The slot is cleared and the item decoded again from the rewritten file with
                    // OnLoad caching, so the saved notes show at once and the cache holds the new
                    // bitmap for this index.
                    imgMiddle.Clear();
                    mediaCache.Remove(showingMediaIndex);
                    BitmapImage bi = new BitmapImage();
                    bi.BeginInit();
                    bi.CacheOption = BitmapCacheOption.OnLoad;
                    bi.DecodePixelWidth = 1920;
                    bi.UriSource = new Uri(mediaFilePathList[showingMediaIndex], UriKind.Absolute);
                    bi.EndInit();
                    if (bi.CanFreeze)
                    {
                        bi.Freeze();
                    }
                    mediaCache.Add(showingMediaIndex, bi);
                    imgMiddle.SetImage(bi);
                }
            }
        }

        /// <summary>
        /// Flattens the on-screen notes into the photo file itself. Only paths with a picture
        /// extension are written, in the format that the extension names; for any other path
        /// nothing happens and the strokes stay. The output is always a 1920x1080 frame on a white
        /// background.
        /// </summary>
        private void saveInkToImage(Microsoft.Surface.Presentation.Controls.SurfaceInkCanvas inkCanvas, string backgroundImagePath, string savingPath)
        {

            if (isPictureFile(savingPath))
            {

                // The whole file is read into memory and the reader closed before the same path is
                // overwritten further down.
                BinaryReader reader = new BinaryReader(File.Open(backgroundImagePath, FileMode.Open));
                FileInfo fi = new FileInfo(backgroundImagePath);
                byte[] imageBytes = reader.ReadBytes((int)fi.Length);
                reader.Close();
                reader.Dispose();
                System.Windows.Media.Imaging.BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();
                bi.BeginInit();
                bi.StreamSource = new MemoryStream(imageBytes);
                bi.EndInit();
                int screenWidth = 1920, screenHeight = 1080;
                //图片缩放比例
                double heightRatio = screenHeight / bi.Height;
                double widthRatio = screenWidth / bi.Width;
                double ratio = Math.Min(heightRatio, widthRatio);

                double realRelativeWidth = bi.Width * ratio;
                double realRelativeHeight = bi.Height * ratio;
                double realRelativeX = (screenWidth - realRelativeWidth) / 2;
                double realRelativeY = (screenHeight - realRelativeHeight) / 2;
                //按照比例缩放图片的绘图矩形
                Rect backgroundRect = new Rect(realRelativeX, realRelativeY, realRelativeWidth,
                 realRelativeHeight);
                // The ink layer covers the whole frame, and the VisualBrush stretches the ink
                // canvas to fill it.
                Rect foregroundRelativeRect = new Rect(0, 0, screenWidth, screenHeight);
                // At 96 DPI, one pixel equals one device-independent unit, so the frame is exactly
                // 1920 by 1080 pixels.
                RenderTargetBitmap rtb = new RenderTargetBitmap(screenWidth, screenHeight, 96d, 96d, PixelFormats.Default);
                DrawingVisual dv = new DrawingVisual();

                using (DrawingContext ctx = dv.RenderOpen())
                {
                    VisualBrush vb = new VisualBrush(inkCanvas);
                    // Drawn in order, each on top of the last: white fills any bars left beside
                    // the photo, then the photo, then the ink.
                    ctx.DrawRectangle(Brushes.White, null, new Rect(0, 0, screenWidth, screenHeight));
                    //按照比例绘制图片
                    ctx.DrawImage(bi, backgroundRect);
                    ctx.DrawRectangle(vb, null, foregroundRelativeRect);

                }

                rtb.Render(dv);

                // FileMode.Create truncates the existing file before the new image is written.
                using (FileStream fileStream = new FileStream(savingPath, FileMode.Create, FileAccess.Write))
                {

                    // BMP is the default, which covers ".bmp"; the other picture extensions choose
                    // their own encoder.
                    BitmapEncoder encoder = new BmpBitmapEncoder();
                    string extension = System.IO.Path.GetExtension(savingPath).ToLower();
                    if (extension == ".png")
                        encoder = new PngBitmapEncoder();
                    else if (extension == ".jpg" || extension == ".jpeg")
                        encoder = new JpegBitmapEncoder();
                    else if (extension == ".gif")
                        encoder = new GifBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(rtb));
                    encoder.Save(fileStream);
                    fileStream.Close();
                }

                // The strokes are cleared only after the file has been written, so an exception
                // before this point leaves them on the canvas.
                inkCanvas.Strokes.Clear();
            }
        }

        private void tbFileName_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Centres the file name on the image canvas's set Width, using the label's new width.
            Canvas.SetLeft(tbFileName, (imageCanvas.Width - e.NewSize.Width)/2);
        }
    }
}
