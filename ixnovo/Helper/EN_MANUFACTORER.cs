namespace ixnovo.Helper
{
    /// <summary>
    /// Device makers that the client tells apart; each has its own APK build.
    /// </summary>
    public enum EN_MANUFACTORER
    {
        OTHER,
        ZEBRA,
        HONEYWELL
    }
}
