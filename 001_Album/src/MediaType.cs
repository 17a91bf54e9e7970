namespace Album
{
    /// <summary>
    /// Kind of a media file, from its extension; None for any other file.
    /// </summary>
    public enum MediaType
    {
        None,
        Image,
        Audio,
        Video
    }
}
