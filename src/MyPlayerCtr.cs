/*
 * Drives the local player's seat in a card round, reacting to event codes that arrive through
 * Execute and sending player actions as JSON (built with LitJson) over the NET area. Awake caches
 * the child controls and calls init, and Start wires the button listeners. The phase field
 * gameType moves from Ready (setIdentity) through BottomPour (startBottomPour) to PlayHand
 * (sendCard). Choices made by clicks are held in currentBtn, curCardBtn and curCard until a
 * confirm button or a forced event sends them. OnDisable empties the seat map, strips the seat
 * listeners and calls init again, so the object can be reused for the next round.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MyPlayerCtr : CharacterBase
{
    //当前阶段
    GameType gameType;

    //自己的牌
    public RectTransform[] myCards;
    // 准备按钮
    Button readyBtn;
    //底注区
    Image readyBg;
    // 下注确认按钮
    Button sureBtn;
    //牌背景
    Image cardBg;
    //当前下注按钮
    Button currentBtn;
    //下注按钮组
    public Button[] bottomPourBtns;
    //出牌确认按钮
    Button sureHandBtn;
    //当前出牌按钮
    Button curCardBtn;
    //当前出牌牌名
    string curCard;
    //当前房间
    string curRoomId;

    //是否准备
    bool isReady = false;
    //是否雷猪
    bool isLeizhu = false;
    //是否出牌
    bool isHandCard = false;
    //是否下注
    bool isPour = false;
    //是否已经出牌
    bool isHand = false;
    
    //控制座位的按钮
    public Button[] seatBtns;
    /// <summary>
    /// Maps each seat button to whether its seat is open; setSeat seeds every entry with true and
    /// the click handler flips it. It is cleared in OnDisable before setSeat can add the same
    /// buttons again, since Dictionary.Add throws on a duplicate key.
    /// </summary>
    Dictionary<Button, bool> seatDic = new Dictionary<Button, bool>();

    private void Awake()
    {
        // Registers the codes that Execute switches on; EventCode.PlayerIdentity is registered,
        // but its case does nothing.
        Bind(
            CharacterEvent.Identity,
            EventCode.PlayerIdentity,
            CharacterEvent.CloseSeatBtn,
            CharacterEvent.OpenSeatBtn,
            CharacterEvent.Ready,
            CharacterEvent.StartBottomPour,
            CharacterEvent.BottomPourSuccess,
            CharacterEvent.Deal,
            CharacterEvent.PlayAHand,
            CharacterEvent.ConstraintHandCard,
            CharacterEvent.ConstraintPour,
            CharacterEvent.GetCombatResult
        );
        // The paths are relative to this object, so the prefab must keep these children under
        // CardParent; Find returns null otherwise and GetComponent would throw.
        readyBtn = transform.Find("CardParent/ReadyBtn").GetComponent<Button>();
        readyBg = transform.Find("CardParent/ReadyBg").GetComponent<Image>();
        sureBtn = transform.Find("CardParent/SureBtn").GetComponent<Button>();
        cardBg = transform.Find("CardParent/CardBg").GetComponent<Image>();
        sureHandBtn = transform.Find("CardParent/SureHandBtn").GetComponent<Button>();
        // init uses the controls cached above, so it must run after the lookups; it hides
        // everything except the ready button.
        init();
    }

    private void Start()
    {
        // Pour-button selection handlers are added once here rather than per round; neither init
        // nor OnDisable removes them, so they persist across rounds.
        changeBottomPourBtn();
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case CharacterEvent.Identity:
                setIdentity((IdentityModel)message);
                break;
            case CharacterEvent.CloseSeatBtn:
                closeSeatBtn((int)message);
                break;
            case CharacterEvent.OpenSeatBtn:
                openSeatBtn((int)message);
                break;
            case CharacterEvent.Ready:
                // A true message hides the ready button and shows the stake area; false only hides
                // the stake area and leaves the ready button as it is.
                if ((bool)message) { readyBtn.gameObject.SetActive(false); }
                readyBg.gameObject.SetActive((bool)message);
                break;
            case EventCode.PlayerIdentity:
                break;
            case CharacterEvent.StartBottomPour:
                // The message is the base stake as text, later parsed with int.Parse in
                // bottomPoursInit.
                startBottomPour(message.ToString());
                break;
            case CharacterEvent.BottomPourSuccess:
                pourBottom();
                break;
            case CharacterEvent.ConstraintPour:
                constraintPour();
                break;
            case CharacterEvent.Deal:
                // Dealing waits between cards, so it runs as a coroutine rather than inline.
                StartCoroutine(sendCard());
                break;
            case CharacterEvent.PlayAHand:
                handCard();
                break;
            case CharacterEvent.ConstraintHandCard:
                constraintHandCard();
                break;
            case CharacterEvent.GetCombatResult:
                requestCombatResult();
                break;
            default:
                break;
        }
    }

    //添加监听
    void addListener()
    {
        readyBtn.onClick.AddListener(click_ReadyBtn);
        sureBtn.onClick.AddListener(click_SureBtn);
        sureHandBtn.onClick.AddListener(click_SureHandBtn);
    }

    //移除监听
    void removeListener()
    {
        readyBtn.onClick.RemoveListener(click_ReadyBtn);
        sureBtn.onClick.RemoveListener(click_SureBtn);
        sureHandBtn.onClick.RemoveListener(click_SureHandBtn);
    }

    //设置身份
    void setIdentity(IdentityModel model)
    {
        // Entering the Ready phase is what lets closeSeatBtn and openSeatBtn act; they ignore
        // every other phase.
        gameType = GameType.Ready;

        this.isLeizhu = model.isLeizhu;
        this.curRoomId = model.rId;
        setSeat();
        // Only a player flagged isLeizhu keeps the seat buttons, and seat 0 is hidden even for
        // them; every other player loses all seat buttons. Labels are reset to the close-seat
        // caption because every seat starts open in seatDic.
        for (int i = 0; i < seatBtns.Length; i++)
        {
            if (!isLeizhu) { seatBtns[i].gameObject.SetActive(false); }
            else
            {
                if (i == 0) { seatBtns[i].gameObject.SetActive(false); }
                seatBtns[i].transform.Find("Text").GetComponent<Text>().text = "关闭座位";
            }
        }
    }

    /// <summary>
    /// 设置按钮
    /// </summary>
    void setSeat()
    {
        for (int i = 0; i < seatBtns.Length; i++)
        {
            Button btn = seatBtns[i];
            // A for loop shares one i across iterations, so capturing i directly would give every
            // handler seatBtns.Length; the copy gives each closure its own seat index.
            int index = i;
            seatDic.Add(btn, true);
            btn.onClick.AddListener(
                () =>
                {
                    ClickAnim(btn);
                    // seatDic true means the seat is open, so a click on an open seat closes it
                    // and the next click reopens it. Each branch sends the matching FightEvent
                    // with this seat index and the room id from FightPanel.curRoomId, and sets
                    // isCloseSeat on the PlayerCtr of the button's parent. It also restyles the
                    // button: green with the open caption while closed, white with the close
                    // caption while open.
                    if (!seatDic[btn])  //打开座位
                    {
                        seatDic[btn] = true;
                        SeatCloseOrOpenCode codeModel = new SeatCloseOrOpenCode(FightEvent.OpenSeat, PlayerPrefs.GetInt("LocalId").ToString(), FightPanel.curRoomId, index);
                        string json = LitJson.JsonMapper.ToJson(codeModel);
                        Dispacth(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);
                        btn.transform.parent.GetComponent<PlayerCtr>().isCloseSeat = false;

                        btn.transform.Find("Text").GetComponent<Text>().text = "关闭座位";
                        btn.GetComponent<Image>().color = Color.white;
                    }
                    else //关闭
                    {
                        seatDic[btn] = false;
                        SeatCloseOrOpenCode codeModel = new SeatCloseOrOpenCode(FightEvent.CloseSeat, PlayerPrefs.GetInt("LocalId").ToString(), FightPanel.curRoomId, index);
                        string json = LitJson.JsonMapper.ToJson(codeModel);
                        Dispacth(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);
                        btn.transform.parent.GetComponent<PlayerCtr>().isCloseSeat = true;
                        
                        btn.transform.Find("Text").GetComponent<Text>().text = "打开座位";
                        btn.GetComponent<Image>().color = Color.green;
                    }
                }
            );
        }
    }

    /// <summary>
    /// 关闭座位按钮
    /// </summary>
    void closeSeatBtn(int index)
    {
        // Ignores indexes past the array and any call outside the Ready phase, so seat updates
        // that arrive after staking starts leave the buttons alone.
        if (index >= seatBtns.Length) { return; }
        if (gameType != GameType.Ready) { return; }
        if (isLeizhu)
        {
            seatBtns[index].transform.Find("Text").GetComponent<Text>().text = "关闭座位";
            seatBtns[index].GetComponent<Image>().color = Color.green;
            // Seat 0 only has its look changed; its visibility stays as setIdentity left it.
            if (index == 0) { return; }
            seatBtns[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 打开座位
    /// </summary>
    void openSeatBtn(int index)
    {
        if (index >= seatBtns.Length) { return; }
        if (gameType != GameType.Ready) { return; }
        if (isLeizhu)
        {
            seatBtns[index].transform.Find("Text").GetComponent<Text>().text = "关闭座位";
            seatBtns[index].GetComponent<Image>().color = Color.white;
            if (index == 0) { return; }
            seatBtns[index].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 强制下注
    /// </summary>
    void constraintPour()
    {
        // Does nothing once the player has confirmed a stake, and a player flagged isLeizhu never
        // stakes. Otherwise it sends a stake of "0" on the player's behalf.
        if (isPour) { return; }
        if (!isLeizhu)
        {
            BottomPourModel codeModel = new BottomPourModel(FightEvent.MyBottomPour, PlayerPrefs.GetInt("LocalId").ToString(), "0");
            string json = LitJson.JsonMapper.ToJson(codeModel);
            Dispacth(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);
            Debug.Log("发送强制下注消息");
        }
    }

    /// <summary>
    /// 强制出牌
    /// </summary>
    void constraintHandCard()
    {
        // Skips a player who already confirmed a card with click_SureHandBtn.
        if (isHand) { return; }
        string[] strs = new string[] { "J", "M", "S", "H", "T" };
        // Random.Range with int arguments excludes the upper bound, so r is 0 to 4, and myCards
        // needs at least five entries.
        int r = UnityEngine.Random.Range(0, 5);
        // A card the player already picked is kept; a random card is chosen only when nothing was
        // picked. changeCard then overwrites curCard with that card's sprite name, so the value
        // sent is the sprite name rather than the entry from strs.
        if (curCardBtn == null)
        {
            curCardBtn = myCards[r].GetComponent<Button>();
            curCard = strs[r];
            changeCard(r);
        }
        HandCardCode codeModel = new HandCardCode(FightEvent.MyPlayerAHand, PlayerPrefs.GetInt("LocalId").ToString(), curCard, curRoomId);
        string json = LitJson.JsonMapper.ToJson(codeModel);
        Dispacth(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);

        Debug.Log("发送强制出牌消息");
    }

    /// <summary>
    /// 请求结算
    /// </summary>
    void requestCombatResult()
    {
        Debug.Log("请求结算");
        // Sends only the event and the player id.
        CombatResultCode codeModel = new CombatResultCode(FightEvent.GetMyResult, PlayerPrefs.GetInt("LocalId").ToString());
        string json = LitJson.JsonMapper.ToJson(codeModel);
        Dispacth(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);
    }

    //准备按钮点击
    void click_ReadyBtn()
    {
        ClickAnim(readyBtn);

        // Every message built in this class reads the player id from the PlayerPrefs key LocalId
        // at send time; GetInt returns 0 when the key is missing.
        SocketMessage codeModel = new SocketMessage(FightEvent.MyReady, PlayerPrefs.GetInt("LocalId").ToString());
        string json = LitJson.JsonMapper.ToJson(codeModel);
        Dispacth(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);
        // Hiding the button prevents a second ready message from this click path.
        readyBtn.gameObject.SetActive(false);
    }
    //激活准备按钮(前端)
    void active_ReadyBtn()
    {
        readyBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 下注确认按钮
    /// </summary>
    void click_SureBtn()
    {
        // Only a player not flagged isLeizhu, and who has selected a pour button, can confirm.
        if (isLeizhu) { return; }
        if (currentBtn == null) { return; }
        isPour = true;
        // The amount sent is the name of the sprite that setBottomPours loaded onto the selected
        // button's inner image.
        string name = currentBtn.transform.Find("Image").GetComponent<Image>().overrideSprite.name;
        BottomPourModel model = new BottomPourModel(FightEvent.MyBottomPour, PlayerPrefs.GetInt("LocalId").ToString(), name);
        string json = LitJson.JsonMapper.ToJson(model);
        Dispacth(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);
        // Stays disabled until the server's BottomPourSuccess re-enables it in pourBottom.
        sureBtn.enabled = false;
    }

    /// <summary>
    /// 下注成功
    /// </summary>
    void pourBottom()
    {
        // Runs on the server's success reply. It restores the confirm button, hides the pour
        // controls, shows the card back, and returns the selected pour button to white so the next
        // round starts unhighlighted.
        sureBtn.enabled = true;
        bottomPourSuccess();
        if (currentBtn != null)
        {
            currentBtn.GetComponent<Image>().color = Color.white;
            currentBtn.transform.Find("Image").GetComponent<Image>().color = Color.white;
        }
    }


    /// <summary>
    /// 出牌确认
    /// </summary>
    void click_SureHandBtn()
    {
        ClickAnim(sureHandBtn);
        // isHandCard is set only by a card's click handler from sendCard, so confirming before any
        // card is picked does nothing. Setting isHand and disabling the button blocks a second
        // send and makes constraintHandCard skip.
        if (isHandCard)
        {
            isHand = true;
            sureHandBtn.enabled = false;
            HandCardCode codeModel = new HandCardCode(FightEvent.MyPlayerAHand, PlayerPrefs.GetInt("LocalId").ToString(), curCard, curRoomId);
            string json = LitJson.JsonMapper.ToJson(codeModel);
            Dispacth(AreaCode.NET, MsgEventCode.NET_MSG_Event, json);
        }
    }

    /// <summary>
    /// 开始出牌
    /// </summary>
    void handCard()
    {
        // The button is re-enabled but hidden for the next play. removeMyCardsListener reads
        // curCardBtn, so a card must have been picked, by a click or by constraintHandCard, before
        // this event arrives.
        sureHandBtn.enabled = true;
        sureHandBtn.gameObject.SetActive(false);
        removeMyCardsListener();
    }


    /// <summary>
    /// 下注相关初始化
    /// </summary>
    void startBottomPour(string pourType)
    {
        // Seat buttons are hidden but keep their listeners, because seatBtnsInit with false
        // removes none, and the ready controls are closed. A player flagged isLeizhu sees only the
        // card back; others get the confirm button and stake buttons labelled from pourType.
        gameType = GameType.BottomPour;
        seatBtnsInit(false);
        readyBtn.gameObject.SetActive(false);
        readyBg.gameObject.SetActive(false);
        if (!isLeizhu)
        {
            sureBtn.gameObject.SetActive(true);
            setActivePourBtns(true);
            bottomPoursInit(pourType);
            Dispacth(AreaCode.AUDIO, AudioEvent.EffectAudio, "bottom");
        }
        else
        {
            cardBg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 下注成功
    /// </summary>
    void bottomPourSuccess()
    {
        // Shared by pourBottom and sendCard: hides the stake controls and shows the card back.
        sureBtn.gameObject.SetActive(false);
        setActivePourBtns(false);
        cardBg.gameObject.SetActive(true);
    }


    /// <summary>
    /// 发牌
    /// </summary>
    IEnumerator sendCard()
    {
        // Clears any leftover stake UI first, then hides the card back so the dealt cards replace
        // it.
        bottomPourSuccess();
        gameType = GameType.PlayHand;
        Dispacth(AreaCode.UI, UIEvent.CloseFightTimeOut, null);
        cardBg.gameObject.SetActive(false);
        // Each card appears, waits half a second, then slides to x = -240 + i * 120 at y -180.
        // With five cards the slots are -240, -120, 0, 120 and 240, and dealing takes about 2.5
        // seconds.
        for (int i = 0; i < myCards.Length; i++)
        {
            myCards[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            Dispacth(AreaCode.AUDIO, AudioEvent.EffectAudio, "deal");
            float targetPosX = -240 + i * 120;
            GameTool.Rect_AnimMove(myCards[i], new Vector3(targetPosX, -180, 0));
            int index = i;
            // A card becomes clickable only once dealt. A click marks that a card is chosen, shows
            // the confirm button and raises the clicked card through changeCard.
            myCards[i].GetComponent<Button>().onClick.AddListener(
                () =>
                {
                    isHandCard = true;
                    sureHandBtn.gameObject.SetActive(true);
                    changeCard(index);
                }
            );
        }
    }

    /// <summary>
    /// Called by name through Invoke in changeCard, so renaming it silences the delayed sound
    /// without a compile error.
    /// </summary>
    void playAudio()
    {
        Dispacth(AreaCode.AUDIO, AudioEvent.Play_Fx, "Gaizhang");
    }

    /// <summary>
    /// 改变卡牌状态
    /// </summary>
    void changeCard(int index)
    {
        // The chosen card moves to the centre at scale 1.2, becomes curCardBtn and sets curCard to
        // its sprite name; its sound plays half a second later. The others return to the slots
        // sendCard used, at scale 1. Picking card 2 of five sends it to (0,0,0) and leaves the
        // rest at -240, -120, 120 and 240.
        for (int i = 0; i < myCards.Length; i++)
        {
            if (i == index)
            {
                GameTool.Rect_AnimMove(myCards[i], Vector3.zero, new Vector3(1.2f, 1.2f, 1.2f));
                Invoke("playAudio", .5f);
                curCardBtn = myCards[i].GetComponent<Button>();
                curCard = curCardBtn.transform.Find("Image").GetComponent<Image>().sprite.name;
            }
            else
            {
                GameTool.Rect_AnimMove(myCards[i], new Vector3(-240 + i * 120, -180, 0), Vector3.one);
            }
        }
    }

    /// <summary>
    /// 下注按钮初始化
    /// </summary>
    void bottomPoursInit(string pourType)
    {
        // int.Parse throws FormatException if the message is not a whole number.
        setBottomPours(int.Parse(pourType));
    }

    /// <summary>
    /// Labels the six stake buttons by integer division of the base stake and loads each sprite
    /// from Resources/UI/NeiliValue. A base of 5000 gives 50, 100, 200, 500, 800 and 1000, and 1000
    /// gives 10, 20, 50, 100, 150 and 200. Any other base uses base/20 for button 2 and a fixed
    /// 1500 for button 4, so 10000 gives 100, 200, 500, 1000, 1500 and 2000. bottomPourBtns must
    /// hold at least six buttons.
    /// </summary>
    void setBottomPours(int pourType)
    {
        if (pourType == 5000)
        {
            bottomPourBtns[2].transform.Find("Image").GetComponent<Image>().overrideSprite = Resources.Load("UI/NeiliValue/" + pourType / 25, typeof(Sprite)) as Sprite;
            bottomPourBtns[4].transform.Find("Image").GetComponent<Image>().overrideSprite = Resources.Load("UI/NeiliValue/" + 800, typeof(Sprite)) as Sprite;
        }
        else if (pourType == 1000)
        {
            bottomPourBtns[2].transform.Find("Image").GetComponent<Image>().overrideSprite = Resources.Load("UI/NeiliValue/" + pourType / 20, typeof(Sprite)) as Sprite;
            bottomPourBtns[4].transform.Find("Image").GetComponent<Image>().overrideSprite = Resources.Load("UI/NeiliValue/" + 150, typeof(Sprite)) as Sprite;
        }
        else
        {
            bottomPourBtns[2].transform.Find("Image").GetComponent<Image>().overrideSprite = Resources.Load("UI/NeiliValue/" + pourType / 20, typeof(Sprite)) as Sprite;
            bottomPourBtns[4].transform.Find("Image").GetComponent<Image>().overrideSprite = Resources.Load("UI/NeiliValue/" + 1500, typeof(Sprite)) as Sprite;
        }
        bottomPourBtns[0].transform.Find("Image").GetComponent<Image>().overrideSprite = Resources.Load("UI/NeiliValue/" + pourType / 100, typeof(Sprite)) as Sprite;
        bottomPourBtns[1].transform.Find("Image").GetComponent<Image>().overrideSprite = Resources.Load("UI/NeiliValue/" + pourType / 50, typeof(Sprite)) as Sprite;
        bottomPourBtns[3].transform.Find("Image").GetComponent<Image>().overrideSprite = Resources.Load("UI/NeiliValue/" + pourType / 10, typeof(Sprite)) as Sprite;
        bottomPourBtns[5].transform.Find("Image").GetComponent<Image>().overrideSprite = Resources.Load("UI/NeiliValue/" + pourType / 5, typeof(Sprite)) as Sprite;
    }

    //下注按钮改变函数
    void changeBottomPourBtn()
    {
        // Each handler turns its own button and inner image red, turns the rest white and records
        // its button as currentBtn for click_SureBtn; the index copy keeps each closure on its own
        // button.
        for (int i = 0; i < bottomPourBtns.Length; i++)
        {
            var curBtn = bottomPourBtns[i];
            var index = i;
            bottomPourBtns[i].onClick.AddListener(
                () =>
                {
                    ClickAnim(curBtn);
                    for (int j = 0; j < bottomPourBtns.Length; j++)
                    {
                        if (j == index)
                        {
                            bottomPourBtns[j].GetComponent<Image>().color = Color.red;
                            bottomPourBtns[j].transform.Find("Image").GetComponent<Image>().color = Color.red;
                            currentBtn = bottomPourBtns[j];
                        }
                        else
                        {
                            bottomPourBtns[j].GetComponent<Image>().color = Color.white;
                            bottomPourBtns[j].transform.Find("Image").GetComponent<Image>().color = Color.white;
                        }
                    }
                }
            );
        }
    }

    //设置下注按钮开闭
    void setActivePourBtns(bool b)
    {
        for (int i = 0; i < bottomPourBtns.Length; i++)
        {
            bottomPourBtns[i].gameObject.SetActive(b);
        }
    }

    /// <summary>
    /// Resets for the next round: seatDic is emptied so setSeat can add the buttons again, seat
    /// listeners are removed and init restores the starting UI.
    /// </summary>
    void OnDisable()
    {
        gameType = GameType.Null;
        seatDic.Clear();
        seatBtnsInit(true);
        init();
    }

    /// <summary>
    /// 座位按钮初始化
    /// </summary>
    void seatBtnsInit(bool isClose)
    {
        // With isClose true (on disable), every seat button except seat 0 is shown with the
        // default caption and loses all listeners. With false (when staking starts), all are
        // hidden and their listeners stay.
        for (int i = 0; i < seatBtns.Length; i++)
        {
            seatBtns[i].transform.Find("Text").GetComponent<Text>().text = "关闭座位";
            seatBtns[i].GetComponent<Image>().color = Color.white;
            seatBtns[i].gameObject.SetActive(isClose);
            if (isClose)
            {
                seatBtns[0].gameObject.SetActive(false);
                seatBtns[i].onClick.RemoveAllListeners();
            }
        }
    }

    //初始化
    void init()
    {
        // Used by both Awake and OnDisable, so it puts back every field a round can change. Cards
        // go back to the origin at scale 1, lose their click handlers and are hidden so sendCard
        // can deal them again.
        isReady = false;
        isLeizhu = false;
        isHandCard = false;
        isPour = false;
        isHand = false;
        readyBtn.gameObject.SetActive(true);
        cardBg.gameObject.SetActive(false);
        readyBg.gameObject.SetActive(false);
        currentBtn = null;
        sureBtn.gameObject.SetActive(false);
        curCardBtn = null;
        curCard = string.Empty;
        sureHandBtn.gameObject.SetActive(false);
        setActivePourBtns(false);
        for (int i = 0; i < myCards.Length; i++)
        {
            GameTool.Rect_AnimMove(myCards[i], Vector3.zero, Vector3.one);
            myCards[i].GetComponent<Button>().onClick.RemoveAllListeners();
            myCards[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps only the chosen card visible and removes every card's click handlers, so the choice
    /// cannot change once play starts.
    /// </summary>
    void removeMyCardsListener()
    {
        for (int i = 0; i < myCards.Length; i++)
        {
            myCards[i].GetComponent<Button>().onClick.RemoveAllListeners();
            if (myCards[i].GetComponent<Button>() != curCardBtn) { myCards[i].gameObject.SetActive(false); }
            if (!curCardBtn.gameObject.activeSelf) { curCardBtn.gameObject.SetActive(true); }
        }
    }

}
