/*
 * Runs the invite-friends panel: it shows a referral QR texture, the invite link text and a paged
 * list of invitee rows, all filled from events that Execute receives. Start wires the buttons.
 * Paging dispatches a WWW InviteInfo request carrying the new page number, and the reply is
 * expected back as InviteUserList and InvietePageCount events. Entering or resuming slides the top
 * bar into place, while pausing or exiting slides it up and schedules "active" after Duration.
 * Disabling destroys the rows and resets paging, so a reopened panel starts again from page 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class InviteFriendPanel : UIBase
{

    RectTransform upBg;

    Button backBtn;//返回按钮

    Button downPageBtn;//前翻按钮
    Button upPageBtn;//后翻按钮

    Button CopyBtn;//推荐码复制按钮
    Button friendBtn;//微信好友分享
    Button friend2Btn;//微博分享
    Button quanBtn;//朋友圈分享

    RawImage twoCodeImage;//推荐二维码
    Transform inviteParent;//关系链父级
    Text inviteUrlText;//推荐码文本

    int currentPage = 1;//当前页
    int pagesCount = 1;//总页数

    List<GameObject> inviteList = new List<GameObject>();//邀请列表预设文件

    private void Awake()
    {

        // Execute handles these four codes and falls through to default for anything else.
        Bind(UIEvent.TwoCode, UIEvent.InviteUrl, UIEvent.InviteUserList, UIEvent.InvietePageCount);
        // Every path below must match the prefab hierarchy: a missing child makes Find return
        // null, and the chained GetComponent call then throws in Awake.
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();

        downPageBtn = transform.Find("DownBg/DownPageBtn").GetComponent<Button>();
        upPageBtn = transform.Find("DownBg/UpPageBtn").GetComponent<Button>();

        friendBtn = transform.Find("CenterBg/Image/ShareBtn").GetComponent<Button>();
        friend2Btn = transform.Find("CenterBg/Image/ShareFriendBtn").GetComponent<Button>();
        quanBtn = transform.Find("CenterBg/Image/ShareFriendsBtn").GetComponent<Button>();

        twoCodeImage = transform.Find("CenterBg/Image/TwoCodeBg/TwoCode").GetComponent<RawImage>();
        inviteParent = transform.Find("CenterBg/InviteInfo/Content");
        inviteUrlText = transform.Find("CenterBg/Text").GetComponent<Text>();
        CopyBtn = transform.Find("CenterBg/CopyBtn").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        init();
    }

    //override消息处理
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.TwoCode:
                // A direct cast, so a message that is not a Texture throws InvalidCastException
                // here.
                twoCodeImage.texture = (Texture)message;
                break;

            case UIEvent.InviteUrl:
                inviteUrlText.text = message.ToString();
                break;

            case UIEvent.InviteUserList:
                // Uses "as", so a message of another type arrives as null and createFirendInfo
                // throws on list.Count.
                createFirendInfo(message as List<List<string>>);
                break;

            case UIEvent.InvietePageCount:
                // Unboxing cast: the message must be a boxed int, not a long or a string.
                pagesCount = (int)message;
                break;

            default:
                break;
        }
    }

    //初始化
    private void init()
    {
        addListener();
    }


    private void addListener()
    {
        backBtn.onClick.AddListener(click_BackBtn);
        downPageBtn.onClick.AddListener(click_DownPageBtn);
        upPageBtn.onClick.AddListener(click_UpPageBtn);
        CopyBtn.onClick.AddListener(click_CopyBtn);
        friendBtn.onClick.AddListener(click_FriendBtn);
        // All three share buttons run the same handler and open the same SharePanel.
        friend2Btn.onClick.AddListener(click_FriendBtn);
        quanBtn.onClick.AddListener(click_FriendBtn);
    }

    private void removeListener()
    {
        backBtn.onClick.RemoveListener(click_BackBtn);
        CopyBtn.onClick.RemoveListener(click_CopyBtn);
        downPageBtn.onClick.RemoveListener(click_DownPageBtn);
        upPageBtn.onClick.RemoveListener(click_UpPageBtn);

        friendBtn.onClick.RemoveListener(click_FriendBtn);
        friend2Btn.onClick.RemoveListener(click_FriendBtn);
        quanBtn.onClick.RemoveListener(click_FriendBtn);
    }

    private void click_FriendBtn()
    {
        ClickAnim(friendBtn);
        UIManager.Instance.PushPanel(UIPanelType.SharePanel);
    }

    private void click_BackBtn()
    {
        GameTool.Button_AnimScale(backBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");
        UIManager.Instance.PopPanel();
    }

    private void click_DownPageBtn()
    {
        GameTool.Button_AnimScale(downPageBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");
        changePage(true);
    }

    private void click_UpPageBtn()
    {
        GameTool.Button_AnimScale(upPageBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");
        changePage(false);
    }

    private void click_CopyBtn()
    {
        GameTool.Button_AnimScale(CopyBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");
        // Copies whatever text the last InviteUrl event put on screen.
        GameTool.CopyToClipboard(inviteUrlText.text);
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
        GameTool.Rect_AnimMove(upBg, Vector3.zero);
    }

    private void playBack()
    {
        // Moves the bar up 110 units, then calls "active" once Duration has passed; the object
        // stays active until then.
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        Invoke("active", Duration);
    }

    /// <summary>
    /// Emptying inviteList here means the first list after re-enabling always takes the rebuild
    /// branch of createFirendInfo.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 0; i < inviteList.Count; i++)
        {
            Destroy(inviteList[i]);
        }
        inviteList.Clear();
        currentPage = 1;
        pagesCount = 1;
    }


    /// <summary>
    /// Each inner list holds the mobile at [0] and the time at [1]. Rows are created anew when their
    /// number differs from the list's (the first page, or a shorter last page); otherwise the
    /// existing rows are rewritten by index.
    /// </summary>
    private void createFirendInfo(List<List<string>> list)
    {
        // Example: a full page of 2 rows followed by a last page of 1 rebuilds to 1 row, and
        // paging back then rebuilds to 2.
        if (inviteList.Count != list.Count)
        {
            for (int i = 0; i < inviteList.Count; i++)
            {
                Destroy(inviteList[i]);
            }
            inviteList.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                // Loads the row prefab from Resources on every row. Each inner list needs at least
                // two entries, or the indexing below throws.
                GameObject go = Instantiate(Resources.Load("UI/Frient") as GameObject);
                go.transform.Find("Mobile").GetComponent<Text>().text = list[i][0].ToString();
                go.transform.Find("Time").GetComponent<Text>().text = list[i][1].ToString();
                // Passing false keeps the prefab's local layout under Content instead of
                // preserving its world position.
                go.transform.SetParent(inviteParent, false);
                inviteList.Add(go);
            }
        }
        else
        {
            // Same count, so the existing rows are reused and only their two texts are
            // overwritten.
            for (int i = 0; i < list.Count; i++)
            {
                inviteList[i].transform.Find("Mobile").GetComponent<Text>().text = list[i][0].ToString();
                inviteList[i].transform.Find("Time").GetComponent<Text>().text = list[i][1].ToString();
            }
        }
    }

    private void changePage(bool isChange)
    {
        if (isChange)
        {
            // pagesCount holds the number of invitees, two to a page: paging forward stops at the
            // last page, so 5 allows pages 1 to 3, and 1 or 2 never get past page 1.
            if ((pagesCount + 1) / 2 <= currentPage)
            {
                return;
            }
            currentPage++;
            // currentPage is advanced before the dispatch, so the request asks for the new page.
            // It is not rolled back if no reply comes.
            Dispatch(AreaCode.WWW, WWWEvent.InviteInfo, currentPage);
        }
        else
        {
            // Going back stops at page 1. Example: on page 2 a click requests page 1, and a
            // further click does nothing.
            if (currentPage == 1)
            {
                return;
            }
            currentPage--;
            Dispatch(AreaCode.WWW, WWWEvent.InviteInfo, currentPage);
        }
    }
}
