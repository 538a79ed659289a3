namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     The position on the screen where a BannerView will be placed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        ///     Align ad to the top of the screen, horizontally centered.
        /// </summary>
        Top = 0,

        /// <summary>
        ///     Align ad to the bottom of the screen, horizontally centered.
        /// </summary>
        Bottom = 1,

        /// <summary>
        ///     Align ad to the top-left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        ///     Align ad to the top-right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        ///     Align ad to the bottom-left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        ///     Align ad to the bottom-right of the screen.
        /// </summary>
        BottomRight = 5,

        /// <summary>
        ///     Align ad to the center of the screen, both vertically and horizontally.
        /// </summary>
        Center = 6
    }
}
