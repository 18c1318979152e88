// Stand-in for Mono.Android's Android.Graphics and Android.Text: colours, typefaces and bitmaps
// that know their source's name and size (read from the PNG header), and Html.FromHtml.
// Android.Graphics.Drawables, Android.Hardware.Display, Android.Text.Format, Android.Webkit and
// Android.Views.InputMethods are imported by the app but give it nothing.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Android.Content.Res;
using Android.Stub;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        private Color(int argb)
        {
            this.argb = argb;
        }

        public static Color White
        {
            get { return new Color(unchecked((int)0xFFFFFFFF)); }
        }

        public static Color Rgb(int red, int green, int blue)
        {
            return new Color(unchecked((int)0xFF000000) | red << 16 | green << 8 | blue);
        }

        /// <summary>
        /// #RRGGBB or #AARRGGBB; anything else is refused, as on Android.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Colour names such as red, which Android accepts, are refused in this stub.
            uint value;
            if (colorString == null || !colorString.StartsWith("#") || (colorString.Length != 7 && colorString.Length != 9)
                || !uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                throw new ArgumentException("Unknown color: " + colorString);
            return new Color(unchecked((int)(colorString.Length == 7 ? value | 0xFF000000 : value)));
        }

        public override string ToString()
        {
            return "#" + (argb & 0xFFFFFF).ToString("X6");
        }
    }

    public enum TypefaceStyle
    {
        Normal,
    }

    public class Typeface : Java.Lang.Object
    {
        /// <summary>
        /// The family and style are ignored here.
        /// </summary>
        public static Typeface Create(string familyName, TypefaceStyle style)
        {
            return new Typeface();
        }
    }

    public class Rect
    {
    }

    public class Bitmap : Java.Lang.Object
    {
        internal string Name;
        internal int Width;
        internal int Height;

        public enum Config
        {
            Rgb565,
        }
    }

    public static class BitmapFactory
    {
        public class Options
        {
            public Bitmap.Config InPreferredConfig { get; set; }
        }

        public static Bitmap DecodeResource(Resources res, int id)
        {
            return DecodeFile(Device.DrawablePath(id));
        }

        public static Bitmap DecodeFile(string pathName)
        {
            if (!File.Exists(pathName))
                return null;
            using (var stream = File.OpenRead(pathName))
                return DecodeStream(stream, null, null);
        }

        /// <summary>
        /// Null for anything that is not a PNG, as BitmapFactory gives for data it can't decode.
        /// </summary>
        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            // Only the first 24 bytes are read here, to get the size; the pixels are never decoded
            // and opts is ignored, unlike Android.
            var header = new byte[24];
            int read = stream.Read(header, 0, header.Length);
            if (read < 24 || header[1] != 'P' || header[2] != 'N' || header[3] != 'G')
                return null;
            return new Bitmap
            {
                Name = Path.GetFileName((stream as FileStream)?.Name),
                Width = header[16] << 24 | header[17] << 16 | header[18] << 8 | header[19],
                Height = header[20] << 24 | header[21] << 16 | header[22] << 8 | header[23],
            };
        }
    }
}

namespace Android.Graphics.Drawables
{
    internal class Placeholder
    {
    }
}

namespace Android.Hardware.Display
{
    internal class Placeholder
    {
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public static class Html
    {
        private class Spanned : Java.Lang.String, ISpanned
        {
            public Spanned(string text) : base(text)
            {
            }
        }

        public static ISpanned FromHtml(string source)
        {
            // Tags are dropped here along with their formatting, and a br tag gives no line break,
            // unlike Android, which keeps styling spans and line breaks.
            return new Spanned(System.Net.WebUtility.HtmlDecode(Regex.Replace(source, "<[^>]*>", "")));
        }
    }
}

namespace Android.Text.Format
{
    internal class Placeholder
    {
    }
}

namespace Android.Webkit
{
    internal class Placeholder
    {
    }
}

namespace Android.Views.InputMethods
{
    internal class Placeholder
    {
    }
}
