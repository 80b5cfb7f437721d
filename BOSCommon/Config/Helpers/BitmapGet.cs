using System.Collections.Concurrent;
using DrawingBitmap = System.Drawing.Bitmap;
using DrawingImage = System.Drawing.Image;

namespace BOSCommon.Config.Helpers;

/// <summary>
/// The common icons of the client programs, by name ("Add", "Delete", "Keyboard" ...): read from Icons/&lt;name&gt;.png
/// beside the program and scaled to the asked size; an icon that is not there is a blank image of that size.
/// </summary>
public static class BitmapGet
{
    static readonly ConcurrentDictionary<string, DrawingBitmap> Cache = new();

    public static string IconFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Icons");

    public static DrawingBitmap GetCommonIcon(string name, int size)
    {
        if (size < 1)
            size = 1;
        return Cache.GetOrAdd(name + "|" + size, _ =>
        {
            var result = new DrawingBitmap(size, size);
            var file = Path.Combine(IconFolder, name + ".png");
            if (File.Exists(file))
            {
                using var source = DrawingImage.FromFile(file);
                using var g = System.Drawing.Graphics.FromImage(result);
                g.DrawImage(source, 0, 0, size, size);
            }
            return result;
        });
    }

    /// <summary>An icon by its file name ("Building.svg"): the common icon of that name.</summary>
    public static DrawingBitmap GetIcon(string fileName, int size) =>
        GetCommonIcon(Path.GetFileNameWithoutExtension(fileName ?? "Blank"), size);

    /// <summary>
    /// The picture of an image reference scaled to a size (-1: its own size): an internal image is a common icon, a
    /// library image the media file below Files\Images; null when there is none.
    /// </summary>
    public static DrawingBitmap GetMedia(Node.Common.NodeHost configuration, References.ImageReference image, int size)
    {
        if (image == null || string.IsNullOrEmpty(image.HostPath))
            return null;
        if (image.IsInternal)
            return GetIcon(image.InternalImageName, size < 1 ? 32 : size);
        var host = configuration?.FilesHost?.GetNode("Images\\" + image.ObjectName);
        using var stream = host?.GetMediaFile();
        if (stream == null)
            return null;
        using var picture = DrawingImage.FromStream(stream);
        return size < 1 ? new DrawingBitmap(picture) : new DrawingBitmap(picture, size, size);
    }
}
