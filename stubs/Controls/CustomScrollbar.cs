// Stand-in for the third-party CustomControls.CustomScrollbar / CustomScrollbarSmallThumb (image-skinned
// vertical scrollbars). Only the members WiFiTH's forms use: channel colour, arrow/thumb images (null allowed),
// Minimum/Maximum/Value/SmallChange/LargeChange, thumb dragging and a Scroll event of type EventHandler.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    public class CustomScrollbar : UserControl
    {
        int min, max = 100, val, small = 1, large = 10;
        Image up, down, thumbTop, thumbTopSpan, thumbMiddle, thumbBottomSpan, thumbBottom;
        Color channel = SystemColors.Control;
        int dragOffset = -1; // mouse y within the thumb while dragging, else -1

        public CustomScrollbar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        // Designers wire Scroll += new System.EventHandler(...), so UserControl's ScrollEventHandler is hidden.
        public new event EventHandler Scroll;

        public Color ChannelColor { get { return channel; } set { channel = value; Invalidate(); } }
        public Image UpArrowImage { get { return up; } set { up = value; Invalidate(); } }
        public Image DownArrowImage { get { return down; } set { down = value; Invalidate(); } }
        public Image ThumbTopImage { get { return thumbTop; } set { thumbTop = value; Invalidate(); } }
        public Image ThumbTopSpanImage { get { return thumbTopSpan; } set { thumbTopSpan = value; Invalidate(); } }
        public Image ThumbMiddleImage { get { return thumbMiddle; } set { thumbMiddle = value; Invalidate(); } }
        public Image ThumbBottomSpanImage { get { return thumbBottomSpan; } set { thumbBottomSpan = value; Invalidate(); } }
        public Image ThumbBottomImage { get { return thumbBottom; } set { thumbBottom = value; Invalidate(); } }
        public int SmallChange { get { return small; } set { small = value; } }
        public int LargeChange { get { return large; } set { large = value; Invalidate(); } }
        public int Minimum { get { return min; } set { min = value; if (max < min) max = min; Value = val; } }
        public int Maximum { get { return max; } set { max = value; if (min > max) min = max; Value = val; } }
        public int Value
        {
            get { return val; }
            set { val = Math.Max(min, Math.Min(max, value)); Invalidate(); }
        }

        // Highest value the user can reach, as with a standard scrollbar: the thumb then spans the last page.
        int TopValue { get { return Math.Max(min, max - Math.Max(large, 1) + 1); } }
        int UpHeight { get { return up != null ? up.Height : Width; } }
        int DownHeight { get { return down != null ? down.Height : Width; } }
        int TrackTop { get { return UpHeight; } }
        protected virtual int TrackLength { get { return Math.Max(0, Height - UpHeight - DownHeight); } }

        protected virtual int ThumbHeight
        {
            get
            {
                int fixedPart = (thumbTop?.Height ?? 0) + (thumbMiddle?.Height ?? 0) + (thumbBottom?.Height ?? 0);
                int h = (int)((long)TrackLength * Math.Max(large, 1) / Math.Max(max - min + 1, Math.Max(large, 1)));
                return Math.Min(TrackLength, Math.Max(h, Math.Max(fixedPart, 10)));
            }
        }

        int ThumbY
        {
            get
            {
                int travel = TrackLength - ThumbHeight;
                int span = TopValue - min;
                if (travel <= 0 || span <= 0) return TrackTop;
                return TrackTop + (int)((long)travel * (Math.Min(val, TopValue) - min) / span);
            }
        }

        void MoveBy(int delta) { SetByUser(Math.Max(min, Math.Min(TopValue, val + delta))); }

        void SetByUser(int v)
        {
            if (v == val) return;
            Value = v;
            Scroll?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (SolidBrush b = new SolidBrush(channel)) g.FillRectangle(b, 0, TrackTop, Width, TrackLength);
            if (up != null) g.DrawImage(up, 0, 0, Width, up.Height);
            if (down != null) g.DrawImage(down, 0, Height - down.Height, Width, down.Height);
            DrawThumb(g, ThumbY, ThumbHeight);
        }

        protected virtual void DrawThumb(Graphics g, int y, int h)
        {
            int topH = thumbTop?.Height ?? 0, midH = thumbMiddle?.Height ?? 0, botH = thumbBottom?.Height ?? 0;
            int spans = Math.Max(0, h - topH - midH - botH);
            int topSpan = spans / 2, botSpan = spans - topSpan;
            if (thumbTop == null && thumbMiddle == null && thumbBottom == null && thumbTopSpan == null && thumbBottomSpan == null)
            {
                using (SolidBrush b = new SolidBrush(ControlPaint.Light(channel))) g.FillRectangle(b, 1, y, Width - 2, h);
                return;
            }
            if (thumbTop != null) g.DrawImage(thumbTop, 0, y, Width, topH);
            y += topH;
            if (thumbTopSpan != null && topSpan > 0) g.DrawImage(thumbTopSpan, 0, y, Width, topSpan);
            y += topSpan;
            if (thumbMiddle != null) g.DrawImage(thumbMiddle, 0, y, Width, midH);
            y += midH;
            if (thumbBottomSpan != null && botSpan > 0) g.DrawImage(thumbBottomSpan, 0, y, Width, botSpan);
            y += botSpan;
            if (thumbBottom != null) g.DrawImage(thumbBottom, 0, y, Width, botH);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            int thumbY = ThumbY;
            if (e.Y < TrackTop) MoveBy(-small);
            else if (e.Y >= Height - DownHeight) MoveBy(small);
            else if (e.Y < thumbY) MoveBy(-large);
            else if (e.Y >= thumbY + ThumbHeight) MoveBy(large);
            else dragOffset = e.Y - thumbY;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragOffset < 0) return;
            int travel = TrackLength - ThumbHeight;
            if (travel <= 0) return;
            int pos = Math.Max(0, Math.Min(travel, e.Y - dragOffset - TrackTop));
            SetByUser(min + (int)Math.Round((double)pos * (TopValue - min) / travel));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragOffset = -1;
        }
    }

    // The small-thumb variant draws only ThumbMiddleImage at its own height; FineAdjust (pixels) shortens the
    // thumb's travel at the bottom of the channel.
    public class CustomScrollbarSmallThumb : CustomScrollbar
    {
        int fine;
        public int FineAdjust { get { return fine; } set { fine = value; Invalidate(); } }

        protected override int TrackLength { get { return Math.Max(0, base.TrackLength - fine); } }
        protected override int ThumbHeight { get { return Math.Min(TrackLength, ThumbMiddleImage != null ? ThumbMiddleImage.Height : Width); } }

        protected override void DrawThumb(Graphics g, int y, int h)
        {
            if (ThumbMiddleImage != null) g.DrawImage(ThumbMiddleImage, 0, y, Width, h);
            else using (SolidBrush b = new SolidBrush(ControlPaint.Light(ChannelColor))) g.FillRectangle(b, 1, y, Width - 2, h);
        }
    }
}
