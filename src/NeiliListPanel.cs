/*
 * Shows the list of received rewards that NeiliListWWW delivers under GetRewordList. Each delivery
 * hides the previous rows and appends one prefab row per entry, showing name, local time and
 * amount. RewordPrefab is the plain record that both sides share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得缘分值列表
/// </summary>
public class NeiliListPanel : UIBase
{
    private RectTransform upBg;
    private Button backBtn;
    private Transform itemParent;
    void Awake()
    {
        Bind(UIEvent.GetRewordList);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        itemParent = transform.Find("ScrollView/Viewport/Content");
        backBtn.onClick.AddListener(click_BackBtn);

    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.GetRewordList:
                RewordList(message as List<RewordPrefab>);
                break;
        }
    }

    void RewordList(List<RewordPrefab> list)
    {
        // Old rows are only deactivated, never destroyed, so they stay under itemParent and every
        // delivery adds to its child count.
        HideRows();

        // Unlike the paged lists, every entry is shown, with no ten-row cap and no load-more
        // button; an empty list leaves the panel blank.
        for (int i = 0; i < list.Count; i++)
        {
            GameObject item = GameObject.Instantiate(Resources.Load("UI/Item/NeiliRewordPrefab") as GameObject);
            item.transform.SetParent(itemParent, false);
            item.transform.Find("NameText").GetComponent<Text>().text = list[i].Name;

            long unixTimeStamp =0;
            // create_time is Unix seconds as text. If it fails to parse, the value stays 0 and the
            // row shows the epoch.
            long.TryParse(list[i].Time, out unixTimeStamp);

            // The epoch is converted to local time and the seconds are added, so a value of 60
            // shows as 1970/01/01 08:01:00 on a UTC+8 phone.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            DateTime dt = startTime.AddSeconds(unixTimeStamp);
            item.transform.Find("TimeText").GetComponent<Text>().text = dt.ToString("yyyy/MM/dd HH:mm:ss");

            item.transform.Find("RewordText").GetComponent<Text>().text = list[i].Num;
        }

    }

    void HideRows()
    {
        for (int i = 0; i < itemParent.childCount; i++)
        {
            itemParent.GetChild(i).gameObject.SetActive(false);
        }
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
        this.Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110f, 0));
    }
}

/// <summary>
/// Holds one record as three strings, with Time as Unix seconds. NeiliChangeListWWW sets only Num
/// and Time, leaving Name null; NeiliListWWW fills all three.
/// </summary>
public class RewordPrefab
{
    private string name;
    private string time;
    private string num;
    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public string Time
    {
        get
        {
            return time;
        }

        set
        {
            time = value;
        }
    }

    public string Num
    {
        get
        {
            return num;
        }

        set
        {
            num = value;
        }
    }
}
