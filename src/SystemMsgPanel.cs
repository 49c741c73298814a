/*
 * Lists system messages in a panel. It subscribes to UIEvent.ShowSystemMsg in Awake, and each
 * ReceiveSystemMsgModel it receives spawns one item per string under the scroll content. Spawned
 * items are tracked in objList and destroyed whenever the panel is disabled, so each opening
 * starts empty. Enter and resume scale the background in, while pause and exit scale it out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 系统消息
/// </summary>
public class SystemMsgPanel : UIBase
{

    // UI============================
    private RectTransform bg;
    private Button closeBtn;

    private Button msgBtn;

    private Transform systemMsgParent;
    /// <summary>
    /// Created on the first non-empty batch of messages and kept afterwards. It holds every spawned
    /// item so that init can destroy them.
    /// </summary>
    private List<GameObject> objList;

    private void Awake()
    {
        // Binding in Awake lets messages arrive even before Start hooks up the buttons.
        Bind(UIEvent.ShowSystemMsg);
        bg = transform.Find("Bg").GetComponent<RectTransform>();
        closeBtn = transform.Find("Bg/CloseBtn").GetComponent<Button>();
        msgBtn = transform.Find("Bg/MsgBtn").GetComponent<Button>();
        systemMsgParent = transform.Find("Bg/MessageScroll/Content");
    }

    private void Start()
    {
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.ShowSystemMsg:
                showSystemMsg((ReceiveSystemMsgModel)message);
                break;
        }
    }

    #region UI_Listener
    private void addListener()
    {
        closeBtn.onClick.AddListener(click_CloseBtn);
        msgBtn.onClick.AddListener(click_MsgBtn);
    }

    private void removeListener()
    {
        closeBtn.onClick.RemoveListener(click_CloseBtn);
        msgBtn.onClick.RemoveListener(click_MsgBtn);
    }

    private void click_CloseBtn()
    {
        ClickAnim(closeBtn);
        UIManager.Instance.PopPanel();
    }

    private void click_MsgBtn()
    {
        ClickAnim(msgBtn);
    }
    #endregion

    private void showSystemMsg(ReceiveSystemMsgModel model)
    {
        List<string> msgs = model.list;
        // A null or empty list returns early and leaves existing items alone. Otherwise items pile
        // up across calls: two batches of 3 give 6 entries.
        if (msgs == null || msgs.Count == 0) return;
        if (objList == null)
            objList = new List<GameObject>();

        for (int i = 0; i < msgs.Count; i++)
        {
            // The prefab is loaded from Resources on every pass. SetParent with false keeps the
            // prefab's local layout instead of its world position.
            GameObject obj = Instantiate(Resources.Load("UI/Item/SystemMsg")) as GameObject;
            obj.transform.SetParent(systemMsgParent, false);
            obj.transform.Find("Text").GetComponent<Text>().text = msgs[i];
            objList.Add(obj);
        }
    }

    private void OnDisable()
    {
        init();
    }

    /// <summary>
    /// Destroys every spawned item and empties the list but keeps the list object for reuse. It
    /// runs from OnDisable, so hiding the panel clears the messages.
    /// </summary>
    private void init()
    {
        if (objList != null)
        {
            for (int i = 0; i < objList.Count; i++)
            {
                Destroy(objList[i]);
            }
            objList.Clear();
        }
    }

    #region 基本动画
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
        GameTool.Panel_AnimScale(bg, true);
    }

    private void playBack()
    {
        // Schedules the method named active to run after Duration while the background scales out.
        Invoke("active", Duration);
        GameTool.Panel_AnimScale(bg, false);
    }
    #endregion
}
