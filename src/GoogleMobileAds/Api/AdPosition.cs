#if UNITY_ANDROID || UNITY_IOS
namespace GoogleMobileAds.Api{

    /// <summary>Defines the banner position. </summary>
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    }
}
#endif
