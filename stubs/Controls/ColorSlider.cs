// Stand-in for the third-party MB.Controls.ColorSlider (a colour-themed horizontal trackbar). Only the members
// WiFiTH's forms use: bar/elapsed/thumb colours, rounded sizes, ThumbSize or ThumbCustomShape, uint
// Small/LargeChange, Minimum/Maximum/Value, mouse and arrow-key moves, and the ValueChanged event.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MB.Controls
{
    public class ColorSlider : Control
    {
        // Start values only where callers rely on them: sensorset2/wifisensorset2 set Value 60 without a Maximum,
        // and daterange sizes its arrow shapes from ThumbSize before it sets any.
        int min, max = 100, val, thumbSize = 15;
        uint small, large;
        bool dragging, hover;
        GraphicsPath thumbShape;

        public ColorSlider()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable, true);
        }

        public event EventHandler ValueChanged;

        public Color BarInnerColor { get; set; }
        public Color BarOuterColor { get; set; }
        public Color BarPenColor { get; set; }
        public Color ElapsedInnerColor { get; set; }
        public Color ElapsedOuterColor { get; set; }
        public Color ThumbInnerColor { get; set; }
        public Color ThumbOuterColor { get; set; }
        public Color ThumbPenColor { get; set; }
        public Size BorderRoundRectSize { get; set; }
        public Size ThumbRoundRectSize { get; set; }
        public bool DrawFocusRectangle { get; set; }
        public bool MouseEffects { get; set; }
        public uint SmallChange { get { return small; } set { small = value; } }
        public uint LargeChange { get { return large; } set { large = value; } }

        public int ThumbSize { get { return thumbSize; } set { thumbSize = Math.Max(1, value); Invalidate(); } }

        // When set, the thumb is this path, moved along the bar and centred vertically; its width is the thumb width.
        public GraphicsPath ThumbCustomShape
        {
            get { return thumbShape; }
            set { thumbShape = value; if (value != null) thumbSize = Math.Max(1, (int)value.GetBounds().Width); Invalidate(); }
        }

        public int Minimum { get { return min; } set { min = value; if (max < min) max = min; if (val < min) Value = min; Invalidate(); } }
        public int Maximum { get { return max; } set { max = value; if (min > max) min = max; if (val > max) Value = max; Invalidate(); } }

        public int Value
        {
            get { return val; }
            set
            {
                if (value < min || value > max) throw new ArgumentOutOfRangeException(nameof(Value), value, "Value must lie between Minimum and Maximum.");
                if (value == val) return;
                val = value;
                Invalidate();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        void MoveTo(long v) { Value = (int)Math.Max(min, Math.Min(max, v)); }

        int ThumbX { get { return max == min ? 0 : (int)((long)(Width - thumbSize) * (val - min) / (max - min)); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int barH = Math.Max(2, Height / 3), half = thumbSize / 2, x = ThumbX;
            Rectangle bar = new Rectangle(half, (Height - barH) / 2, Math.Max(1, Width - thumbSize), barH);
            Rectangle elapsed = new Rectangle(bar.X, bar.Y, Math.Max(1, x), barH);
            Fill(g, Rounded(bar, BorderRoundRectSize), bar, BarOuterColor, BarInnerColor, BarPenColor);
            Fill(g, Rounded(elapsed, BorderRoundRectSize), elapsed, ElapsedOuterColor, ElapsedInnerColor, Color.Empty);
            bool lit = MouseEffects && (hover || dragging);
            Color inner = lit ? ControlPaint.Light(ThumbInnerColor) : ThumbInnerColor;
            Color outer = lit ? ControlPaint.Light(ThumbOuterColor) : ThumbOuterColor;
            if (thumbShape != null)
            {
                RectangleF b = thumbShape.GetBounds();
                using (GraphicsPath p = (GraphicsPath)thumbShape.Clone())
                using (Matrix m = new Matrix())
                {
                    m.Translate(x - b.X, (Height - b.Height) / 2 - b.Y);
                    p.Transform(m);
                    Fill(g, p, Rectangle.Round(p.GetBounds()), outer, inner, ThumbPenColor);
                }
            }
            else
            {
                Rectangle t = new Rectangle(x, 0, thumbSize, Height - 1);
                Fill(g, Rounded(t, ThumbRoundRectSize), t, outer, inner, ThumbPenColor);
            }
            if (DrawFocusRectangle && Focused) ControlPaint.DrawFocusRectangle(g, new Rectangle(0, 0, Width - 1, Height - 1));
        }

        static void Fill(Graphics g, GraphicsPath path, Rectangle r, Color outer, Color inner, Color pen)
        {
            using (path)
            {
                if (r.Width > 0 && r.Height > 0)
                    using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(r.X, r.Y, r.Width, r.Height + 1), outer, inner, LinearGradientMode.Vertical))
                        g.FillPath(b, path);
                if (pen.A != 0) using (Pen p = new Pen(pen)) g.DrawPath(p, path);
            }
        }

        static GraphicsPath Rounded(Rectangle r, Size corner)
        {
            GraphicsPath p = new GraphicsPath();
            int w = Math.Min(corner.Width, r.Width), h = Math.Min(corner.Height, r.Height);
            if (w < 2 || h < 2) { p.AddRectangle(r); return p; }
            p.AddArc(r.X, r.Y, w, h, 180, 90);
            p.AddArc(r.Right - w, r.Y, w, h, 270, 90);
            p.AddArc(r.Right - w, r.Bottom - h, w, h, 0, 90);
            p.AddArc(r.X, r.Bottom - h, w, h, 90, 90);
            p.CloseFigure();
            return p;
        }

        void MoveToMouse(int mouseX)
        {
            int travel = Width - thumbSize;
            if (travel > 0) MoveTo(min + (long)Math.Round((double)(mouseX - thumbSize / 2) * (max - min) / travel));
        }

        // MouseDown/MouseUp are raised before the value moves / after it settles, so handlers see the drag state.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            Focus();
            dragging = true;
            MoveToMouse(e.X);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging) MoveToMouse(e.X);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            dragging = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); hover = true; Invalidate(); }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); hover = false; Invalidate(); }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Left: case Keys.Down: MoveTo((long)val - small); break;
                case Keys.Right: case Keys.Up: MoveTo((long)val + small); break;
                case Keys.PageDown: MoveTo((long)val - large); break;
                case Keys.PageUp: MoveTo((long)val + large); break;
                case Keys.Home: MoveTo(min); break;
                case Keys.End: MoveTo(max); break;
                default: return;
            }
            e.Handled = true;
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
    }
}
