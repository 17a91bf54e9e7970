/*
 * Shows one media file at a time, either as a decoded image in the image element or as audio or
 * video in the media element, and offers play, pause, stop and mute for the latter. GetMediaType
 * classifies a path by extension, and SetMedia uses it to pick a branch. SetImage instead takes a
 * bitmap built elsewhere. Every loading branch sets isImage and clears the other element's source,
 * and the playback methods do nothing while isImage is true.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using Microsoft.Surface.Presentation.Controls;
using System.Drawing.Imaging;

namespace Album
{
    public partial class MediaControl : UserControl
    {
        public delegate void MediaEndedDele();
        /// <summary>
        /// Raised after playback reaches the end and the element has been stopped; it carries no
        /// argument saying which file ended.
        /// </summary>
        public event MediaEndedDele MediaEnded;

        public delegate void setMediaDele(string mediaPath);

        /// <summary>
        /// True while the image element holds the content, so Play, Stop, Mute and Pause are
        /// ignored for images.
        /// </summary>
        private bool isImage;

        public bool IsImage
        {
            get { return isImage; }
        }

        public MediaControl()
        {
            InitializeComponent();
        }

        private void SetImage(string source)
        {
            BitmapImage bi = new BitmapImage();

            bi.BeginInit();
            // Only the width is set, so the decoder scales the height to keep the aspect ratio;
            // for example, a 4000x3000 photo decodes to 200x150.
            bi.DecodePixelWidth = 200;
            bi.UriSource = new Uri(source, UriKind.Absolute);
            // OnLoad reads the whole file into memory during EndInit, so the bitmap does not
            // depend on the file stream afterwards.
            bi.CacheOption = BitmapCacheOption.OnLoad;
            bi.EndInit();
            isImage = true;
            mediaElem.Source = null;
            image.Source = bi;
            GC.Collect();
            GC.WaitForFullGCComplete();
            GC.Collect();
            GC.WaitForFullGCComplete();
        }

        /// <summary>
        /// Get media type.
        /// </summary>
        public static MediaType GetMediaType(string fileName)
        {
            string[] pathSplit = fileName.Split('.');
            // Takes the text after the last dot, lower-cased, so "Clip.MP4" gives "mp4". A name
            // with no dot yields the whole name, which matches no extension and gives None.
            string fileExtension = pathSplit[pathSplit.Count() - 1].ToLower();

            if ((fileExtension.Equals("jpg")) || (fileExtension.Equals("png")) || (fileExtension.Equals("bmp")) || (fileExtension.Equals("jpeg")) || (fileExtension.Equals("gif")))
                return MediaType.Image;
            if (fileExtension.Equals("mp3"))
                return MediaType.Audio;
            if ((fileExtension.Equals("wmv")) || (fileExtension.Equals("avi")) || (fileExtension.Equals("mp4")) || (fileExtension.Equals("mpeg")) || (fileExtension.Equals("mpg")) || (fileExtension.Equals("mov")))
                return MediaType.Video;
            return MediaType.None;
        }

        /// <summary>
        /// Set media path to MediaElement in grid.
        /// </summary>
        /// <param name="mediaPath">
        /// Path to file with media.
        /// </param>
        public void SetMedia(string mediaPath)
        {
            // Calls from other threads are re-sent to the dispatcher thread with Invoke, which
            // blocks until the nested call has run there.
            if (this.Dispatcher.Thread != Thread.CurrentThread)
            {
                this.Dispatcher.Invoke(
                      new setMediaDele(SetMedia),
                      new object[] { mediaPath }
                      );

            }
            else
            {
                try
                {
                    // A None type matches no case, so the current content and isImage stay as they
                    // were.
                    switch (GetMediaType(mediaPath))
                    {
                        case MediaType.Image:
                            this.SetImage(mediaPath);
                            break;
                        case MediaType.Video:
                            image.Source = null;
                            isImage = false;
                            mediaElem.Source = new Uri(mediaPath);
                            // Stopping right after the source is set keeps the clip at its start
                            // until Play is called.
                            mediaElem.Stop();
                            break;
                        case MediaType.Audio:
                            image.Source = null;
                            isImage = false;
                            mediaElem.Source = new Uri(mediaPath);
                            mediaElem.Stop();
                            break;
                    }

                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }
                catch (Exception e)
                {
                    // Failures, such as a path the Uri constructor rejects, are shown to the user
                    // instead of being thrown to the caller.
                    MessageBox.Show("Error: " + e.Message);
                }
            }

            return;
        }

        public void Clear()
        {
            mediaElem.Source = null;
            image.Source = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Takes a bitmap that is already built, such as one the caller has decoded and frozen,
        /// instead of decoding from a path.
        /// </summary>
        public void SetImage(BitmapImage bi)
        {
            isImage = true;
            mediaElem.Source = null;
            image.Source = bi;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        public void Play()
        {
            try
            {
                if (!isImage)
                    mediaElem.Play();
            }
            catch (Exception e)
            {
                MessageBox.Show("Sorry, failed to play: " + e.Message);
            }
        }

        public void Stop()
        {
            if (!isImage)
                mediaElem.Stop();
        }

        public void Mute()
        {
            if (!isImage)
                mediaElem.IsMuted = true;
        }

        public void Pause()
        {
            if (!isImage)
                mediaElem.Pause();
        }

        private void mediaElem_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Stop returns the position to the beginning before listeners are told that playback
            // ended.
            mediaElem.Stop();

            if (MediaEnded != null)
                MediaEnded();
        }

        public ImageSource ImageSource
        {
            get { return image.Source; }
        }
    }
}
