namespace Album
{
    /// <summary>
    /// Grid sizes of a PageSlider page: one element, a few large cards, or many small thumbnails.
    /// </summary>
    public enum PageSliderViewMode
    {
        Single,
        Medium,
        Small
    }
}
