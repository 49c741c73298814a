/*
 * Opens a web page for three events. Each one stores the URL, sets a fixed title and passes both
 * to an Android Java method, StartWebView, on the current activity. CloseWebView only sets the
 * title from its message. A UniWebView path also exists: OpenUrl replaces any current view with a
 * new one created with the numbers 110, 0, 0, 0 and shows it once loading succeeds, and CloseUrl
 * hides and drops it. The lifecycle calls just activate or deactivate the object, with no
 * animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopWebPanel : UIBase
{
    private Text upText;
    private Button backBtn;
    private RectTransform upBg;
    private string currentUrl;
    UniWebView _view;

    private void Awake()
    {
        Bind(UIEvent.OpenMenpaiMijiShop, UIEvent.CloseWebView, UIEvent.WorldUrl, UIEvent.LoadNew);
        upText = transform.Find("UpBg/Text").GetComponent<Text>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
    }

    void Start()
    {
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.OpenMenpaiMijiShop:
                currentUrl = message.ToString();
                upText.text = "武功秘籍";
                loadweb(currentUrl, upText.text);
                break;
            case UIEvent.WorldUrl:
                currentUrl = message.ToString();
                upText.text = "竞技竞猜";
                loadweb(currentUrl,upText.text);
                break;
            case UIEvent.LoadNew:
                currentUrl = message.ToString();
                upText.text = "英雄帖";
                loadweb(currentUrl, upText.text);
                break;
            case UIEvent.CloseWebView:
                upText.text = message.ToString();
                break;
            default:
                break;
        }
    }

    void addListener()
    {
        backBtn.onClick.AddListener(click_BackBtn);
    }

    void removeListener()
    {
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    void click_BackBtn()
    {
        ClickAnim(backBtn);
        if (_view != null)
        {
            CloseUrl();
        }
        // The title also works as state. When it reads 英雄帖, the back button pushes HomePanel and
        // returns before PopPanel, so that page is left by going home.
        if (upText.text.Equals("英雄帖"))
        {
            UIManager.Instance.PushPanel(UIPanelType.HomePanel);
            return;
        }
        UIManager.Instance.PopPanel();
    }
    /// <summary>
    /// 当界面执行进入动画时被调用
    /// </summary>
    public override void OnEnter()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 当界面执行暂停动画时被调用
    /// </summary>
    public override void OnPause()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 当界面执行继续动画时被调用
    /// </summary>
    public override void OnResume()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 当界面执行退出动画时被调用
    /// </summary>
    public override void OnExit()
    {
        gameObject.SetActive(false);
    }
    
    void OnDisable()
    {
    }

    private void loadweb(string url,string text) {

        // Reaches the activity through UnityPlayer's static currentActivity field, so this works
        // only on an Android player whose activity defines StartWebView taking a URL and a title.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("StartWebView", url, text);//调用Java中的StartWebView方法打开网址
        // Both Java references are disposed right after the call, so this bridge holds nothing
        // between loads.
        jo.Dispose();
        jc.Dispose();
    }

    public void OpenUrl(string url)
    {
        if (_view != null)
        {
            // Before a new view is made, the existing one has its cache cleaned and is closed, so
            // _view holds only one view at a time.
            _view.CleanCache();
            CloseUrl();
        }
        _view = UniWebViewHelper.CreateUniWebView(gameObject, url, 110, 0, 0, 0);
        // The handler is subscribed before Load so that this load's completion is caught; CloseUrl
        // unsubscribes the same handler.
        _view.OnLoadComplete += View_OnLoadComplete;
        _view.Load();
    }

    private void View_OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        }
        else
        {
            Debug.LogError("Something wrong in webview loading: " + errorMessage);
        }
    }

    public void CloseUrl()
    {
        _view.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
        _view.OnLoadComplete -= View_OnLoadComplete;
        _view = null;
    }
    public void Click(string str)
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
}
