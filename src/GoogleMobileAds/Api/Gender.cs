namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     A user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        ///     The gender was not specified.
        /// </summary>
        Unknown = 0,

        /// <summary>
        ///     Male gender.
        /// </summary>
        Male = 1,

        /// <summary>
        ///     Female gender.
        /// </summary>
        Female = 2
    }
}
