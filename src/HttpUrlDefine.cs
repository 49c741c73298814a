public class HttpUrlDefine
{
    /// <summary>
    /// API base; callers append the path, e.g. HttpUrl + "index/save_bid_shipping.html" is
    /// UrlPath.SendAddressInfo.
    /// </summary>
    public const string HttpUrl = UrlPath.config + "/api.php/";
}
