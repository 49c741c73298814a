/*
 * Shows the player's zhenqi change records a page at a time. Awake subscribes to
 * UIEvent.ZhenqiChangeList, and Execute passes each batch to RewordList, which appends one row per
 * record and grows the scroll content by one 1200-unit page. A batch of ten or more also gets a
 * load-more button that asks for the next page through WWWEvent.GetZhenqiList. page is shared by
 * that handler, the button and OnEnable, which hides earlier rows and restarts the count at 1.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;

public class ZhenqiChangeListPanel : UIBase
{

    private RectTransform upBg;
    private Button backBtn;
    private Transform itemParent;
    private RectTransform contentRec;

    /// <summary>
    /// Number of batches received plus one: it starts at 1 and RewordList raises it once per batch,
    /// so it is also the page the load-more button asks for next.
    /// </summary>
    int page = 1;

    private void Awake()
    {
        Bind(UIEvent.ZhenqiChangeList);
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
            case UIEvent.ZhenqiChangeList:
                RewordList(message as List<RewordPrefab>);

                break;
        }
    }

    private void RewordList(List<RewordPrefab> list)
    {
        // Height is set from page before the increment: the first batch gives 1200 and page 2, the
        // second gives 2400 and page 3.
        contentRec.sizeDelta = new Vector2(0, page++ * 1200);

        // A batch of fewer than ten is taken as the last page, so it gets rows but no load-more
        // button; an empty batch only adds height.
        if (list.Count < 10)
        {
            for (int i = 0; i < list.Count; i++)
            {
                GameObject g = Instantiate(Resources.Load("UI/Item/NeiliChangePrefab") as GameObject);
                g.transform.SetParent(itemParent, false);
                long times = 0;
                long.TryParse(list[i].Time, out times);
                // Time holds seconds counted from 1970-01-01, and moving that base into the
                // device's time zone makes each row show local time; for example, 86400 gives
                // 1970/01/02 00:00:00 plus the zone offset.
                System.DateTime dt1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                DateTime dt2 = dt1970.AddSeconds(times);

                g.transform.Find("TimeText").GetComponent<Text>().text = dt2.ToString("yyyy/MM/dd HH:mm:ss");
                g.transform.Find("NumText").GetComponent<Text>().text = "+" + list[i].Num;
            }
        }
        else
        {
            for (int i = 0; i < list.Count; i++)
            {
                GameObject g = Instantiate(Resources.Load("UI/Item/NeiliChangePrefab") as GameObject);
                g.transform.SetParent(itemParent, false);
                long times = 0;
                long.TryParse(list[i].Time, out times);
                System.DateTime dt1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                DateTime dt2 = dt1970.AddSeconds(times);

                g.transform.Find("TimeText").GetComponent<Text>().text = dt2.ToString("yyyy/MM/dd HH:mm:ss");
                g.transform.Find("NumText").GetComponent<Text>().text = "+" + list[i].Num;
            }

            GameObject go = Instantiate(Resources.Load("UI/Item/LoadMorePanel") as GameObject);
            go.transform.SetParent(itemParent, false);
            go.transform.Find("Text").GetComponent<Button>().onClick.AddListener(() =>
            {
                // Alpha 0 hides the button's text and image, but the button object stays in the
                // content, disabled so that a second tap asks for no page.
                go.transform.Find("Text").GetComponent<Button>().enabled = false;
                go.transform.Find("Text").GetComponent<Text>().color = new Color32(255, 255, 255, 0);
                go.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 0);

                // page is read when the button is clicked, not when it is created, so it asks for
                // the page after the last batch received.
                Dispatch(AreaCode.WWW, WWWEvent.GetZhenqiList, page);
            });
        }
        
    }

    private void OnEnable()
    {
        // Earlier rows are hidden, not destroyed, so they stay in the content and new rows are
        // added after them.
        HideRows();
    }

    private void HideRows()
    {
        for (int i = 0; i < itemParent.childCount; i++)
        {
            itemParent.GetChild(i).gameObject.SetActive(false);
        }

        page = 1;
    }

    private void click_BackBtn()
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


    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }
    private void playBack()
    {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }

}
