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
}
