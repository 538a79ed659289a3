namespace GoogleMobileAds.Common
{
    /// <summary>
    ///     Defines the client interface intended to be used internally by external partners to support
    ///     Google Mobile Ads.
    /// </summary>
    /// <remarks>
    ///     Provides methods that are not intended to be consumed directly by publishers.
    /// </remarks>
    public interface IMobileAdsClient
    {
        /// <summary>
        ///     Initializes the Mobile Ads SDK with the app ID.
        /// </summary>
        /// <param name="appId">The app ID</param>
        void Initialize(string appId);

        /// <summary>
        ///     Sets the application volume.
        /// </summary>
        /// <param name="volume">Volume value from 0.0 (silent) to 1.0 (current device max).</param>
        void SetApplicationVolume(float volume);

        /// <summary>
        ///     Sets the application muted state.
        /// </summary>
        /// <param name="muted">true to mute the application volume.</param>
        void SetApplicationMuted(bool muted);

        /// <summary>
        ///     Sets whether the iOS app should be paused on background.
        /// </summary>
        /// <param name="pause">
        ///     If set to <c>true</c> the app will pause when receiving the
        ///     GADApplicationWillResignActiveNotification, such as on backgrounding or when another activity opens.
        /// </param>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
