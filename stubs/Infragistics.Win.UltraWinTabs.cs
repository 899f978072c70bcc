// Stand-in for the Infragistics tab layout enums (commercial control library, not available): the settings that the tab control stand-in reads.
namespace Infragistics.Win.UltraWinTabs
{
    public enum TabLayoutStyle
    {
        Default,
        SingleRowSizeToFit
    }

    public enum TabOrientation
    {
        Default,
        TopLeft,
        LeftTop
    }

    public enum TextOrientation
    {
        Default,
        Horizontal
    }
}
