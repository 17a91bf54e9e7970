/*
 * A paging control that lays its elements out in a grid of square cells and lets the user drag
 * sideways, by touch or mouse, to move between pages. Three canvases take turns as the left,
 * middle and right panels. The middle panel shows the current page. A neighbour panel is filled
 * from listUiElem only when a drag heads its way, and it is emptied again on a reset or after an
 * animation. When the drag ends, its distance either starts a move storyboard or snaps the panels
 * back. The storyboard completion handlers then rotate the three roles and step currentPageIndex
 * with wraparound, and a row of dots in pageCodeCanvas, one per page, marks the current page.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;

namespace Album
{
    public partial class PageSlider : UserControl
    {
        #region Constructors

        public PageSlider()
        {
            InitializeComponent();

            // In the portrait setting the control and its canvas are sized to 540 by 900, and the
            // side panels are moved one width off each edge; otherwise the sizes given in markup
            // are kept.
            if (Album.Properties.Settings.Default.IsPortrai)
            {
                this.Width = 540.0;
                this.Height = 900.0;
                mainCanvas.Width = 540.0;
                mainCanvas.Height = 900.0;

                // page1 sits one panel width to the left and page3 one width to the right, which
                // matches page2 being given the middle role below.
                Canvas.SetLeft(page1, -540.0);
                Canvas.SetLeft(page3, 540.0);

                Canvas.SetTop(pageCodeCanvas, 790.0);

            }
            
            // The roles start as page1, page2, page3 from left to right; the rotations in the
            // storyboard handlers expect the three roles to always hold three distinct panels.
            currentPageIndex = 0;
            totalPageCount = 0;
            pageLeft = page1;
            pageMiddle = page2;
            pageRight = page3;
        

            // A dimmed copy (alpha 130) and a full-opacity copy of one colour, used for normal and
            // current dots; setting PageCodeBrush replaces both.
            pageCodeNormalBrush = new SolidColorBrush(Color.FromArgb(130, 217, 88, 18));
            pageCodeHighlightBrush = new SolidColorBrush(Color.FromArgb(255, 217, 88, 18));

            // Runs after any portrait resize, because the cell size is derived from
            // mainCanvas.Width and Height.
            SetViewMode(PageSliderViewMode.Medium);

            // Every element in the order it was added; page k covers indices k * pageElemCount
            // through (k + 1) * pageElemCount - 1.
            listUiElem = new List<UIElement>();

            // The move storyboards are looked up only on Loaded, so a page move needs the control
            // to be loaded first.
            Loaded += new RoutedEventHandler(PageSlider_Loaded);
        }
        #endregion Constructors
        #region IsLocked DependencyProperty

        /// <summary>
        /// The input handlers test !IsLocked ?? false, which is true only when the value is false;
        /// both null and true block dragging.
        /// </summary>
        public Boolean? IsLocked
        {
            get { return GetValue(IsLockedProperty) as Boolean?; }
            set { SetValue(IsLockedProperty, value); }
        }

        /// <summary>
		/// Identifies the IsLocked dependency property.
		/// </summary>
        public static readonly DependencyProperty IsLockedProperty =
                DependencyProperty.Register("IsLocked", typeof(Boolean?), typeof(PageSlider), new UIPropertyMetadata(false, new PropertyChangedCallback(IsLockedValueChanged)));

        /// <summary>
        /// Nothing reacts to the change here; each input handler reads the current value when it
        /// runs.
        /// </summary>
        private static void IsLockedValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
        }

        #endregion IsLocked DependencyProperty

        #region PageCodeBrush DependencyProperty

        /// <summary>
        /// Setting a brush recolours the dots: the brush becomes the current-page fill, and a copy
        /// of it with alpha 130 becomes the normal fill.
        /// </summary>
        public SolidColorBrush PageCodeBrush
        {
            get { return GetValue(PageCodeBrushProperty) as SolidColorBrush; }
            set { SetValue(PageCodeBrushProperty, value); }
        }

        /// <summary>
        /// Identifies the PageCodeBrush dependency property.
        /// </summary>
        public static readonly DependencyProperty PageCodeBrushProperty =
                DependencyProperty.Register("PageCodeBrush", typeof(SolidColorBrush), typeof(PageSlider), new UIPropertyMetadata(new PropertyChangedCallback(PageCodeBrushChanged)));

        private static void PageCodeBrushChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // The callback is registered only for PageSlider, so obj is the control whose value
            // changed. A null brush is ignored and the previous brushes stay.
            PageSlider userControl = obj as PageSlider;
            SolidColorBrush brush = args.NewValue as SolidColorBrush;

            if (brush != null)
            {
                // For example, a brush of (255, 217, 88, 18) gives a normal fill of (130, 217, 88,
                // 18).
                userControl.pageCodeNormalBrush = new SolidColorBrush(Color.FromArgb(130, brush.Color.R, brush.Color.G, brush.Color.B));
                userControl.pageCodeHighlightBrush = brush;

                // Rebuilds every dot so the dots already shown pick up the new brushes.
                userControl.updatePageCode();
            }
        }

        #endregion PageCodeBrush DependencyProperty

        #region Public Methods


        /// <summary>
        /// Only updates the layout fields; elements already placed keep their size and position
        /// until they are placed again by addElemToPage.
        /// </summary>
        public void SetViewMode(PageSliderViewMode viewMode)
        {
            // topRev is subtracted from the free height before vertical centring, so in that case
            // the grid sits topRev / 2 higher than centred.
            int topRev = /*TopMargin*/40;

            if (Album.Properties.Settings.Default.IsPortrai)
            {
                topRev = /*TopMargin*/100;
                this.viewMode = viewMode;

                pageLeftMargin = 150;
                pageRightMargin = 150;
                pageBottomMargin = 50;

                // Single mode leaves pageElemRowSpace and pageTopMargin at their earlier values;
                // the row space has no effect with one row, but the top margin still enters the
                // fit below.
                if (this.viewMode == PageSliderViewMode.Single)
                {
                    pageLeftMargin = 0;
                    pageRightMargin = 0;
                    pageElemColumnSpace = 0;
                    pageElemRowCount = 1;
                    pageElemColumnCount = 1;
                }
                else if (this.viewMode == PageSliderViewMode.Medium)
                {
                    pageLeftMargin = 70;
                    pageRightMargin = 70;
                    pageElemColumnSpace = 10;
                    pageElemRowSpace = 30;
                    pageTopMargin = 50;
                    pageElemRowCount = 3;
                    pageElemColumnCount = 2;
                }
                else if (this.viewMode == PageSliderViewMode.Small)
                {
                    pageLeftMargin = 30;
                    pageRightMargin = 30;
                    pageElemColumnSpace = 5;
                    pageElemRowSpace = 5;
                    pageTopMargin = 20;
                    pageElemRowCount = 4;
                    pageElemColumnCount = 3;
                }
            }
            else
            {
                this.viewMode = viewMode;

                pageLeftMargin = 150;
                pageRightMargin = 150;
                pageBottomMargin = 50;

                if (this.viewMode == PageSliderViewMode.Single)
                {
                    pageLeftMargin = 0;
                    pageRightMargin = 0;
                    pageElemColumnSpace = 0;
                    pageElemRowCount = 1;
                    pageElemColumnCount = 1;
                }
                else if (this.viewMode == PageSliderViewMode.Medium)
                {
                    pageLeftMargin = 150;
                    pageRightMargin = 150;
                    pageElemColumnSpace = 30;
                    pageElemRowSpace = 10;
                    pageTopMargin = 50;
                    pageElemRowCount = 2;
                    pageElemColumnCount = 3;
                }
                else if (this.viewMode == PageSliderViewMode.Small)
                {
                    pageLeftMargin = 20;
                    pageRightMargin = 20;
                    pageElemColumnSpace = 5;
                    pageElemRowSpace = 5;
                    pageTopMargin = 20;
                    pageElemRowCount = 3;
                    pageElemColumnCount = 4;
                }
            }

            // Cells per page; page count and page slices are computed by dividing by this, so it
            // must be nonzero before any Add.
            pageElemCount = pageElemRowCount * pageElemColumnCount;

            // First the columns are fitted to the width. Portrait Medium example: (540 - 140 - 1 *
            // 10) / 2 = 195 per cell.
            pageElemWidth = (mainCanvas.Width - (pageLeftMargin + pageRightMargin) - (pageElemColumnCount - 1) * pageElemColumnSpace) / pageElemColumnCount;

            // If square cells of that width make the grid taller than the free height, the size is
            // recomputed from the height instead and the spare width is split evenly between left
            // and right.
            if (pageElemWidth * pageElemRowCount + (pageElemRowCount - 1) * pageElemRowSpace > (mainCanvas.Height - (pageTopMargin + pageBottomMargin)))
            {
                pageElemWidth = (mainCanvas.Height - (pageTopMargin + pageBottomMargin) - (pageElemRowCount - 1) * pageElemRowSpace) / pageElemRowCount;

                pageLeftMargin = (mainCanvas.Width - (pageElemWidth * pageElemColumnCount + pageElemColumnSpace * (pageElemColumnCount - 1))) / 2;
                pageRightMargin = pageLeftMargin;
            }
            else
            {
                // Otherwise the grid is centred vertically. Portrait Medium example: the grid is 3
                // * 195 + 2 * 30 = 645 tall, which fits in 900 - 100 = 800, so the top margin is
                // (900 - 645 - 100) / 2 = 77.5, and the bottom margin is set to the same value.
                pageTopMargin = (mainCanvas.Height - (pageElemWidth * pageElemRowCount + pageElemRowSpace * (pageElemRowCount - 1)) - topRev) / 2;
                pageBottomMargin = pageTopMargin;
            }

        }

        /// <summary>
        /// Empties the element list, all three panels and the dots. pageReset then places the
        /// panels according to their current roles, which may no longer be page1, page2, page3.
        /// </summary>
        public void Clear()
        {
            totalPageCount = 0;
            currentPageIndex = 0;

            listUiElem.Clear();
            page1.Children.Clear();
            page2.Children.Clear();
            page3.Children.Clear();
            pageReset();

            pageCodeCanvas.Children.Clear();
        }

        /// <summary>
        /// Replaces the whole content. Each element goes through Add, so only the first page is
        /// placed and the dot row grows one page at a time.
        /// </summary>
        public void SetSource(List<UIElement> elemSource)
        {
            Clear();

            foreach (UIElement item in elemSource)
            {
                Add(item);
            }
        }

        /// <summary>
        /// The element is always recorded; it is placed on screen only if addElem finds that it
        /// belongs to the visible page.
        /// </summary>
        public void Add(UIElement uiElem)
        {
            listUiElem.Add(uiElem);
            addElem(uiElem);
        }

        #endregion Public Methods

        #region Private Methods

        private void addElem(UIElement uiElem)
        {
            int totalPageCount;

            lock (syncRoot)
            {
                // This is the ceiling of count / pageElemCount. For example, 7 elements at 6 per
                // page give (7 - 1) / 6 + 1 = 2 pages. The local copy is compared with the field
                // to detect a new page.
                totalPageCount = (listUiElem.Count - 1) / pageElemCount + 1;

                // The new element goes to the middle panel only when it lands on the last page and
                // that page is the current one. Elements on other pages are placed later, when a
                // drag fills a neighbour panel.
                if ((totalPageCount - 1) == currentPageIndex)
                {
                    addElemToPage(pageMiddle, uiElem);
                }
                // The dots are rebuilt only when the page count grows, not on every Add.
                if (totalPageCount > this.totalPageCount)
                {
                    this.totalPageCount = totalPageCount;
                    updatePageCode();
                }
            }
        }

        /// <summary>
        /// Puts the element in the next free slot. If the panel is full, the element is left
        /// unplaced. An element can have only one parent panel, which is why the code empties a
        /// panel before refilling another one with the same elements.
        /// </summary>
        private void addElemToPage(Panel page, UIElement uiElem)
        {
            if (page.Children.Count < pageElemCount)
            {
                int pageIndex = page.Children.Count;
                page.Children.Add(uiElem);

                uiElem.SetValue(FrameworkElement.WidthProperty, pageElemWidth);
                uiElem.SetValue(FrameworkElement.HeightProperty, pageElemWidth);

                // Slots run row by row: with 3 columns, slot 4 is row 1, column 1. Cells are square:
                // the element gets pageElemWidth as both Width and Height, which is also the row pitch.
                double top = pageTopMargin + pageIndex / pageElemColumnCount * (pageElemRowSpace + pageElemWidth);
                double left = pageLeftMargin + pageIndex % pageElemColumnCount * (pageElemColumnSpace + pageElemWidth);

                Canvas.SetLeft(uiElem, left);
                Canvas.SetTop(uiElem, top);
            }
        }

        /// <summary>
        /// 更新页码
        /// </summary>
        private void updatePageCode()
        {
            // Builds the dots from scratch so that dot i is Children[i]; the storyboard handlers
            // index the dots by currentPageIndex and depend on this.
            pageCodeCanvas.Children.Clear();

            // Each dot is 10 wide on a 20-unit pitch, and the row is centred on a width of 20 per
            // page. With 3 pages the first dot starts at (Width - 60) / 2.
            double left = (pageCodeCanvas.Width - 20 * totalPageCount) / 2;
            double top = 5;

            for (int i = 0; i < totalPageCount; i++)
            {
                Ellipse ellipse = new Ellipse();
                ellipse.Width = 10;
                ellipse.Height = 10;

                if (i != currentPageIndex)
                {
                    ellipse.Fill = pageCodeNormalBrush;
                }
                else
                {
                    ellipse.Fill = pageCodeHighlightBrush;
                }

                pageCodeCanvas.Children.Add(ellipse);
                Canvas.SetLeft(ellipse, left);
                Canvas.SetTop(ellipse, top);

                left += 20;
            }
        }

        #endregion Private Methods 
        #region PageSlider_Loaded

        /// <summary>
        /// Both storyboards come from the control's resources by key; pageMoveLeft and
        /// pageMoveRight use these fields.
        /// </summary>
        private void PageSlider_Loaded(object sender, RoutedEventArgs e)
        {
            sbMoveLeft = Resources["sbMoveLeft"] as Storyboard;
            sbMoveRight = Resources["sbMoveRight"] as Storyboard;
        }

        #endregion PageSlider_Loaded

        #region Manipulations

        /// <summary>
        /// Touch is accepted only when unlocked. With this control as the container, the
        /// translations are measured in its coordinates.
        /// </summary>
        private void page_ManipulationStarting(object sender, ManipulationStartingEventArgs e)
        {
            if (!IsLocked ?? false)
            {
                e.ManipulationContainer = this;
            }
            else
            {
                e.Cancel();
            }
        }

        /// <summary>
        /// With no pages the manipulation ends at once. With one page the panels move at a fifth of
        /// the finger's movement and snap back later. With more pages they follow the finger, and a
        /// neighbour panel is filled when the drag heads its way.
        /// </summary>
        private void page_ManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            lock (syncRoot)
            {
                Console.WriteLine("page_ManipulationDelta");

                if (totalPageCount == 0)
                {
                    e.Complete();
                }
                else if (totalPageCount == 1)
                {
                    Canvas.SetLeft(page1, Canvas.GetLeft(page1) + e.DeltaManipulation.Translation.X / 5);
                    Canvas.SetLeft(page2, Canvas.GetLeft(page2) + e.DeltaManipulation.Translation.X / 5);
                    Canvas.SetLeft(page3, Canvas.GetLeft(page3) + e.DeltaManipulation.Translation.X / 5);
                }
                else
                {
                    double left = Canvas.GetLeft(pageMiddle);

                    // A drag to the right while the middle panel is at or right of its home
                    // position shows the previous page. The right panel is emptied first because,
                    // with two pages, the previous and next pages are the same elements, and those
                    // elements must be free before they can go into the left panel.
                    if ((e.DeltaManipulation.Translation.X > 0) && left >= 0)
                    {
                        if (pageRight.Children.Count > 0)
                        {
                            pageRight.Children.Clear();
                        }

                        if (pageLeft.Children.Count == 0)
                        {
                            // The previous page wraps around: with 3 pages and current 0, (0 + 3 -
                            // 1) % 3 = 2. The loop also stops at listUiElem.Count, so a partly
                            // filled last page loads only the elements it has.
                            int pageIndex = (currentPageIndex + totalPageCount - 1) % totalPageCount;
                            int i = pageIndex * pageElemCount;

                            for (; i < (pageIndex + 1) * pageElemCount && i < listUiElem.Count; i++)
                            {
                                addElemToPage(pageLeft, listUiElem[i]);
                            }
                        }
                    }
                    else if ((e.DeltaManipulation.Translation.X < 0) && left <= 0)
                    {
                        //进入这个条件, 说明界面向左滑动, 清空左边的页面
                        if (pageLeft.Children.Count > 0)
                        {
                            pageLeft.Children.Clear();
                        }

                        if (pageRight.Children.Count == 0)
                        {
                            // The next page wraps the same way: with 3 pages and current 2, (2 +
                            // 1) % 3 = 0.
                            int pageIndex = (currentPageIndex + 1) % totalPageCount;
                            int i = pageIndex * pageElemCount;

                            for (; i < (pageIndex + 1) * pageElemCount && i < listUiElem.Count; i++)
                            {
                                addElemToPage(pageRight, listUiElem[i]);
                            }
                        }
                    }

                    // All three panels move by the same amount, so they stay side by side one
                    // width apart.
                    Canvas.SetLeft(page1, Canvas.GetLeft(page1) + e.DeltaManipulation.Translation.X);
                    Canvas.SetLeft(page2, Canvas.GetLeft(page2) + e.DeltaManipulation.Translation.X);
                    Canvas.SetLeft(page3, Canvas.GetLeft(page3) + e.DeltaManipulation.Translation.X);
                }
            }
        }

        /// <summary>
        /// A horizontal travel of more than 5 counts as a swipe. Beyond 20 with at least two pages
        /// the page animates; a negative X (a drag to the left) brings in the next page. A small
        /// horizontal and small vertical travel is treated as a tap: the panels are reset and the
        /// manipulation is cancelled.
        /// </summary>
        private void page_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            if ((e.TotalManipulation.Translation.X < -5) || (e.TotalManipulation.Translation.X > 5))
            {
                if (canMovePage())
                {
                    if (totalPageCount >= 2 && e.TotalManipulation.Translation.X < -20)
                    {
                        pageMoveLeft();
                    }
                    else if (totalPageCount >= 2 && e.TotalManipulation.Translation.X > 20)
                    {
                        pageMoveRight();
                    }
                    else
                    {
                        pageReset();
                    }
                }
                else
                {
                    pageReset();
                }

                e.Handled = true;
            }
            else if ((e.TotalManipulation.Translation.Y > -5) && (e.TotalManipulation.Translation.Y < 5))
            {
                pageReset();
                e.Cancel();
            }
        }

        #endregion Manipulations
        #region MouseLeftButtonDown

        /// <summary>
        /// Records the starting point used for the total travel on release and for the first move
        /// delta; it is ignored while a mouse drag is already in progress.
        /// </summary>
        private void page_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if ((!IsLocked ?? false) && !isMouseManipulating)
            {
                mouseDownPoint = e.GetPosition(this);
                mouseLastPoint = mouseDownPoint;
                e.Handled = true;
            }
        }

        #endregion MouseLeftButtonDown

        #region MouseMove

        /// <summary>
        /// Mirrors the touch delta handler, but computes the step itself from the previous mouse
        /// position. The first move with the button held marks the drag as active.
        /// </summary>
        private void page_MouseMove(object sender, MouseEventArgs e)
        {
            lock (syncRoot)
            {
                if ((!IsLocked ?? false) && e.LeftButton == MouseButtonState.Pressed)
                {
                    isMouseManipulating = true;
                    // 保存当前鼠标位置

                    Point nowPoint = e.GetPosition(this);

                    // 计算相对于前一次鼠标在X方向的移动值

                    double deltaX = nowPoint.X - mouseLastPoint.X;

                    // 之前点坐标替换为现在坐标，便于下一次计算

                    mouseLastPoint = nowPoint;

                    Console.WriteLine(deltaX);

                    // 根据移动的差值来移动图片

                    if (totalPageCount == 1)
                    {
                        Canvas.SetLeft(page1, Canvas.GetLeft(page1) + deltaX / 5);
                        Canvas.SetLeft(page2, Canvas.GetLeft(page2) + deltaX / 5);
                        Canvas.SetLeft(page3, Canvas.GetLeft(page3) + deltaX / 5);
                    }
                    else if (totalPageCount > 1)
                    {
                        // The same filling rules and wraparound apply as in
                        // page_ManipulationDelta.
                        double left = Canvas.GetLeft(pageMiddle);

                        if ((deltaX > 0) && left >= 0)
                        {
                            //进入这个条件, 说明界面向右滑动, 清空右边的页面
                            if (pageRight.Children.Count > 0)
                            {
                                pageRight.Children.Clear();
                            }

                            //填充左边的页面
                            if (pageLeft.Children.Count == 0)
                            {
                                int pageIndex = (currentPageIndex + totalPageCount - 1) % totalPageCount;
                                int i = pageIndex * pageElemCount;

                                for (; i < (pageIndex + 1) * pageElemCount && i < listUiElem.Count; i++)
                                {
                                    addElemToPage(pageLeft, listUiElem[i]);
                                }
                            }
                        }
                        else if ((deltaX < 0) && left <= 0)
                        {
                            //进入这个条件, 说明界面向左滑动, 清空左边的页面
                            if (pageLeft.Children.Count > 0)
                            {
                                pageLeft.Children.Clear();
                            }

                            //填充右边的页面
                            if (pageRight.Children.Count == 0)
                            {
                                int pageIndex = (currentPageIndex + 1) % totalPageCount;
                                int i = pageIndex * pageElemCount;

                                for (; i < (pageIndex + 1) * pageElemCount && i < listUiElem.Count; i++)
                                {
                                    addElemToPage(pageRight, listUiElem[i]);
                                }
                            }
                        }

                        // The per-move delta is applied to all three panels together, exactly as
                        // on the touch path.
                        Canvas.SetLeft(page1, Canvas.GetLeft(page1) + deltaX);
                        Canvas.SetLeft(page2, Canvas.GetLeft(page2) + deltaX);
                        Canvas.SetLeft(page3, Canvas.GetLeft(page3) + deltaX);
                    }
                }
            }

        }

        #endregion MouseMove

        #region MouseLeftButtonUp

        /// <summary>
        /// The decision uses the total travel since the press, not the last step, with the same 5
        /// and 20 thresholds as the touch path.
        /// </summary>
        private void page_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if ((!IsLocked ?? false) && isMouseManipulating)
            {
                isMouseManipulating = false;

                Point mouseUpPoint = e.GetPosition(this);
                double difX = mouseUpPoint.X - mouseDownPoint.X;

                if ((difX < -5) || (difX > 5))
                {
                    if (canMovePage())
                    {
                        if (totalPageCount >= 2 && difX < -20)
                        {
                            pageMoveLeft();
                        }
                        else if (totalPageCount >= 2 && difX > 20)
                        {
                            pageMoveRight();
                        }
                        else
                        {
                            pageReset();
                        }
                    }
                    else
                    {
                        pageReset();
                    }
                }

                else if ((difX > -5) && (difX < 5))
                {
                    pageReset();
                }

                e.Handled = true;
            }
        }

        #endregion MouseLeftButtonUp

        #region MouseLeave

        /// <summary>
        /// Leaving the control ends a mouse drag as if the button had been released at the exit
        /// point, so the page either moves or snaps back.
        /// </summary>
        private void page_MouseLeave(object sender, MouseEventArgs e)
        {
            if ((!IsLocked ?? false) && isMouseManipulating)
            {
                isMouseManipulating = false;

                Point mouseUpPoint = e.GetPosition(this);
                double difX = mouseUpPoint.X - mouseDownPoint.X;

                if ((difX < -5) || (difX > 5))
                {
                    if (canMovePage())
                    {
                        if (totalPageCount >= 2 && difX < -20)
                        {
                            pageMoveLeft();
                        }
                        else if (totalPageCount >= 2 && difX > 20)
                        {
                            pageMoveRight();
                        }
                        else
                        {
                            pageReset();
                        }
                    }
                    else
                    {
                        pageReset();
                    }
                }

                else if ((difX > -5) && (difX < 5))
                {
                    pageReset();
                }
                    
                e.Handled = true;
            }
        }

        #endregion MouseLeave

        #region MovePage

        /// <summary>
        /// The panels are placed according to their roles, not their names, at minus one width, 0
        /// and plus one width. The neighbour panels are emptied so their elements are free for the
        /// next fill, and the middle panel keeps its children.
        /// </summary>
        private void pageReset()
        {
            lock (syncRoot)
            {
                Console.WriteLine("pageReset");
                Canvas.SetLeft(pageLeft, -pageLeft.Width);
                Canvas.SetLeft(pageMiddle, 0);
                Canvas.SetLeft(pageRight, pageMiddle.Width);

                pageLeft.Children.Clear();
                pageRight.Children.Clear();
            }
        }

        /// <summary>
        /// The storyboard's four timelines are pointed, by index, at whichever panels currently
        /// hold each role: timelines 0 and 1 at the left panel, 2 at the middle and 3 at the right.
        /// The resource must keep that order.
        /// </summary>
        private void pageMoveLeft()
        {
            Storyboard.SetTargetName(sbMoveLeft.Children[0], pageLeft.Name);
            Storyboard.SetTargetName(sbMoveLeft.Children[1], pageLeft.Name);
            Storyboard.SetTargetName(sbMoveLeft.Children[2], pageMiddle.Name);
            Storyboard.SetTargetName(sbMoveLeft.Children[3], pageRight.Name);
            sbMoveLeft.Begin();
        }

        /// <summary>
        /// Mirror of pageMoveLeft: timelines 0 and 1 go to the right panel and timeline 3 to the
        /// left panel.
        /// </summary>
        private void pageMoveRight()
        {
            Storyboard.SetTargetName(sbMoveRight.Children[0], pageRight.Name);
            Storyboard.SetTargetName(sbMoveRight.Children[1], pageRight.Name);
            Storyboard.SetTargetName(sbMoveRight.Children[2], pageMiddle.Name);
            Storyboard.SetTargetName(sbMoveRight.Children[3], pageLeft.Name);
            sbMoveRight.Begin();
        }

        /// <summary>
        /// Paging is possible only with more than one page.
        /// </summary>
        private bool canMovePage()
        {
            return totalPageCount > 1;
        }

        #endregion MovePage

        #region Storyboard

        /// <summary>
        /// After a slide to the left, the old middle panel is parked off the left edge, the old
        /// right panel becomes the visible one, and the old left panel, now empty, is parked off
        /// the right edge. The old middle panel is also emptied; its page is loaded again if the
        /// user drags back.
        /// </summary>
        private void sbMoveLeft_Completed(object sender, EventArgs e)
        {
            lock (syncRoot)
            {
                Console.WriteLine("sbMoveLeft_Completed");
                pageLeft.Children.Clear();
                pageMiddle.Children.Clear();

                Canvas.SetLeft(pageMiddle, -pageMiddle.Width);
                Canvas.SetLeft(pageRight, 0);
                Canvas.SetLeft(pageLeft, pageRight.Width);

                // The roles rotate one step. For example, a middle of page1 means the roles were
                // page3, page1, page2; afterwards they are page1, page2, page3, which matches the
                // positions just set.
                if (pageMiddle == page1)
                {
                    pageLeft = page1;
                    pageMiddle = page2;
                    pageRight = page3;
                }
                else if (pageMiddle == page2)
                {
                    pageLeft = page2;
                    pageMiddle = page3;
                    pageRight = page1;
                }
                else if (pageMiddle == page3)
                {
                    pageLeft = page3;
                    pageMiddle = page1;
                    pageRight = page2;
                }

                // 去掉上一个页码的高亮效果
                Ellipse ellipse = pageCodeCanvas.Children[currentPageIndex] as Ellipse;
                normalPageCode(ellipse);

                // 页面加1，重新设置页码，并高亮显示
                currentPageIndex = (currentPageIndex + 1) % totalPageCount;
                ellipse = pageCodeCanvas.Children[currentPageIndex] as Ellipse;
                highlightPageCode(ellipse);
            }
        }

        /// <summary>
        /// Mirror of sbMoveLeft_Completed: the old left panel becomes the visible one, the old
        /// middle panel is parked off the right edge, and the old right panel is parked off the
        /// left edge. The old middle and old right panels are emptied.
        /// </summary>
        private void sbMoveRight_Completed(object sender, EventArgs e)
        {
            lock (syncRoot)
            {
                Console.WriteLine("sbMoveRight_Completed");

                pageMiddle.Children.Clear();
                pageRight.Children.Clear();

                Canvas.SetLeft(pageRight, -pageRight.Width);
                Canvas.SetLeft(pageLeft, 0);
                Canvas.SetLeft(pageMiddle, pageLeft.Width);

                // For example, a middle of page1 means the roles were page3, page1, page2;
                // afterwards they are page2, page3, page1.
                if (pageMiddle == page1)
                {
                    pageLeft = page2;
                    pageMiddle = page3;
                    pageRight = page1;
                }
                else if (pageMiddle == page2)
                {
                    pageLeft = page3;
                    pageMiddle = page1;
                    pageRight = page2;
                }
                else if (pageMiddle == page3)
                {
                    pageLeft = page1;
                    pageMiddle = page2;
                    pageRight = page3;
                }

                // 去掉上一个页码的高亮效果
                Ellipse ellipse = pageCodeCanvas.Children[currentPageIndex] as Ellipse;
                normalPageCode(ellipse);

                // 页码减1，重新设置页码，并高亮显示
                currentPageIndex = (currentPageIndex - 1 + totalPageCount) % totalPageCount;

                ellipse = pageCodeCanvas.Children[currentPageIndex] as Ellipse;
                highlightPageCode(ellipse);
            }
        }

        #endregion Storyboard

        #region pageCode

        /// <summary>
        /// Recolours one existing dot in place, without rebuilding the row as updatePageCode does.
        /// </summary>
        private void highlightPageCode(Ellipse pageCode)
        {
            pageCode.Fill = pageCodeHighlightBrush;
        }

        private void normalPageCode(Ellipse pageCode)
        {
            pageCode.Fill = pageCodeNormalBrush;
        }
        #endregion pageCode
                  
        #region Private Fields

        //页码画刷
        private SolidColorBrush pageCodeHighlightBrush;
        /// <summary>
        /// The semi-transparent fill used for every dot except the current page's dot.
        /// </summary>
        private SolidColorBrush pageCodeNormalBrush;

        //显示模式
        private PageSliderViewMode viewMode;

        //页面面板
        private Panel pageLeft, pageRight, pageMiddle;

        //故事板
        private Storyboard sbMoveLeft, sbMoveRight;

        //元素集合
        private List<UIElement> listUiElem;

        /// <summary>
        /// Equal to rows times columns once SetViewMode has run; it is the divisor in the
        /// page-count and page-slice calculations.
        /// </summary>
        private int pageElemCount;

        //一页中的行数
        private int pageElemRowCount;

        //一页中的列数
        private int pageElemColumnCount;

        //列_水平_页面线的间距
        private double pageElemColumnSpace;
        
        //行_垂直_页面线的间距
        private double pageElemRowSpace;

        //页面元素的宽度
        private double pageElemWidth;

        //左侧页面线的宽度（也就是从页面线到左边的距离）
        private double pageLeftMargin;

        //右侧页面线的宽度
        private double pageRightMargin;

        //上侧页面线的宽度
        private double pageTopMargin;
        
        //下侧页面线的宽度
        private double pageBottomMargin;

        //当前页码
        private int currentPageIndex;

        //总页数
        private int totalPageCount;

        //鼠标操作
        private Boolean isMouseManipulating;
        /// <summary>
        /// mouseDownPoint gives the total travel on release; mouseLastPoint gives the step between
        /// two moves.
        /// </summary>
        private Point mouseDownPoint, mouseLastPoint;

        #endregion Private Fields
        /// <summary>
        /// Taken by the handlers that change panel roles, panel contents or page counts, so those
        /// steps do not interleave.
        /// </summary>
        private object syncRoot = new Object();

    }
}
