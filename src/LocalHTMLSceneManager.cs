/*
 * Opens a UniWebView with a toolbar either from a file under StreamingAssets or from the HTML text
 * set in the Inspector. Both button handlers get the view from CreateWebView and then show it with
 * no transition edge.
 */
using UnityEngine;
using UnityEngine.UI;

// This shows how to show a WebView from local file.
// - Basically you need to drag the HTML file into a folder called
//   StreamingAssets under your project folder.
// - Then you need to call UniWebViewHelper.streamingAssetURLForPath to
//   generate the correct url to load.
//
// NOTICE: Make sure you didn't add another UniWebView component on the
//         scene in the same time in order to avoid Toolbar display.
// NOTICE: Please test load from local file on a real device. DO NOT test
//         in Unity Editor, as the file can't be loaded.
public class LocalHTMLSceneManager : MonoBehaviour
{
    // Inspector setting for HTML file name.
    public string fileName;

    /// <summary>
    /// Raw HTML markup that LoadFromText passes to LoadHTMLString.
    /// </summary>
    public string htmlText;

    // Use a button to trigger file loading.
    public void LoadFromFile()
    {
        UniWebView webView = CreateWebView();
        // The helper turns the bare file name into the platform URL for StreamingAssets, and url
        // is set before Load is called.
        webView.url = UniWebViewHelper.streamingAssetURLForPath(fileName);
        webView.Load();
        webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
    }

    public void LoadFromText()
    {
        UniWebView webView = CreateWebView();
        webView.LoadHTMLString(htmlText, null);
        webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
    }

    UniWebView CreateWebView()
    {
        // Reuses an object named WebView if one is in the scene and creates it otherwise; either
        // way a new UniWebView component is added to it on each call.
        var obj = GameObject.Find("WebView");
        if (obj == null)
        {
            obj = new GameObject("WebView");
        }
        var webView = obj.AddComponent<UniWebView>();
        webView.toolBarShow = true;
        return webView;
    }
}
