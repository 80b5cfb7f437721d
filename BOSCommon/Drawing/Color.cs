using System.Runtime.Serialization;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.Object.Attributes;

namespace BOSCommon.Drawing
{
    /// <summary>
    /// A colour of the visualisation: either its own ARGB value, or a link to a system colour of the tree
    /// (a node named after it, of type SystemColor, whose Color setting gives the value once Init has
    /// handed over the host). An empty colour has neither.
    /// </summary>
    [Serializable]
    public partial class Color : HostObject
    {
        public Color()
        {
        }

        /// <summary>A colour linked to the system colour of this name.</summary>
        public Color(string systemColor)
        {
            SystemColor = systemColor;
        }

        protected Color(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        [SettingInfo]
        public string SystemColor { get; set; }

        [SettingInfo]
        public int Argb { get; set; }

        public static Color Empty => new Color();

        public static Color FromArgb(int red, int green, int blue) => FromArgb(255, red, green, blue);

        public static Color FromArgb(int alpha, int red, int green, int blue) =>
            new Color { Argb = (alpha << 24) | (red << 16) | (green << 8) | blue };

        public bool IsEmpty => string.IsNullOrEmpty(SystemColor) && Argb == 0;

        /// <summary>The ARGB value: the linked system colour's when it can be found, else the own value.</summary>
        public int Value
        {
            get
            {
                if (string.IsNullOrEmpty(SystemColor) || Host == null) return Argb;
                var node = Host.MainNode.ToList().FirstOrDefault(h => h.Name == SystemColor && h.NodeObject.GetType().Name == "SystemColor");
                var linked = node?.GetSetting("Color") as Color;
                return linked != null && !ReferenceEquals(linked, this) && string.IsNullOrEmpty(linked.SystemColor) ? linked.Argb : Argb;
            }
        }

        public byte A => (byte)(Value >> 24);
        public byte R => (byte)(Value >> 16);
        public byte G => (byte)(Value >> 8);
        public byte B => (byte)Value;

        public static bool operator ==(Color left, Color right) => ReferenceEquals(left, right) || (left is object && left.Equals(right));
        public static bool operator !=(Color left, Color right) => !(left == right);

        public override bool Equals(object obj) => obj is Color other && other.SystemColor == SystemColor && other.Argb == Argb;
        public override int GetHashCode() => (SystemColor ?? "").GetHashCode() ^ Argb;

        public override string ToString() => !string.IsNullOrEmpty(SystemColor) ? SystemColor : IsEmpty ? "[Empty]" : $"{A};{R};{G};{B}";
    }

    /// <summary>A system colour as the configuration program lists it.</summary>
    [Serializable]
    public class SystemColor
    {
        public SystemColor(string name, Color color, string path)
        {
            Name = name;
            Color = color;
            Path = path;
        }

        public string Name { get; }
        public Color Color { get; }
        public string Path { get; }
    }

    [Serializable]
    public struct Point
    {
        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }
        public int Y { get; set; }
        public override string ToString() => $"{X}, {Y}";
    }

    [Serializable]
    public struct Size
    {
        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public override string ToString() => $"{Width}, {Height}";
    }
}
