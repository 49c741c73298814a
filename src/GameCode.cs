public class GameCode
{
    /// <summary>
    /// API base; callers append the path, e.g. api + "Wes/get_address_qrcode.html" is UrlPath.GetCode.
    /// </summary>
    public const string api = UrlPath.config + "/api.php/";
}
