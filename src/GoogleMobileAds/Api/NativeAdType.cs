namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     Describes a native ad type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        ///     A native ad using a custom template.
        ///     https://developers.google.com/admob/android/native-custom-template
        /// </summary>
        CustomTemplate
    }
}
