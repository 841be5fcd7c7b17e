// Stand-in for the SignaturePad.Forms package (SignaturePadView, SignatureImageFormat): a pad that
// takes its strokes typed on the device stand-in and hands the drawing out as points or as a PNG.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    /// <summary>
    /// Only Png is defined here; the package's SignatureImageFormat also has Jpeg.
    /// </summary>
    public enum SignatureImageFormat { Png }

    /// <summary>
    /// Signature pad. There is no touch drawing here: a stroke is typed into its entry as
    /// "x,y x,y ...". Each stroke adds its points and raises StrokeCompleted; Clear empties the pad
    /// and raises Cleared. The points, joined by lines, give the PNG image of the signature.
    /// </summary>
    public class SignaturePadView : ContentView
    {
        /// <summary>
        /// Only colors, commands and IsBlank are bindable here; the package's view also has text
        /// properties such as CaptionText, PromptText and ClearText, and a StrokeWidth, none of
        /// which this stub has.
        /// </summary>
        public static readonly BindableProperty StrokeCompletedCommandProperty = BindableProperty.Create(nameof(StrokeCompletedCommand), typeof(ICommand), typeof(SignaturePadView));
        public static readonly BindableProperty ClearedCommandProperty = BindableProperty.Create(nameof(ClearedCommand), typeof(ICommand), typeof(SignaturePadView));
        public static readonly BindableProperty CaptionTextColorProperty = BindableProperty.Create(nameof(CaptionTextColor), typeof(Color), typeof(SignaturePadView), Color.Default);
        public static readonly BindableProperty ClearTextColorProperty = BindableProperty.Create(nameof(ClearTextColor), typeof(Color), typeof(SignaturePadView), Color.Default);
        public static readonly BindableProperty PromptTextColorProperty = BindableProperty.Create(nameof(PromptTextColor), typeof(Color), typeof(SignaturePadView), Color.Default);
        public static readonly BindableProperty SignatureLineColorProperty = BindableProperty.Create(nameof(SignatureLineColor), typeof(Color), typeof(SignaturePadView), Color.Default);
        public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(SignaturePadView), Color.Default);
        private static readonly BindablePropertyKey IsBlankPropertyKey = BindableProperty.CreateReadOnly(nameof(IsBlank), typeof(bool), typeof(SignaturePadView), true);
        public static readonly BindableProperty IsBlankProperty = IsBlankPropertyKey.BindableProperty;

        private readonly List<Point> _points = new List<Point>();
        private readonly Entry _strokeEntry;
        private readonly Label _caption;

        public event EventHandler StrokeCompleted;
        public event EventHandler Cleared;

        public SignaturePadView()
        {
            _strokeEntry = new Entry { Placeholder = "Sign: type a stroke as x,y x,y ..." };
            _strokeEntry.SetBinding(Entry.TextColorProperty, new Binding(nameof(StrokeColor), source: this));
            _strokeEntry.SetBinding(Entry.PlaceholderColorProperty, new Binding(nameof(PromptTextColor), source: this));
            _strokeEntry.TextChanged += OnStrokeTyped;
            var line = new BoxView { HeightRequest = 1 };
            line.SetBinding(BoxView.ColorProperty, new Binding(nameof(SignatureLineColor), source: this));
            _caption = new Label();
            _caption.SetBinding(Label.TextColorProperty, new Binding(nameof(CaptionTextColor), source: this));
            var clearButton = new Button { Text = "Clear", BackgroundColor = Color.Transparent };
            clearButton.SetBinding(Button.TextColorProperty, new Binding(nameof(ClearTextColor), source: this));
            clearButton.Clicked += (sender, e) => Clear();
            Content = new StackLayout { Children = { _strokeEntry, line, _caption, clearButton } };
            Refresh();
        }

        public ICommand StrokeCompletedCommand { get => (ICommand)GetValue(StrokeCompletedCommandProperty); set => SetValue(StrokeCompletedCommandProperty, value); }
        public ICommand ClearedCommand { get => (ICommand)GetValue(ClearedCommandProperty); set => SetValue(ClearedCommandProperty, value); }
        public Color CaptionTextColor { get => (Color)GetValue(CaptionTextColorProperty); set => SetValue(CaptionTextColorProperty, value); }
        public Color ClearTextColor { get => (Color)GetValue(ClearTextColorProperty); set => SetValue(ClearTextColorProperty, value); }
        public Color PromptTextColor { get => (Color)GetValue(PromptTextColorProperty); set => SetValue(PromptTextColorProperty, value); }
        public Color SignatureLineColor { get => (Color)GetValue(SignatureLineColorProperty); set => SetValue(SignatureLineColorProperty, value); }
        public Color StrokeColor { get => (Color)GetValue(StrokeColorProperty); set => SetValue(StrokeColorProperty, value); }
        public bool IsBlank => (bool)GetValue(IsBlankProperty);

        /// <summary>
        /// The points of all strokes in the order drawn. Setting them replaces the drawing and
        /// raises no event.
        /// </summary>
        public IEnumerable<Point> Points
        {
            get => _points.ToArray();
            set
            {
                _points.Clear();
                if (value != null)
                    _points.AddRange(value);
                Refresh();
            }
        }

        public void Clear()
        {
            Points = null;
            Cleared?.Invoke(this, EventArgs.Empty);
            if (ClearedCommand?.CanExecute(null) == true)
                ClearedCommand.Execute(null);
        }

        /// <summary>
        /// The signature as a PNG: black lines on white, as large as the points reach.
        /// </summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format) => Task.FromResult<Stream>(new MemoryStream(GetPngImage()));

        private byte[] GetPngImage()
        {
            double minX = _points.Select(p => p.X).DefaultIfEmpty().Min(), minY = _points.Select(p => p.Y).DefaultIfEmpty().Min();
            int width = (int)(_points.Select(p => p.X).DefaultIfEmpty().Max() - minX) + 1;
            int height = (int)(_points.Select(p => p.Y).DefaultIfEmpty().Max() - minY) + 1;
            // Each row is a filter byte (0) followed by one grey byte per pixel.
            var raw = new byte[height * (width + 1)];
            for (int i = 0; i < raw.Length; i++)
                raw[i] = (byte)(i % (width + 1) == 0 ? 0 : 255);
            for (int i = 0; i < _points.Count; i++)
            {
                Point from = _points[Math.Max(i - 1, 0)], to = _points[i];
                int steps = (int)Math.Max(Math.Abs(to.X - from.X), Math.Abs(to.Y - from.Y)) + 1;
                for (int s = 0; s <= steps; s++)
                {
                    int x = (int)(from.X + (to.X - from.X) * s / steps - minX), y = (int)(from.Y + (to.Y - from.Y) * s / steps - minY);
                    raw[y * (width + 1) + 1 + x] = 0;
                }
            }

            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                WriteChunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
                WriteChunk(png, "IDAT", Zlib(raw));
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        private void OnStrokeTyped(object sender, TextChangedEventArgs e)
        {
            var stroke = new List<Point>();
            foreach (var pair in (e.NewTextValue ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var xy = pair.Split(',');
                if (xy.Length == 2 && double.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                    && double.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
                    stroke.Add(new Point(x, y));
            }
            if (stroke.Count == 0)
                return;

            _points.AddRange(stroke);
            Refresh();
            _strokeEntry.Text = string.Empty;
            StrokeCompleted?.Invoke(this, EventArgs.Empty);
            if (StrokeCompletedCommand?.CanExecute(null) == true)
                StrokeCompletedCommand.Execute(null);
        }

        private void Refresh()
        {
            SetValue(IsBlankPropertyKey, _points.Count == 0);
            _caption.Text = _points.Count == 0 ? "Sign above the line" : $"Signed: {_points.Count} points";
        }

        private static byte[] Zlib(byte[] data)
        {
            using (var zlib = new MemoryStream())
            {
                zlib.WriteByte(0x78);
                zlib.WriteByte(0x01);
                using (var deflate = new DeflateStream(zlib, CompressionMode.Compress, true))
                    deflate.Write(data, 0, data.Length);
                uint a = 1, b = 0;
                foreach (var d in data)
                {
                    a = (a + d) % 65521;
                    b = (b + a) % 65521;
                }
                zlib.Write(BigEndian((int)(b << 16 | a)), 0, 4);
                return zlib.ToArray();
            }
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            png.Write(BigEndian(data.Length), 0, 4);
            png.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (var d in body)
            {
                crc ^= d;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            png.Write(BigEndian((int)~crc), 0, 4);
        }

        private static byte[] BigEndian(int value) => new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
    }
}
