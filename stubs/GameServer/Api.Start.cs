// Part of the stand-in for the game's HTTP API (ApiServer.cs).
// Start jobs: the version check of LoadWWW and the update download of LoadPanel.
using System.Text;
using System.Text.Json.Nodes;

public sealed partial class ApiServer
{
    // LoadWWW.cs:30 (GET, no fields). Reads status, result.app_android_version, result.app_ios_version;
    // when the android version differs from "1.5": result.content, result.download_android_url.
    [Api("/api.php/base/get_app_version.html")]
    Reply GetAppVersion(ApiRequest q)
    {
        var v = State.AppVersion;
        return Status(1, "", new JsonObject
        {
            ["app_android_version"] = v.Android,
            ["app_ios_version"] = v.Ios,
            ["content"] = v.Content,
            ["download_android_url"] = q.Origin + "/download/game.apk",
        });
    }

    // LoadPanel.load: GET of download_android_url, raw bytes (a small placeholder "package").
    [Api("/download/game.apk")]
    Reply Download(ApiRequest q) =>
        Reply.File(Encoding.UTF8.GetBytes("stand-in update package, version " + State.AppVersion.Android + "\n"),
            "application/vnd.android.package-archive");
}
