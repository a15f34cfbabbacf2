// Stand-in for the third-party BlueActivity.Controls.AlphaGradientPanel, ColorWithAlpha, Corner and
// ImagePosition (a rounded, semi-transparent gradient panel). Only the members FieldUpdate's and WiFiTH's
// designers set: colours with alpha as a gradient, rounded corners, border, grayscale and a faded image.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace BlueActivity.Controls
{
    [Flags]
    public enum Corner { None = 0, TopLeft = 1, TopRight = 2, BottomLeft = 4, BottomRight = 8, All = 15 }

    // Row-major 3x3 grid: value % 3 is the column, value / 3 the row.
    public enum ImagePosition { TopLeft, TopCenter, TopRight, MiddleLeft, Center, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public class ColorWithAlpha : Component
    {
        int alpha = 255;
        Color color = Color.White;
        public int Alpha { get { return alpha; } set { alpha = Math.Max(0, Math.Min(255, value)); Parent?.Invalidate(); } }
        public Color Color { get { return color; } set { color = value; Parent?.Invalidate(); } }
        public AlphaGradientPanel Parent { get; set; }
        internal Color Value { get { return Color.FromArgb(alpha, color); } }
    }

    public class AlphaGradientPanel : Panel
    {
        public AlphaGradientPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        public List<ColorWithAlpha> Colors { get; } = new List<ColorWithAlpha>();
        public bool Border { get; set; }
        public Color BorderColor { get; set; } = SystemColors.ActiveBorder;
        public Padding ContentPadding { get { return Padding; } set { Padding = value; } }
        public int CornerRadius { get; set; } = 10;
        public Corner Corners { get; set; } = Corner.All;
        public bool Rounded { get; set; } = true;
        public bool Gradient { get; set; } = true;
        public LinearGradientMode GradientMode { get; set; } = LinearGradientMode.Vertical;
        // Fraction of the gradient length over which the colours are spread (1 = all of it).
        public float GradientOffset { get; set; } = 1F;
        // Size of one gradient tile; empty means the whole panel.
        public Size GradientSize { get; set; }
        public WrapMode GradientWrapMode { get; set; } = WrapMode.Tile;
        public bool Grayscale { get; set; }
        public Image Image { get; set; }
        public int ImageAlpha { get; set; } = 255;
        public Padding ImagePadding { get; set; } = new Padding(5);
        public ImagePosition ImagePosition { get; set; } = ImagePosition.Center;
        public Size ImageSize { get; set; } = new Size(48, 48);

        Color Shade(Color c)
        {
            if (!Grayscale) return c;
            int y = (int)(c.R * 0.299 + c.G * 0.587 + c.B * 0.114);
            return Color.FromArgb(c.A, y, y, y);
        }

        GraphicsPath Outline(Rectangle r)
        {
            GraphicsPath p = new GraphicsPath();
            int d = Math.Min(CornerRadius * 2, Math.Min(r.Width, r.Height));
            if (!Rounded || d < 2) { p.AddRectangle(r); return p; }
            if ((Corners & Corner.TopLeft) != 0) p.AddArc(r.X, r.Y, d, d, 180, 90); else p.AddLine(r.X, r.Y, r.X, r.Y);
            if ((Corners & Corner.TopRight) != 0) p.AddArc(r.Right - d, r.Y, d, d, 270, 90); else p.AddLine(r.Right, r.Y, r.Right, r.Y);
            if ((Corners & Corner.BottomRight) != 0) p.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90); else p.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
            if ((Corners & Corner.BottomLeft) != 0) p.AddArc(r.X, r.Bottom - d, d, d, 90, 90); else p.AddLine(r.X, r.Bottom, r.X, r.Bottom);
            p.CloseFigure();
            return p;
        }

        Brush Fill(Rectangle r)
        {
            if (Colors.Count == 0) return null;
            if (!Gradient || Colors.Count == 1) return new SolidBrush(Shade(Colors[0].Value));
            Rectangle tile = GradientSize.Width > 0 && GradientSize.Height > 0 ? new Rectangle(r.Location, GradientSize) : r;
            LinearGradientBrush b = new LinearGradientBrush(tile, Color.Black, Color.Black, GradientMode);
            float span = Math.Max(0.01F, Math.Min(1F, GradientOffset));
            int n = Colors.Count + (span < 1F ? 1 : 0);
            ColorBlend blend = new ColorBlend(n);
            for (int i = 0; i < n; i++)
            {
                blend.Colors[i] = Shade(Colors[Math.Min(i, Colors.Count - 1)].Value);
                blend.Positions[i] = i < Colors.Count ? span * i / (Colors.Count - 1) : 1F;
            }
            b.InterpolationColors = blend;
            b.WrapMode = GradientWrapMode;
            return b;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            if (r.Width <= 0 || r.Height <= 0) return;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = Outline(r))
            {
                using (Brush b = Fill(r)) if (b != null) g.FillPath(b, path);
                if (Image != null) DrawImage(g);
                if (Border) using (Pen p = new Pen(Shade(BorderColor))) g.DrawPath(p, path);
            }
        }

        void DrawImage(Graphics g)
        {
            Size s = ImageSize.IsEmpty ? Image.Size : ImageSize;
            Rectangle area = new Rectangle(ImagePadding.Left, ImagePadding.Top, Width - ImagePadding.Horizontal, Height - ImagePadding.Vertical);
            int col = (int)ImagePosition % 3, row = (int)ImagePosition / 3;
            Rectangle dest = new Rectangle(area.X + (area.Width - s.Width) * col / 2, area.Y + (area.Height - s.Height) * row / 2, s.Width, s.Height);
            float a = Math.Max(0, Math.Min(255, ImageAlpha)) / 255F;
            ColorMatrix m = Grayscale
                ? new ColorMatrix(new float[][] {
                    new float[] { 0.299F, 0.299F, 0.299F, 0, 0 }, new float[] { 0.587F, 0.587F, 0.587F, 0, 0 },
                    new float[] { 0.114F, 0.114F, 0.114F, 0, 0 }, new float[] { 0, 0, 0, a, 0 }, new float[] { 0, 0, 0, 0, 1 } })
                : new ColorMatrix { Matrix33 = a };
            using (ImageAttributes ia = new ImageAttributes())
            {
                ia.SetColorMatrix(m);
                g.DrawImage(Image, dest, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, ia);
            }
        }
    }
}
