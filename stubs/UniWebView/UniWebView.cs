// Stand-in for the UniWebView plug-in (2.x API): a web view that records the URL it is given and reports it loaded.
using System;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

    public event LoadCompleteDelegate OnLoadComplete;

    public string url;

    public bool toolBarShow;

    // Nothing is drawn here; loading prints the address and reports success at once.
    public void Load()
    {
        Console.Out.WriteLine("UniWebView: load " + url);
        var handler = OnLoadComplete;
        if (handler != null) handler(this, true, null);
    }

    public void LoadHTMLString(string htmlString, string baseUrl)
    {
        Console.Out.WriteLine("UniWebView: load HTML (" + (htmlString == null ? 0 : htmlString.Length) + " characters)");
        var handler = OnLoadComplete;
        if (handler != null) handler(this, true, null);
    }

    // The edge is the game's own UniWebViewTransitionEdge enum (src/EnumDefine.cs), taken as any enum here.
    public bool Show(bool fade, Enum direction, float duration, Action finishAction)
    {
        Console.Out.WriteLine("UniWebView: show " + url);
        if (finishAction != null) finishAction();
        return true;
    }

    public bool Hide(bool fade, Enum direction, float duration, Action finishAction)
    {
        Console.Out.WriteLine("UniWebView: hide " + url);
        if (finishAction != null) finishAction();
        return true;
    }

    public void CleanCache() { }
}

public static class UniWebViewHelper
{
    // Adds a web view for the url to the object, inset by the given margins, and returns it (not yet loaded).
    public static UniWebView CreateUniWebView(GameObject go, string url, int top, int left, int bottom, int right)
    {
        var view = go.AddComponent<UniWebView>();
        view.url = url;
        return view;
    }

    public static string streamingAssetURLForPath(string path)
    {
        return "file://" + Application.dataPath + "/StreamingAssets/" + path;
    }
}
