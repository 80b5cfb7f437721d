namespace dalnetix.Media
{
    /// <summary>
    /// Picture format of a camera: single JPEG pictures fetched one by one, or an MJPEG stream.
    /// </summary>
    public enum VideoCodec
    {
        Jpeg = 0,
        Mjpeg = 1
    }
}
