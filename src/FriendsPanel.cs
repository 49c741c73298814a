/*
 * Friends window with two mutually exclusive message areas. The friend button shows one area and
 * toggles a collapsible friend list, while the apply button shows the other area instead. Start
 * wires the three buttons and hides both areas. OnDisable hides them again, so each reopening
 * starts with neither area shown. The lifecycle hooks scale the background in or out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendsPanel: UIBase {
    private RectTransform bg;
    private Button closeBtn;
    private Button friendBtn;
    private Button friendApplyBtn;
    private RectTransform friendArrow;
    /// <summary>
    /// Tracks whether the friend list is open. It is not reset on disable, so the list reopens in
    /// the state it was left.
    /// </summary>
    private bool isOpenFriendList = false;
    private Transform friendList;
    private Transform messageFriendParent;
    private Transform messageParent;

    private GameObject messageBg;
    private GameObject friendMsgBg;
    private Dictionary<string, string> messgaeDic = new Dictionary<string, string>();
    private void Awake() {
        bg = transform.Find("Bg").GetComponent<RectTransform>();
        closeBtn = transform.Find("Bg/CloseBtn").GetComponent<Button>();
        friendBtn = transform.Find("Bg/FriendsBg/FriendBtn").GetComponent<Button>();
        friendApplyBtn = transform.Find("Bg/FriendsBg/FriendApplyBtn").GetComponent<Button>();
        friendArrow = transform.Find("Bg/FriendsBg/FriendBtn/Image").GetComponent<RectTransform>();
        friendList = transform.Find("Bg/FriendsBg/FriendBtn/FriendList");
        messageFriendParent = transform.Find("Bg/MessageBg/FriendMsgBg/MessageList/Content");
        messageParent = transform.Find("Bg/MessageBg/MessageBg/MessageList/Content");
        messageBg = transform.Find("Bg/MessageBg/MessageBg").gameObject;
        friendMsgBg = transform.Find("Bg/MessageBg/FriendMsgBg").gameObject;
        // Starts collapsed to match isOpenFriendList starting false.
        friendList.gameObject.SetActive(false);
    }
    void Start() {
        addListener();
        init();
    }
    void OnDisable() {
        init();
    }
    private void init() {
        messageBg.SetActive(false);
        friendMsgBg.SetActive(false);
    }
    private void addListener() {
        friendBtn.onClick.AddListener(click_FriendBtn);
        closeBtn.onClick.AddListener(click_CloseBtn);
        friendApplyBtn.onClick.AddListener(click_FriendApplyBtn);
    }
    private void removeListener() {
        friendBtn.onClick.RemoveListener(click_FriendBtn);
        closeBtn.onClick.RemoveListener(click_CloseBtn);
        friendApplyBtn.onClick.RemoveListener(click_FriendApplyBtn);
    }
    private void click_CloseBtn() {
        ClickAnim(closeBtn);
        UIManager.Instance.PopPanel();
    }
    void click_FriendBtn() {
        ClickAnim(friendBtn);
        // Always switches to the message area before toggling, even when the click is closing the
        // list.
        messageBg.SetActive(true);
        friendMsgBg.SetActive(false);
        if (!isOpenFriendList) {
            isOpenFriendList = true;
            // Flipping the arrow's x scale between 1 and -1 mirrors it to show open versus closed.
            friendArrow.localScale = new Vector3(1, 1, 1);
            friendList.gameObject.SetActive(true);
        }
        else {
            isOpenFriendList = false;
            friendArrow.localScale = new Vector3(-1, 1, 1);
            friendList.gameObject.SetActive(false);
        }

    }
    void click_FriendApplyBtn() {
        ClickAnim(friendApplyBtn);
        messageBg.SetActive(false);
        // The reverse of the friend button's first two steps, so only one area is visible at a
        // time.
        friendMsgBg.SetActive(true);
    }
    public override void OnEnter() {
        playForward();
    }
    public override void OnPause() {
        playBack();
    }
    public override void OnResume() {
        playForward();
    }
    public override void OnExit() {
        playBack();
    }
    //播放窗体的动画
    private void playForward() {
        gameObject.SetActive(true);
        GameTool.Panel_AnimScale(bg, true);
    }
    private void playBack() {
        // Schedules the method named active to run after Duration seconds, while the scale-out
        // animation plays.
        Invoke("active", Duration);
        GameTool.Panel_AnimScale(bg, false);
    }
}
