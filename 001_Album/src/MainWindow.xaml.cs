/*
 * A photo album browser window, gated by a trial and registration check that runs before anything
 * else is set up. If the constructor's check fails the window closes. Otherwise, once the window
 * has loaded, it applies the saved theme, logo and album root, and loads one album card per
 * subdirectory through a short timer that only restarts when the previous card reports
 * LoadComplete. Navigation uses a stack of card lists whose top list is what psAlbums shows:
 * clicking a card either pushes its subfolders or opens its page, and the back image pops. Alt+F
 * opens a configuration dialog whose results are applied at once and saved in Settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.IO;
using System.Windows.Input;

namespace Album
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Number of directories whose loading has started, which is also the index of the next
        /// directory to load; loadAlbum resets it to zero.
        /// </summary>
        private int albumLoadedCount;
        /// <summary>
        /// Immediate subdirectories of the album root, set by loadAlbum and read by each loading
        /// tick.
        /// </summary>
        private string[] directories;
        /// <summary>
        /// Cards for the top-level albums. This same list instance always sits at the bottom of
        /// albumCardStack, and cleanAlbums clears it rather than replacing it.
        /// </summary>
        private List<UIElement> rootAlbumCards;
        /// <summary>
        /// Navigation history: the top list is the one shown in psAlbums, and Count == 1 means the
        /// root level is displayed.
        /// </summary>
        private Stack<List<UIElement>> albumCardStack;
        /// <summary>
        /// Trial reminder that fires every five minutes once started; its tick handler stops it
        /// while the dialogs are open.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer regRemider;
        private System.Windows.Threading.DispatcherTimer loadAlbumTimer;
        /// <summary>
        /// Label visibility saved when leaving the root level and restored by the back button.
        /// </summary>
        private Visibility lbInfoOldVisibility;
        private string appName = "EGallery";
        /// <summary>
        /// Run limit for unregistered use, compared with the stored used count and shown in the
        /// trial messages.
        /// </summary>
        private int tryTimes = 30;
        private object syncRoot = new object();

        public MainWindow()
        {
            InitializeComponent();

            regRemider = new System.Windows.Threading.DispatcherTimer();
            regRemider.Interval = TimeSpan.FromMinutes(5);
            regRemider.IsEnabled = false;
            regRemider.Tick += new EventHandler(regRemider_Tick);
            // A false result means the user declined or failed to register, so the window closes
            // without wiring any loading.
            if (checkRegistration(appName))
            {
                                
                // Portrait mode swaps the window to 540x960 and moves the fixed canvas elements.
                // This is applied only here, so a changed IsPortrai setting takes effect on the
                // next start.
                if (Properties.Settings.Default.IsPortrai)
                {
                    this.Width = 540;
                    this.Height = 960;
                    mainCanvas.Width = 540;
                    mainCanvas.Height = 960;
                    psAlbums.Height = 900;
                    psAlbums.Width = 540;
                    Canvas.SetLeft(imgLogo, 170);
                    Canvas.SetLeft(albumBack, 329);
                    Canvas.SetTop(albumBack, 80);
                    Canvas.SetTop(lbInformation, 470);
                    Canvas.SetLeft(imgUDRightBottom, 490);
                    Canvas.SetTop(imgUDRightBottom, 900);
                }
                this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
                psAlbums.SetViewMode(PageSliderViewMode.Medium);
                albumCardStack = new Stack<List<UIElement>>();
                rootAlbumCards = new List<UIElement>();


                // The stack must never be empty; the back handler and loadAlbumFromPath both read
                // its Count.
                albumCardStack.Push(rootAlbumCards);

                loadAlbumTimer = new System.Windows.Threading.DispatcherTimer();
                // The 10 ms interval only defers the next load to a later dispatcher turn; the
                // timer is stopped again on every tick.
                loadAlbumTimer.Interval = TimeSpan.FromMilliseconds(10);
                loadAlbumTimer.Tick += new EventHandler(loadAlbumTimer_Tick);
            }
            else
            {
                this.Close();
            }
        }

        void regRemider_Tick(object sender, EventArgs e)
        {
            // Stopped first so the reminder cannot fire again while the dialogs below are open.
            this.regRemider.Stop();
            bool oldIsTopmost = this.Topmost;
            // Topmost is cleared so the message box and the registration dialog can appear above
            // this window, and it is restored at the end.
            if (oldIsTopmost)
                this.Topmost = false;
            MessageBoxResult result = MessageBox.Show("您现在使用的是试用版，该软件可以免费试用" + tryTimes.ToString() + "次！\r\n请尽快完成注册。\r\n\r\n您要现在注册吗？", "提示", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
            if (result == MessageBoxResult.Yes)
            {
                Register registe = new Register(appName);
                registe.ShowDialog();
                if (Keygen.RegisterHelper.CheckRegistry(appName))
                {
                    this.lbTrial.Visibility = System.Windows.Visibility.Hidden;
                    Keygen.RegisterHelper.ClearUsedTimes(appName);
                }
                else
                {
                    // Registration was not confirmed, so the reminder is rearmed for another five
                    // minutes.
                    regRemider.Start();
                }
            }
            else
            {
                regRemider.Start();
            }
            this.Topmost = oldIsTopmost;
        }

        /// <summary>
        /// Returns false only when the user cancels or fails to register, which makes the
        /// constructor close the window. With tryTimes at 30, a used count of 29 still passes (the
        /// count is increased), while 30 takes the blocking branch.
        /// </summary>
        private bool checkRegistration(string appName)
        {
            bool isRegistered = Keygen.RegisterHelper.CheckRegistry(appName);


            if (!isRegistered)
            {
                int usedTimes = Keygen.RegisterHelper.GetUsedTimes(appName);
                // At or over the limit, the run continues only if the user chooses Yes, the dialog
                // returns true, and CheckRegistry then succeeds.
                if (usedTimes >= tryTimes)
                {
                    MessageBoxResult result = MessageBox.Show("您的试用次数已到，注册后方可继续使用。\r\n\r\n您要现在注册吗？", "警告", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.Yes)
                    {
                        Register registe = new Register(appName);
                        bool? res = registe.ShowDialog();
                        if (res == true)
                        {
                            if (!Keygen.RegisterHelper.CheckRegistry(appName))
                                return false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Under the limit: Yes opens registration, Cancel ends the run, and No
                    // continues with the periodic reminder. Every path that continues unregistered
                    // increases the used count.
                    MessageBoxResult result2 = MessageBox.Show("您现在使用的是试用版，该软件可以免费试用" + tryTimes.ToString() + "次！\r\n" + "您已使用了本软件" + usedTimes + "次，请尽快完成注册。" + "\r\n\r\n您要现在注册吗？", "提示", MessageBoxButton.YesNoCancel, MessageBoxImage.Asterisk);
                    if (result2 == MessageBoxResult.Yes)
                    {
                        Register regist = new Register(appName);
                        regist.ShowDialog();
                        // After Yes, the reminder timer is not started, even when registration did
                        // not succeed.
                        if (!Keygen.RegisterHelper.CheckRegistry(appName))
                        {
                            Keygen.RegisterHelper.IncreaseUsedTimes(appName);
                        }
                        else
                        {
                            this.lbTrial.Visibility = System.Windows.Visibility.Hidden;
                            Keygen.RegisterHelper.ClearUsedTimes(appName);
                        }
                    }
                    else if (result2 == MessageBoxResult.Cancel)
                    {
                        return false;
                    }
                    else
                    {
                        this.regRemider.Start();

                        Keygen.RegisterHelper.IncreaseUsedTimes(appName);
                    }
                }
            }
            else
            {
                this.lbTrial.Visibility = System.Windows.Visibility.Hidden;
                Keygen.RegisterHelper.ClearUsedTimes(appName);
            }
            return true;
        }

        private void loadAlbumTimer_Tick(object sender, EventArgs e)
        {
            // Each tick loads at most one directory. The chain continues only when
            // albumCard_LoadComplete restarts the timer, so albums load strictly one after
            // another.
            loadAlbumTimer.Stop();
            bool goOn = false;
            // The index is captured before the increment. With three directories, ticks load
            // indices 0, 1 and 2; the fourth tick sees the count equal to 3 and takes the
            // finishing branch.
            int i = albumLoadedCount;
            lock (syncRoot)
            {

                if (albumLoadedCount < directories.Count())
                {
                    albumLoadedCount++;
                    goOn = true;
                }

                if (goOn)
                {
                    loadAlbumFromPath(directories[i]);
                }
                else
                {
                    // All directories have been started, so the slider is unlocked and the
                    // progress label is hidden.
                    psAlbums.IsLocked = false;
                    lbInformation.Visibility = Visibility.Hidden;
                    // The saved value too, so going back from a nested level does not show the
                    // label again.
                    lbInfoOldVisibility = Visibility.Hidden;
                }
            }
            // A full blocking collection, with a wait for finalizers, runs after every tick on the
            // UI thread.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        private void loadAlbumFromPath(string sourcePath)
        {
            AlbumCard albumCard = new AlbumCard();
            // Every new card joins the root list. It is shown at once only if the user is still at
            // the root level; otherwise it appears when the back button returns to the root.
            rootAlbumCards.Add(albumCard);
            
            if (albumCardStack.Count == 1)
                psAlbums.Add(albumCard);
            
            // Handlers are attached before Source is assigned, so a LoadComplete raised during
            // that assignment is still received.
            albumCard.MouseLeftButtonUp += new MouseButtonEventHandler(albumCard_MouseLeftButtonUp);
            albumCard.LoadComplete += new AlbumCard.AlbumLoadEvent(albumCard_LoadComplete);
            albumCard.Source = sourcePath;
            // albumLoadedCount has already been incremented, so the first album is reported as
            // number 1 of the total.
            lbInformation.Content = "第" + albumLoadedCount + "个相册\"" + albumCard.AlbumName + "\"正在加载，共" + directories.Count() + "个相册需要加载，请稍候";
        }

        void albumCard_LoadComplete(AlbumCard sender)
        {
            // Restarting the timer schedules the next directory load.
            loadAlbumTimer.Start();
        }

        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The resource is removed and added again so elements that use themeBrush pick up the
            // colour stored in Settings.
            Application.Current.Resources.Remove("themeBrush");
            Color c = Color.FromArgb(Properties.Settings.Default.ThemeColor.A, Properties.Settings.Default.ThemeColor.R, Properties.Settings.Default.ThemeColor.G, Properties.Settings.Default.ThemeColor.B);
            Application.Current.Resources.Add("themeBrush", new SolidColorBrush(c));

            // The logo and default album paths depend on the process current directory.
            string rootPath = Environment.CurrentDirectory;
            string albumLogoPath = rootPath + "\\Images\\logo-mainPage.png";

            setLogo(albumLogoPath);

            string albumPath;
            if (System.IO.Directory.Exists(Properties.Settings.Default.AlbumPath))
                albumPath = Properties.Settings.Default.AlbumPath;
            else
            {
                // When the saved album path no longer exists, the path falls back to an Albums
                // folder under the current directory, and that fallback is saved.
                albumPath = rootPath + "\\Albums";
                Properties.Settings.Default.AlbumPath = albumPath;
                Properties.Settings.Default.Save();
            }

            if (Properties.Settings.Default.IsUpsideDownEnabled)
            {
                this.imgUDLeftTop.Visibility = Visibility.Visible;
                this.imgUDRightBottom.Visibility = Visibility.Visible;
            }
            else
            {
                this.imgUDLeftTop.Visibility = Visibility.Collapsed;
                this.imgUDRightBottom.Visibility = Visibility.Collapsed;
            }
            loadAlbum(albumPath);
        }

        private void loadAlbum(string albumRootDir)
        {
            if (System.IO.Directory.Exists(albumRootDir))
            {
                lbInformation.Visibility = Visibility.Visible;
                
                // Only top-level subdirectories become root album cards.
                directories = System.IO.Directory.GetDirectories(albumRootDir);
                loadAlbumTimer.Start();
                // Resetting after Start is still in time: DispatcherTimer ticks run on this UI
                // thread, so the first tick cannot run until this method returns.
                albumLoadedCount = 0;
            }
            else
            {
                // When the root is missing, no timer starts and the label tells the user to open
                // configuration with Alt+F.
                lbInformation.Content = "未找到相册路径,请按\"Alt+F\"键调出配置窗口进行配置";
            }
        }

        void albumCard_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if ((sender is AlbumCard))
            {

                AlbumCard card = sender as AlbumCard;
                // Saved only when leaving the root level, so the back button can restore the label
                // there.
                if (albumCardStack.Count == 1)
                    lbInfoOldVisibility = lbInformation.Visibility;
                lbInformation.Visibility = Visibility.Hidden;
                albumPageCanvas.Children.Clear();
                if (card.SubFolders != null)
                {
                    // Entering a folder pushes its child list, so the back handler can later pop
                    // it.
                    albumCardStack.Push(card.SubFolders);
                    // Count 2 means the user has just left the root, so the back button is
                    // animated in only once per descent.
                    if (albumCardStack.Count == 2)
                    {
                        System.Windows.Media.Animation.Storyboard sb = this.Resources["albumBackShow"] as System.Windows.Media.Animation.Storyboard;
                        sb.Begin();
                    }
                    psAlbums.Clear();
                    foreach (var v in card.SubFolders)
                    {
                        AlbumCard tmpCard = v as AlbumCard;
                        // Removing the handler before adding it keeps exactly one subscription per
                        // card, even when the same folder is opened repeatedly.
                        tmpCard.MouseLeftButtonUp -= new MouseButtonEventHandler(albumCard_MouseLeftButtonUp);
                        tmpCard.MouseLeftButtonUp += new MouseButtonEventHandler(albumCard_MouseLeftButtonUp);
                        psAlbums.Add(tmpCard);
                    }

                }
                else if (card.AlbumPage != null)
                {
                    AlbumPage page = card.AlbumPage;
                    // The page is sized to the canvas's current actual size and pinned at its
                    // top-left corner.
                    page.Width = albumPageCanvas.ActualWidth;
                    page.Height = albumPageCanvas.ActualHeight;
                    Canvas.SetLeft(page, 0);
                    Canvas.SetTop(page, 0);
                    albumPageCanvas.Children.Add(card.AlbumPage);
                    page.Show();
                }
            }
            // Marking the event handled stops the click from bubbling to parent elements.
            e.Handled = true;
        }

        private void lbInformation_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Centres the label on the page canvas. For example, a canvas of 540 and a label of
            // 300 give a left of 120.
            double newLabelLeft =  (albumPageCanvas.ActualWidth - lbInformation.ActualWidth) / 2;
            if (newLabelLeft > 0)
            {
                Canvas.SetLeft(lbInformation, newLabelLeft);
            }
            else
            {
                lbInformation.Width = albumPageCanvas.ActualWidth;
                Canvas.SetLeft(lbInformation, 0);
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only when Alt is the sole modifier and the event's key states equal the current
            // states of F.
            if (Keyboard.Modifiers == ModifierKeys.Alt && e.KeyStates == Keyboard.GetKeyStates(Key.F))
            {
                // The reminder and Topmost are suspended while the dialog is open and are restored
                // afterwards, even if the dialog is cancelled.
                bool oldIsRegModEnable = this.regRemider.IsEnabled;
                if (oldIsRegModEnable)
                    this.regRemider.Stop();
                bool oldIsTopmost = this.Topmost;
                if (this.Topmost)
                    this.Topmost = false;
                ConfigWindow config = new ConfigWindow();
                bool? configResult = config.ShowDialog();
                // Nothing is applied or saved unless the dialog returns true.
                if (configResult != null && configResult == true)
                {
                    if (config.IsThemeChanged)
                    {
                        Application.Current.Resources.Remove("themeBrush");
                        SolidColorBrush brush = new SolidColorBrush(config.ThemeColor);
                        Application.Current.Resources.Add("themeBrush", brush);
                        Properties.Settings.Default.ThemeColor = System.Drawing.Color.FromArgb(config.ThemeColor.A, config.ThemeColor.R, config.ThemeColor.G, config.ThemeColor.B);
                    }


                    if (config.IsAlbumRootPathChanged)
                    {
                        // The old cards are dropped before reloading from the new root, leaving
                        // the stack with only the emptied root list.
                        cleanAlbums();
                        loadAlbum(config.AlbumRootPath);
                        // The new path is stored in Settings and saved by the Save call at the end
                        // of this block.
                        Properties.Settings.Default.AlbumPath = config.AlbumRootPath;
                    }

                    if (config.IsAlbumLogoChanged)
                    {
                        try
                        {
                            // These paths are relative to the current directory, as is the startup
                            // logo path. A copy failure is shown in a message box, and the other
                            // settings are still saved.
                            if (!Directory.Exists("Images"))
                                Directory.CreateDirectory("Images");
                            File.Copy(config.AlbumLogoPath, "Images\\logo-album.png", true);
                        }
                        catch (Exception exp)
                        {
                            MessageBox.Show("专辑logo保存失败：" + exp.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    

                    if (config.IsMainPageLogoChanged)
                    {
                        // The new logo is shown from the chosen file first, then copied over the
                        // startup logo file so it is used on the next start.
                        setLogo(config.MainPageLogoPath);
                        try
                        {
                            if (!Directory.Exists("Images"))
                                Directory.CreateDirectory("Images");
                            File.Copy(config.MainPageLogoPath, "Images\\logo-mainPage.png", true);
                        }
                        catch (Exception exp)
                        {
                            MessageBox.Show("主页logo保存失败：" + exp.Message, "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    if (config.IsUpsideDownEnabled)
                    {
                        this.imgUDLeftTop.Visibility = Visibility.Visible;
                        this.imgUDRightBottom.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        this.imgUDLeftTop.Visibility = Visibility.Collapsed;
                        this.imgUDRightBottom.Visibility = Visibility.Collapsed;
                    }
                    // Layout for portrait mode is applied only in the constructor, so this setting
                    // is saved here but not applied now.
                    Properties.Settings.Default.IsPortrai = config.IsPortrait;
                    Properties.Settings.Default.IsMarkEnabled = config.IsMarkEnabled;
                    Properties.Settings.Default.IsUpsideDownEnabled = config.IsUpsideDownEnabled;
                    Properties.Settings.Default.IsShowFileNameEnabled = config.IsShowFileNameEnabled;
                    Properties.Settings.Default.Save();
                }

                this.Topmost = oldIsTopmost;


                if (oldIsRegModEnable)
                    this.regRemider.Start();
            }
        }

        private void setLogo(string absoluteLogoPath)
        {
            // A missing file leaves the current logo unchanged.
            if (File.Exists(absoluteLogoPath))
            {
                // The file is read fully into memory and the reader is closed before decoding. As
                // a result, the image does not keep the file open, and Images\logo-mainPage.png
                // can later be overwritten by File.Copy in Window_KeyDown.
                BinaryReader br = new BinaryReader(File.Open(absoluteLogoPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                FileInfo fileInfo = new FileInfo(absoluteLogoPath);

                byte[] imgByteArray = br.ReadBytes((int)fileInfo.Length);
                br.Close();
                br.Dispose();


                System.Windows.Media.Imaging.BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();
                bi.BeginInit();
                bi.StreamSource = new MemoryStream(imgByteArray);
                bi.EndInit();
                imgLogo.Source = bi;
            }
        }

        private void cleanAlbums()
        {
            // The root list is emptied in place and pushed back, so the stack again holds exactly
            // the root level.
            rootAlbumCards.Clear();
            albumCardStack.Clear();
            albumPageCanvas.Children.Clear();
            psAlbums.Clear();
            albumCardStack.Push(rootAlbumCards);

            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void imgLogo_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Centering waits until the window has loaded. For example, a canvas width of 540 and
            // a logo width of 200 give a left of 170.
            if (this.IsLoaded)
            {
                Canvas.SetLeft(imgLogo, (mainCanvas.Width - imgLogo.ActualWidth) / 2);
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The guard keeps the root list on the stack.
            if (albumCardStack.Count > 1)
            {
                albumCardStack.Pop();
                // Popping and pushing the parent back reads the new top without removing it. For
                // example, with the stack root, A, B, the click shows A and leaves a count of 2.
                List<UIElement> currentFolders = albumCardStack.Pop();
                albumCardStack.Push(currentFolders);
                psAlbums.SetSource(currentFolders);


                // Back at the root, the label is restored and the back button is hidden again.
                if (albumCardStack.Count == 1)
                {
                    lbInformation.Visibility = lbInfoOldVisibility;
                    System.Windows.Media.Animation.Storyboard sb = this.Resources["albumBackHide"] as System.Windows.Media.Animation.Storyboard;
                    sb.Begin();
                }

            }

        }

        private void imgUDRightBottom_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //翻转
            TransformGroup tg = this.mainCanvas.RenderTransform as TransformGroup;
            // Relies on mainCanvas.RenderTransform being a TransformGroup whose first child is a
            // ScaleTransform. Negating ScaleY flips the canvas vertically, and each click toggles
            // between the two states.
            ScaleTransform st = tg.Children[0] as ScaleTransform;
            st.ScaleY *= -1;
            // In portrait mode X is negated as well, so the canvas turns 180 degrees instead of
            // being mirrored.
            if (Properties.Settings.Default.IsPortrai)
                st.ScaleX *= -1;
        }

        private void imgUDLeftTop_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //翻转
            TransformGroup tg = this.mainCanvas.RenderTransform as TransformGroup;
            // Same toggle as the bottom-right image, so either corner undoes the other's flip.
            ScaleTransform st = tg.Children[0] as ScaleTransform;
            st.ScaleY *= -1;
            // As in the other corner handler, portrait mode adds the horizontal flip to give a
            // 180-degree turn.
            if (Properties.Settings.Default.IsPortrai)
                st.ScaleX *= -1;
        }
    }
}
