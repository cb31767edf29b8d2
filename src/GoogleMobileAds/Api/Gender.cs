/*
 * Gender choices numbered from zero, so Unknown is the default.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
