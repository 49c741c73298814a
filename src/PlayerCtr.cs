/*
 * Drives one seat's display through a card round. SetInfo fills the head with gender sprite, neili
 * value, nickname, ready state and banker flag. Then starBottomPour and BottomPourSucess show the
 * stake image for the banker or for a betting player, Deal brings the card in with its face
 * hidden, and PlayAHand reveals and rotates it. init runs on Awake, OnDisable and ExitGame and
 * returns the seat to empty. The sign of the parent's anchored x picks which way the card moves.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

public class PlayerCtr : CharacterBase
{



    /// <summary>
    /// Set by SetInfo and sent by click_HeadBtn; it is 0 until SetInfo runs.
    /// </summary>
    private int Id;
    private string NeiliValue;//内力值
    private string NickName;//昵称
    /// <summary>
    /// True when SetInfo sees isbanker equal to 1. It decides which of the two stake methods shows
    /// anything.
    /// </summary>
    private bool isLeizhu;

    private Button headBtn;

    private GameObject headBg;
    private GameObject cardBg;
    private GameObject waitBg;
    private GameObject readyBg;

    private Image valueBg;

    private Transform roomValueBg;

    private RectTransform rect;

    private Image zhuangIcon;

    private Text nickName;
    private Text neili;

    public bool isCloseSeat = false;


    void Awake()
    {
        headBtn = transform.Find("HeadBg").GetComponent<Button>();

        headBg = transform.Find("HeadBg").gameObject;
        cardBg = transform.Find("CardBtn").gameObject;

        waitBg = transform.Find("WaitBg").gameObject;
        readyBg = transform.Find("ReadyBg").gameObject;
        valueBg = transform.Find("ValueBg").GetComponent<Image>();

        roomValueBg = transform.Find("RoomValueBg");

        // The card's face Image is hidden in Deal, shown and rotated in PlayAHand, and reset to
        // the UI/Card/BEI sprite in OnDisable.
        rect = cardBg.transform.Find("Image").GetComponent<RectTransform>();


        nickName = transform.Find("HeadBg/nickName").GetComponent<Text>();
        neili = transform.Find("HeadBg/neiliValue").GetComponent<Text>();


        zhuangIcon = transform.Find("HeadBg/zhuang").GetComponent<Image>();

        init();
    }


    void Start()
    {
        addListener();
    }

    void OnDisable()
    {
        rect.GetComponent<Image>().overrideSprite = Resources.Load("UI/Card/BEI", typeof(Sprite)) as Sprite;
        init();
    }


    /// <summary>
    /// 添加监听
    /// </summary>
    void addListener()
    {
        headBtn.onClick.AddListener(click_HeadBtn);
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    void removeListener()
    {
        headBtn.onClick.RemoveListener(click_HeadBtn);
    }


    /// <summary>
    ///打开用户信息弹框
    /// </summary>
    void click_HeadBtn()
    {
        ClickAnim(headBtn);

        PlayerInfoCode playerInfoCode = new PlayerInfoCode(FightEvent.InquirePlayerInfo, Id.ToString());
        string sendStr = JsonMapper.ToJson(playerInfoCode);
        // The request is the PlayerInfoCode serialized to JSON and sent through Dispacth on the
        // NET area.
        Dispacth(AreaCode.NET, NetEvent.SendMessage, sendStr);
    }

    public void init()
    {
        isCloseSeat = false;
        // This calls the class's own SetActive, which hides the head and parks the card, not
        // GameObject.SetActive.
        SetActive(false);
        waitBg.SetActive(false);
        valueBg.gameObject.SetActive(false);
        roomValueBg.gameObject.SetActive(false);
        readyBg.SetActive(false);
    }

    public void SetActive(bool b)
    {
        headBg.SetActive(b);
        // The card's resting spot depends on the parent's anchored x: positive gives (289, -96),
        // negative (-289, 96) and zero (0, -300). cardBg is then deactivated.
        if (transform.parent.GetComponent<RectTransform>().anchoredPosition.x > 0)
        {
            GameTool.Rect_AnimMove(cardBg.GetComponent<RectTransform>(), new Vector3(289, -96, 0));
        }
        else if (transform.parent.GetComponent<RectTransform>().anchoredPosition.x < 0)
        {
            GameTool.Rect_AnimMove(cardBg.GetComponent<RectTransform>(), new Vector3(-289, 96, 0));
        }
        else
        {
            GameTool.Rect_AnimMove(cardBg.GetComponent<RectTransform>(), new Vector3(0, -300, 0));
        }
        cardBg.SetActive(false);
    }

    /// <summary>
    /// 设置头像信息
    /// </summary>
    /// <param name="data"></param>
    public void SetInfo(PlayerInfoData data)
    {
        Id = data.id;
        NeiliValue = data.game_neili.ToString();
        NickName = data.nickname.ToString();

        //设置性别
        headBg.transform.Find("headBg").GetComponent<Image>().overrideSprite = Resources.Load("UI/Gender/" + data.sex, typeof(Sprite)) as Sprite;

        //设置内力值
        neili.text = "内力值：" + NeiliValue;

        //设置昵称
        nickName.text = "昵称：" + NickName;

        // A readystate of 0 shows the wait image; any other value shows ready.
        if (data.readystate == 0)
        {
            Ready(false);
        }
        else
        {
            Ready(true);
        }
        if (data.isbanker == 1)
        {
            isLeizhu = true;
            zhuangIcon.enabled = true;
        }
        else
        {
            isLeizhu = false;
            zhuangIcon.enabled = false;
        }
    }

    public void Ready(bool b)
    {
        if (b)
        {
            waitBg.SetActive(false);
            readyBg.SetActive(true);
        }
        else
        {
            waitBg.SetActive(true);
            readyBg.SetActive(false);
        }
    }

    public void starBottomPour(string pour)
    {
        // A banker sees the room stake image named by pour; anyone else goes back to waiting.
        if (isLeizhu)
        {
            waitBg.SetActive(false);
            readyBg.SetActive(false);
            roomValueBg.gameObject.SetActive(true);
            roomValueBg.Find("Image").GetComponent<Image>().overrideSprite = Resources.Load("UI/NeiliValue/" + pour + string.Empty, typeof(Sprite)) as Sprite;
        }
        else
        {
            waitBg.SetActive(true);
            readyBg.SetActive(false);
            roomValueBg.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// 主动下注成功，设置图片
    /// </summary>
    public void BottomPourSucess(string pour)
    {
        // Only non-banker seats show their own stake; the call does nothing for the banker.
        if (!isLeizhu)
        {
            waitBg.SetActive(false);
            valueBg.gameObject.SetActive(true);
            valueBg.overrideSprite = Resources.Load("UI/NeiliValue/" + pour, typeof(Sprite)) as Sprite;
        }
    }

    public void Deal()
    {
        // All stake and wait images are cleared, and the card is shown with its face Image off
        // until PlayAHand.
        valueBg.gameObject.SetActive(false);
        roomValueBg.gameObject.SetActive(false);
        waitBg.gameObject.SetActive(false);
        cardBg.SetActive(true);
        rect.GetComponent<Image>().enabled = false;
        // A parent x at or below 0 moves the card to (80, 0) and a positive x to (-80, 0), so a
        // centred seat takes the first case.
        if (transform.parent.GetComponent<RectTransform>().anchoredPosition.x <= 0)
        {
            GameTool.Rect_AnimMove(cardBg.GetComponent<RectTransform>(), new Vector3(80, 0, 0));
        }
        else
        {
            GameTool.Rect_AnimMove(cardBg.GetComponent<RectTransform>(), new Vector3(-80, 0, 0));
        }
    }
    /// <summary>
    /// 出牌
    /// </summary>

    public void PlayAHand()
    {
        Debug.Log("出牌了");
        rect.GetComponent<Image>().enabled = true;
        GameTool.Rect_AnimRotate(rect);
    }
    /// <summary>
    /// 退出游戏
    /// </summary>
    public void ExitGame()
    {
        // Leaving the game only resets the seat through init.
        init();
    }

}
