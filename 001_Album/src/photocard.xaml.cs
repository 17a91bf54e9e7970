/*
 * Shows one media file as a card. Setting Source to a path loads that file into the embedded media
 * control and labels the card with a short name. The change callback first checks that the file
 * exists. setMedia then decodes images itself, hands audio and video paths to the media control,
 * and sets the label. The constructor decides once, from application settings, whether the label
 * is visible.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Album
{
    public partial class PhotoCard : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Gets or sets the Source dependency property.
        /// </summary>
        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(string), typeof(PhotoCard),
              new UIPropertyMetadata("", new PropertyChangedCallback(SourceChanged)));

        private static void SourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            PhotoCard photoCard = obj as PhotoCard;
            string newPath = args.NewValue as string;

            // A path to a missing file leaves the previous content and label unchanged.
            if (System.IO.File.Exists(newPath))
            {
                photoCard.setMedia(newPath);
            }
        }

        private void setMedia(string source)
        {
            if (MediaControl.GetMediaType(source) == MediaType.Image)
            {
                BitmapImage bi = new BitmapImage();
                bi.BeginInit();
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.DecodePixelWidth = 200;
                bi.UriSource = new Uri(source, UriKind.Absolute);
                bi.EndInit();

                // Freezing makes the bitmap read-only, so the media control can hold it without
                // change tracking and it can be used from other threads.
                if (bi.CanFreeze)
                    bi.Freeze();

                media.SetImage(bi);
            }
            else if ((MediaControl.GetMediaType(source) == MediaType.Video) || (MediaControl.GetMediaType(source) == MediaType.Audio))
            {
                media.SetMedia(source);
            }

            // Runs for every type, so a file with an unknown extension still gets a label even
            // though no media is shown.
            showFileName(source);
        }

        private void showFileName(string filePath)
        {
            // Keeps the segment after the last backslash and then the text before its first dot;
            // for example, "C:\pics\my.trip.jpg" shows "my".
            string[] pathSplit = filePath.Split('\\');
            string fileName = pathSplit[pathSplit.Count() - 1];
            string[] fileSplit = fileName.Split('.');

            tbMediaName.Text = fileSplit[0];
        }

        #endregion

        public PhotoCard()
        {
            InitializeComponent();
            // The setting is read only at construction, so changing it later does not affect cards
            // that already exist.
            if (Properties.Settings.Default.IsShowFileNameEnabled)
                tbMediaName.Visibility = Visibility.Visible;
            else
                tbMediaName.Visibility = Visibility.Collapsed;
        }
    }
}
