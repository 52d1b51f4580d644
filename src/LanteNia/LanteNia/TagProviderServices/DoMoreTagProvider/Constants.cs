namespace DoMoreTagProvider
{
    /// <summary>
    /// Constants of the Do-more tag provider.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The prefix of every comm URL the provider hands on.
        /// </summary>
        public const string addressPrefix = "SOURCE://";

        /// <summary>
        /// The prefix given to a tag name that starts with a digit.
        /// </summary>
        public const string sanitizationPrefix = "D_";
    }
}
