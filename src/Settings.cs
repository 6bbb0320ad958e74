namespace ALB
{
    /// <summary>
    /// The program's settings.
    /// </summary>
    internal sealed class Settings
    {
        public static readonly Settings Default = new Settings();
        // The user agent string that XmlFeedReader sends.
        public string MozillaVersion = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1)";
        // The encoding XmlFeedReader reads responses with.
        public string Encode = "utf-8";
    }
}
