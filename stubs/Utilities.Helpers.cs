// Stand-in for the host's Utilities library: the static helpers for images, colours, controls, splitters and
// deep copies that the plug-in calls, written as plain Windows Forms and System.Drawing code.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Utilities
{
    public static class Utilities
    {
        public const uint CB_SETITEMHEIGHT = 0x0153;

        /// <summary>Window messages are a Windows feature; here they are not sent.</summary>
        public static IntPtr SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam) { return IntPtr.Zero; }
        public static IntPtr SendMessageStr(IntPtr hWnd, uint msg, int wParam, string lParam) { return IntPtr.Zero; }

        public static Image OverlayImages(Image background, Image overlay)
        {
            Bitmap result = new Bitmap(background);
            using (Graphics g = Graphics.FromImage(result))
                g.DrawImage(overlay, new Rectangle(result.Width / 2, result.Height / 2, result.Width / 2, result.Height / 2));
            return result;
        }

        public static Image MakeFilledBlock(int size, Color color)
        {
            Bitmap result = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(result))
            using (SolidBrush brush = new SolidBrush(color))
                g.FillRectangle(brush, 0, 0, size, size);
            return result;
        }

        public static Image ResizeImage(this Image image, int width, int height, SmoothingMode mode)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.SmoothingMode = mode;
                g.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }

        /// <summary>Black or white, whichever stands out more against the colour.</summary>
        public static Color CalcContrastingColor(Color color, double amount)
        {
            double brightness = (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255.0;
            int v = brightness > 0.5 ? (int)(255 * (1 - amount)) : (int)(255 * amount);
            return Color.FromArgb(v, v, v);
        }

        /// <summary>A deep copy through serialization.</summary>
        public static T Clone<T>(T source)
        {
            if (source == null)
                return default(T);
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, source);
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }

        /// <summary>True when the control and all its children pass validation.</summary>
        public static bool AreControlsValid(Control control)
        {
            ContainerControl container = control as ContainerControl;
            if (container != null && !container.ValidateChildren())
                return false;
            foreach (Control child in control.Controls)
                if (!AreControlsValid(child))
                    return false;
            return true;
        }

        public static Cursor CreateCursorNoResize(Bitmap bitmap, int xHotSpot, int yHotSpot)
        {
            return new Cursor(bitmap.GetHicon());
        }

        /// <summary>Records what it was asked to open and hands it to the system's opener.</summary>
        public static List<string> OpenedFiles = new List<string>();
        public static void InvokeOpenFileVerb(string path)
        {
            OpenedFiles.Add(path);
            if (Environment.GetEnvironmentVariable("CI") == null)
            {
                try { Process.Start(path); } catch (Exception) { }
            }
        }

        /// <summary>Keeps the control centred in its parent.</summary>
        public static void AttachCenteringEvents(Control control)
        {
            EventHandler center = (s, e) =>
            {
                if (control.Parent != null)
                    control.Location = new Point(Math.Max(0, (control.Parent.ClientSize.Width - control.Width) / 2),
                                                 Math.Max(0, (control.Parent.ClientSize.Height - control.Height) / 2));
            };
            control.ParentChanged += (s, e) => { if (control.Parent != null) control.Parent.Resize += center; center(s, e); };
            if (control.Parent != null)
                control.Parent.Resize += center;
        }

        /// <summary>Gives the whole of a nested splitter to the control at index; a negative index shares it out again.</summary>
        public static void MaximizeAtIndex(SplitContainer container, int index)
        {
            List<SplitContainer> chain = new List<SplitContainer>();
            for (SplitContainer c = container; c != null; c = c.Panel2.Controls.Count > 0 ? c.Panel2.Controls[0] as SplitContainer : null)
                chain.Add(c);
            for (int i = 0; i < chain.Count; i++)
            {
                chain[i].Panel1Collapsed = index >= 0 && i != index;
                chain[i].Panel2Collapsed = index >= 0 && i == index;
            }
            if (index < 0)
                SizeChanged_Splitter(container, EventArgs.Empty);
        }

        /// <summary>Shares a nested splitter's length out equally among its panes, showing any it had collapsed.</summary>
        public static void SizeChanged_Splitter(object sender, EventArgs e)
        {
            List<SplitContainer> chain = new List<SplitContainer>();
            for (SplitContainer c = sender as SplitContainer; c != null; c = c.Panel2.Controls.Count > 0 ? c.Panel2.Controls[0] as SplitContainer : null)
                chain.Add(c);
            for (int i = 0; i < chain.Count; i++)
            {
                SplitContainer c = chain[i];
                c.Panel1Collapsed = c.Panel2Collapsed = false;
                int length = c.Orientation == Orientation.Vertical ? c.Width : c.Height;
                int panes = chain.Count - i + 1;
                int distance = length / panes;
                if (distance > c.Panel1MinSize && length - distance > c.Panel2MinSize)
                    c.SplitterDistance = distance;
            }
        }

        /// <summary>Puts the controls side by side in a chain of splitters, one control a pane; each Panel1.Tag holds
        /// the number of plots in Panel1 (one).</summary>
        public static void BuildNestedSplitter(Control.ControlCollection parent, List<Control> controls, Orientation orientation)
        {
            if (controls.Count == 0)
                return;
            if (controls.Count == 1)
            {
                controls[0].Dock = DockStyle.Fill;
                parent.Add(controls[0]);
                return;
            }
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = orientation };
            controls[0].Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(controls[0]);
            split.Panel1.Tag = 1;
            BuildNestedSplitter(split.Panel2.Controls, controls.GetRange(1, controls.Count - 1), orientation);
            parent.Add(split);
        }

        public static int RoundI(double value) { return (int)Math.Round(value); }

        /// <summary>A shade of the sensor's colour for one of its axes.</summary>
        public static Color MakeACCColor(Color baseColor, int index)
        {
            double f = 1.0 - 0.25 * (index % 4);
            return Color.FromArgb(baseColor.A, (int)(baseColor.R * f), (int)(baseColor.G * f), (int)(baseColor.B * f));
        }

        public static Color MakeImuColor(Color baseColor, int index)
        {
            double f = 0.25 * (index % 4);
            return Color.FromArgb(baseColor.A, baseColor.R + (int)((255 - baseColor.R) * f), baseColor.G + (int)((255 - baseColor.G) * f), baseColor.B + (int)((255 - baseColor.B) * f));
        }
    }

    [Serializable]
    public class YAxisSettings
    {
        public bool Autoscale { get; set; } = true;
        public double YMin { get; set; }
        public double YMax { get; set; } = 100;
        public override string ToString() { return Autoscale ? "autoscale" : YMin + " to " + YMax; }
    }
}
