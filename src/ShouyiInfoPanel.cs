/*
 * Shows a list of rows, each holding a Month, a Gongxian and a Shouyi value, in a scroll view on a
 * popup. The ShowShouyiInfo event hands over a list, and createItem turns each entry into a prefab
 * row under the content. OnDisable destroys the rows, so each opening starts empty. Entering and
 * resuming scale the BG rect in; pausing and exiting scale it out and schedule active after
 * Duration.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class ShouyiInfoPanel : UIBase
{
    private RectTransform bgRect;
    private Transform itemParent;
    private Button closeBtn;
    private List<GameObject> objList = new List<GameObject>();

    private void Awake()
    {
        Bind(UIEvent.ShowShouyiInfo);
        bgRect = transform.Find("BG").GetComponent<RectTransform>();
        itemParent = transform.Find("BG/View/Content");
        closeBtn = transform.Find("BG/CloseBtn").GetComponent<Button>();
    }

    void Start()
    {
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.ShowShouyiInfo:
                // The message must be a List<ShouyiCode>; the direct cast throws
                // InvalidCastException for any other type.
                createItem((List<ShouyiCode>)message);
                break;
            default:
                break;
        }
    }

    void addListener()
    {
        closeBtn.onClick.AddListener(click_CloseBtn);
    }

    void removeListener()
    {
        closeBtn.onClick.RemoveListener(click_CloseBtn);
    }

    void click_CloseBtn()
    {
        ClickAnim(closeBtn);
        UIManager.Instance.PopPanel();
    }

    void OnDisable()
    {
        for (int i = 0; i < objList.Count; i++)
        {
            Destroy(objList[i]);
        }
        objList.Clear();
    }

    private void createItem(List<ShouyiCode> list) {
       
        // Rows are appended, not replaced. Two events without a disable in between leave both
        // lists shown, and an empty list adds no rows.
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = GameObject.Instantiate(Resources.Load("UI/Item/ShouyiItem") as GameObject);
            obj.transform.Find("time").GetComponent<Text>().text = list[i].Month;
            obj.transform.Find("gx").GetComponent<Text>().text = list[i].Gongxian;
            obj.transform.Find("sy").GetComponent<Text>().text = list[i].Shouyi;
            obj.transform.SetParent(itemParent, false);
            objList.Add(obj);
        }
    }

    #region 动画
    /// <summary>
    /// 当界面执行进入动画时被调用
    /// </summary>
    public override void OnEnter()
    {
        playForward();
    }

    /// <summary>
    /// 当界面执行暂停动画时被调用
    /// </summary>
    public override void OnPause()
    {
        playBack();
    }

    /// <summary>
    /// 当界面执行继续动画时被调用
    /// </summary>
    public override void OnResume()
    {
        playForward();
    }

    /// <summary>
    /// 当界面执行退出动画时被调用
    /// </summary>
    public override void OnExit()
    {
        playBack();
    }

    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Panel_AnimScale(bgRect, true);
    }

    private void playBack()
    {
        // The scale-out starts before active is scheduled. Both happen in the same frame, so the
        // Duration delay is counted from the start of the animation.
        GameTool.Panel_AnimScale(bgRect, false);
        //等到完成动画再彻底退出
        Invoke("active", Duration);
    }
    #endregion
}
