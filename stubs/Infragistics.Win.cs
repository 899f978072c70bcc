// Stand-in for the shared types of the Infragistics control library (commercial control library, not available): plain appearance and font settings that designer code fills in, and the enums it names.
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>Colours and font a control's designer code sets; kept as plain values.</summary>
    public class Appearance
    {
        private readonly FontData mFontData = new FontData();

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }

        /// <summary>Never null, so designer code can set its properties directly.</summary>
        public FontData FontData
        {
            get { return mFontData; }
        }
    }

    public enum DefaultableBoolean
    {
        Default,
        False,
        True
    }

    public enum GradientStyle
    {
        Default,
        None,
        Horizontal
    }

    public class FontData
    {
        /// <summary>"True", "False" or null (not set).</summary>
        public string BoldAsString { get; set; }

        /// <summary>0 when not set.</summary>
        public float SizeInPoints { get; set; }
    }
}
