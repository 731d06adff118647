/*
 * Named screen anchor points for placing ads: top, bottom, the four corners and center.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center
    }
}
