/*
 * Where and how large a banner or native ad is drawn, as IAdProvider's refresh calls take them. No
 * provider exists, so no caller names a member.
 */
namespace FenveFen.AdsInterop
{
    public enum AdPosition
    {
    }

    public enum AdSize
    {
    }
}
