using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Paged list of point records. Each page is appended below the earlier ones until the panel is
/// enabled again.
/// </summary>
public class NeiliChangeListPanel : UIBase {

    private RectTransform upBg;
    private Button backBtn;

    private Transform itemParent;
    private RectTransform contentRec;

    /// <summary>
    /// page is the next page to request. It starts at 1 and each received batch advances it, so
    /// after page 1 the load-more button asks for page 2.
    /// </summary>
    private int page = 1;
    void Awake()
    {
        Bind(UIEvent.NeiliChangeList);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        itemParent = transform.Find("ScrollView/Viewport/Content");
        contentRec = transform.Find("ScrollView/Viewport/Content").GetComponent<RectTransform>();
        backBtn.onClick.AddListener(click_BackBtn);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.NeiliChangeList:
                RewordList(message as List<RewordPrefab>);
                break;
        }
    }

    void RewordList(List<RewordPrefab> list)
    {

        // The post-increment sizes the content from the current page and then advances it. The
        // first batch gives 1200, the second 2400.
        contentRec.sizeDelta = new Vector2(0, (page++) * 1200);

        // A batch of fewer than 10 is treated as the last page and gets no load-more button. Ten
        // or more show only the first 10, followed by the button.
        if (list.Count < 10)
        {
            for (int i = 0; i < list.Count; i++)
            {
                GameObject item = Instantiate(Resources.Load("UI/Item/NeiliChangePrefab") as GameObject);
                item.transform.SetParent(itemParent, false);

                long unixTimeStamp = 0;
                // A time that fails to parse stays 0 and shows the epoch.
                long.TryParse(list[i].Time, out unixTimeStamp);

                // The epoch is moved to local time before the seconds are added, so rows show
                // local times.
                DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                DateTime dt = startTime.AddSeconds(unixTimeStamp);
                item.transform.Find("TimeText").GetComponent<Text>().text = dt.ToString("yyyy/MM/dd HH:mm:ss");

                item.transform.Find("NumText").GetComponent<Text>().text = "+" + list[i].Num;
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject item = Instantiate(Resources.Load("UI/Item/NeiliChangePrefab") as GameObject);
                item.transform.SetParent(itemParent, false);

                long unixTimeStamp = 0;
                long.TryParse(list[i].Time, out unixTimeStamp);

                DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
                DateTime dt = startTime.AddSeconds(unixTimeStamp);
                item.transform.Find("TimeText").GetComponent<Text>().text = dt.ToString("yyyy/MM/dd HH:mm:ss");

                item.transform.Find("NumText").GetComponent<Text>().text = "+" + list[i].Num;
            }

            GameObject loadMore = Instantiate(Resources.Load("UI/Item/LoadMorePanel") as GameObject);
            loadMore.transform.SetParent(itemParent, false);
            loadMore.transform.Find("Text").GetComponent<Button>().onClick.AddListener(() =>
            {
                // Alpha 0 hides the button without removing it, so it stays in the layout above
                // the next page, disabled so that a second tap asks for no page.
                loadMore.transform.Find("Text").GetComponent<Button>().enabled = false;
                loadMore.transform.Find("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 0);
                loadMore.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
                // page was already advanced when this batch arrived, so this sends the next page
                // number.
                Dispatch(AreaCode.WWW, WWWEvent.GetNeiliList, page);
            });
        }

    }

    void OnEnable()
    {
        HideRows();
    }

    /// <summary>
    /// Rows are deactivated, not destroyed, and new rows append after them. Resetting page makes
    /// the next open start from page 1.
    /// </summary>
    void HideRows()
    {
        for (int i = 0; i < itemParent.childCount; i++)
        {
            itemParent.GetChild(i).gameObject.SetActive(false);
        }

        page = 1;
    }

    void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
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
        // Calls the method named "active" after Duration seconds, while the top bar slides up by
        // 110.
        this.Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110f, 0));
    }


}
