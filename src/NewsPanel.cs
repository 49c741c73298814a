/*
 * Shows the news feed in pages of up to ten rows delivered by NewsWWW under GetNewsList. Each row
 * shows its date, id and title plus a cover image that downloads in its own coroutine. Tapping a
 * row opens ShopWebPanel with the article's web address. When a page holds ten or more entries, a
 * load-more button is appended that asks NewsWWW for nextPage. Reopening the panel hides all rows
 * and restarts at page 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewsPanel : UIBase
{

    private RectTransform upBg;
    private Button backBtn;
    private RectTransform contentRec;
    private Transform itemParent;


    /// <summary>
    /// The page number the next load-more will request. It is advanced as each page arrives, before
    /// that page's rows are built.
    /// </summary>
    private int nextPage = 1;
    void Awake()
    {
        Bind(UIEvent.GetNewsList);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        contentRec = transform.Find("NewsBg/Viewport/Content").GetComponent<RectTransform>();
        itemParent = transform.Find("NewsBg/Viewport/Content");

        backBtn.onClick.AddListener(click_BackBtn);
    }


    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.GetNewsList:
                // Rows are built in a coroutine so their creation can be spread over several
                // frames.
                StartCoroutine(GetNewsList(message as List<NewsPre>));
                break;
        }
    }


    IEnumerator GetNewsList(List<NewsPre> list)
    {
        // Content height grows by 1700 for each page received: 1700 after page 1 and 3400 after
        // page 2. The first page after reopening sets it back to 1700.
        contentRec.sizeDelta = new Vector2(0, (nextPage++) * 1700);

        // Fewer than ten entries is treated as the last page, so no load-more button is added;
        // with ten or more, only the first ten are shown.
        if (list.Count < 10)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Waits one frame before each row, so a page of ten is built over ten frames.
                yield return 0;
                GameObject item = Instantiate(Resources.Load("UI/Item/NewsItemBg") as GameObject);
                item.transform.SetParent(itemParent, false);

                #region 日期转换
                long unixTimeStamp = 0;
                long.TryParse(list[i].CreateTime, out unixTimeStamp);

                DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                DateTime dt = startTime.AddSeconds(unixTimeStamp);
                #endregion

                item.transform.Find("Text").GetComponent<Text>().text = dt.ToString("yyyy/MM/dd HH:mm:ss");
                item.transform.Find("IdText").GetComponent<Text>().text = list[i].Id;
                item.transform.Find("TitleText").GetComponent<Text>().text = list[i].Title;

                // Each cover loads independently, so images can appear out of order and after
                // their row is already visible.
                StartCoroutine(LoadImg(item.transform.Find("Image/RawImage").gameObject, list[i].CoverPath));

                // Copied into a local so the click handler keeps this row's id. Capturing list[i]
                // would read i, which the for loop shares across iterations and which equals the
                // count by the time of the click.
                string id = list[i].Id;
                item.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ClickAnim(item.GetComponent<Button>());
                    UIManager.Instance.PushPanel(UIPanelType.ShopWebPanel);
                    string url = "https://t.appserver.example/wap.php/news/show_view/id/" + id;
                    Dispatch(AreaCode.UI,UIEvent.LoadNew, url);
                    // This panel plays its own exit animation after pushing the web panel.
                    playBack();
                });
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                yield return 0;
                GameObject item = Instantiate(Resources.Load("UI/Item/NewsItemBg") as GameObject);
                item.transform.SetParent(itemParent, false);

                #region 日期转换
                long unixTimeStamp = 0;
                long.TryParse(list[i].CreateTime, out unixTimeStamp);

                DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                DateTime dt = startTime.AddSeconds(unixTimeStamp);
                #endregion

                item.transform.Find("Text").GetComponent<Text>().text = dt.ToString("yyyy/MM/dd HH:mm:ss");
                item.transform.Find("TitleText").GetComponent<Text>().text = list[i].Title;
                item.transform.Find("IdText").GetComponent<Text>().text = list[i].Id;

                StartCoroutine(LoadImg(item.transform.Find("Image/RawImage").gameObject, list[i].CoverPath));

                string id = list[i].Id;
                item.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ClickAnim(item.GetComponent<Button>());
                    UIManager.Instance.PushPanel(UIPanelType.ShopWebPanel);
                    string url = "https://t.appserver.example/wap.php/news/show_view/id/" + id;
                    Dispatch(AreaCode.UI, UIEvent.LoadNew, url);
                    playBack();
                });
            }

            GameObject loadMore = Instantiate(Resources.Load("UI/Item/LoadMorePanel") as GameObject);
            loadMore.transform.SetParent(itemParent, false);
            loadMore.transform.Find("Text").GetComponent<Button>().onClick.AddListener(() =>
            {
                // Disabled so that a second tap asks for no page again.
                loadMore.transform.Find("Text").GetComponent<Button>().enabled = false;
                loadMore.transform.Find("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 0);
                loadMore.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
                // nextPage was already advanced when this batch arrived, so this requests the
                // next page.
                Dispatch(AreaCode.WWW, WWWEvent.GetNewsList, nextPage);
            });
        }

    }

    IEnumerator LoadImg(GameObject obj, string path)
    {
        // cover_path is appended straight after the host name, with no separator added.
        WWW w = new WWW("https://t.appserver.example" + path);
        yield return w;

        if (w.error != null)
        {
            // A failed download is only logged, and the RawImage keeps the texture it had in the
            // prefab.
            Debug.LogError(w.error);
        }
        else
        {
            obj.GetComponent<RawImage>().texture = w.texture;
        }
    }


    public override void OnEnter()
    {
        playForward();
    }

    public override void OnPause()
    {
        playBack();
    }

    public override void OnResume()
    {
        playForward();
    }

    public override void OnExit()
    {
        playBack();
    }

    void playForward()
    {
        this.gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    void playBack()
    {
        // Schedules the method named active after Duration while upBg slides up to y 110;
        // playForward brings it back to 0.
        this.Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110f, 0));
    }

    private void OnEnable()
    {
        // A reopened panel starts empty; its old rows stay under the content, inactive.
        HideRows();
    }

    /// <summary>
    /// Rows are deactivated, not destroyed. Resetting nextPage makes the next load-more after page
    /// 1 ask for page 2 again.
    /// </summary>
    void HideRows()
    {
        for (int i = 0; i < itemParent.childCount; i++)
        {
            itemParent.GetChild(i).gameObject.SetActive(false);
        }
        nextPage = 1;
    }

    void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
}
