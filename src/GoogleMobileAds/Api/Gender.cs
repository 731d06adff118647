/*
 * Gender values with explicit integers; Unknown is 0, so it is the enum's default.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
}
