/*
 * Lists fee records in a scroll view. Each GetFeeList UI event carries a list of RecordList, and
 * every record becomes a new RecordPanel row. A row shows a fixed icon, the label 手续费, the
 * record's creation time and its amount with a minus sign in front. Entering or resuming activates
 * the object and slides UpBg to the origin. Pausing or exiting slides UpBg up 110 units and
 * schedules the method named active after Duration seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 手续费明细（钱包的手续费提示打开）：FeeRecordWWW 取来的记录，每条一行
/// </summary>
public class FeeRecordPanel : UIBase
{
    private RectTransform upBg;
    private Button backBtn;
    private Transform itemParent;

    private void Awake()
    {
        Bind(UIEvent.GetFeeList);
        itemParent = transform.Find("Bg/Content/Panel/ScrollVie/Viewport/Content");
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        backBtn.onClick.AddListener(click_BackBtn);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.GetFeeList:
                // The message must be a List<RecordList>. An empty list adds no rows and leaves
                // any earlier rows hidden.
                List<RecordList> list = (List<RecordList>)message;
                for (int i = 0; i < list.Count; i++)
                {
                    // Rows are instantiated for every record and never destroyed, so the child
                    // count keeps growing. For example, two visits that each bring 5 records leave
                    // 10 rows, with the first 5 hidden.
                    GameObject go = Instantiate(Resources.Load("UI/Item/RecordPanel") as GameObject);
                    go.transform.SetParent(itemParent, false);
                    go.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                    go.transform.Find("Text1").GetComponent<Text>().text = "手续费";
                    go.transform.Find("Text2").GetComponent<Text>().text = list[i].createtime;
                    go.transform.Find("Text3").GetComponent<Text>().text = "-" + list[i].amout;
                }
                break;
        }
    }

    private void OnEnable()
    {
        // Rows of an earlier visit are hidden; the new list is drawn after them.
        for (int i = 0; i < itemParent.childCount; i++)
        {
            itemParent.GetChild(i).gameObject.SetActive(false);
        }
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
