// Replacement for the MRG LoadingCircle spinner control (outside code, not served here).
// Written from its one caller (Backup_MailBox): draws NumberSpoke spokes between
// InnerCircleRadius and OuterCircleRadius, SpokeThickness wide, in Color, and turns one
// spoke every RotationSpeed milliseconds while Active.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MRG.Controls.UI
{
    public class LoadingCircle : Control
    {
        /// <summary>Ready-made looks.</summary>
        public enum StylePresets { MacOSX, Custom }

        private readonly Timer timer = new Timer();
        private int numberSpoke = 12;
        private int spokeThickness = 2;
        private int innerCircleRadius = 5;
        private int outerCircleRadius = 11;
        private Color color = Color.DarkGray;
        private bool active;
        private int position;
        private StylePresets stylePreset = StylePresets.Custom;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            timer.Interval = 80;
            timer.Tick += (s, e) => { position = (position + 1) % numberSpoke; Invalidate(); };
        }

        public int NumberSpoke
        {
            get { return numberSpoke; }
            set { numberSpoke = Math.Max(1, value); position %= numberSpoke; Invalidate(); }
        }

        public int SpokeThickness
        {
            get { return spokeThickness; }
            set { spokeThickness = Math.Max(1, value); Invalidate(); }
        }

        public int InnerCircleRadius
        {
            get { return innerCircleRadius; }
            set { innerCircleRadius = Math.Max(0, value); Invalidate(); }
        }

        public int OuterCircleRadius
        {
            get { return outerCircleRadius; }
            set { outerCircleRadius = Math.Max(1, value); Invalidate(); }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; Invalidate(); }
        }

        /// <summary>Milliseconds between two steps of the rotation.</summary>
        public int RotationSpeed
        {
            get { return timer.Interval; }
            set { timer.Interval = Math.Max(1, value); }
        }

        /// <summary>True: the circle turns.</summary>
        public bool Active
        {
            get { return active; }
            set { active = value; timer.Enabled = value; Invalidate(); }
        }

        /// <summary>Setting a preset sets the spoke values of that look.</summary>
        public StylePresets StylePreset
        {
            get { return stylePreset; }
            set
            {
                stylePreset = value;
                if (value == StylePresets.MacOSX)
                {
                    numberSpoke = 12;
                    spokeThickness = 2;
                    innerCircleRadius = 5;
                    outerCircleRadius = 11;
                    RotationSpeed = 80;
                    position %= numberSpoke;
                    Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            PointF center = new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f);
            for (int i = 0; i < numberSpoke; i++)
            {
                // the spoke at the current position is strongest, the ones behind it fade out
                int behind = (position - i + numberSpoke) % numberSpoke;
                int alpha = active ? Math.Max(40, 255 - behind * 215 / Math.Max(1, numberSpoke - 1)) : 90;
                double angle = 2 * Math.PI * i / numberSpoke - Math.PI / 2;
                float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                using (Pen pen = new Pen(Color.FromArgb(alpha, color), spokeThickness))
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    g.DrawLine(pen, center.X + innerCircleRadius * cos, center.Y + innerCircleRadius * sin,
                        center.X + outerCircleRadius * cos, center.Y + outerCircleRadius * sin);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
