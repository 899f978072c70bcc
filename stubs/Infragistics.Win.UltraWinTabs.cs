// Stand-in for the Infragistics tab layout enums (commercial control library, not available): the tab settings that designer code names; the tab control stand-in reads TabOrientation.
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
