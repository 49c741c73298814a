/*
 * Lets the player pick one of three room buttons and send a create-room request on the NET area.
 * changeBtn turns the picked button red, and the name of its override sprite becomes curValue.
 * curValue is the amount the request carries and the one checked against the player's game_neili.
 * Sending a request disables the sure button, and init restores it and clears the selection
 * whenever the panel is disabled.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreateRoomPanel : UIBase
{
    private RectTransform bgRect;
    private Image imageBg;

    private Button closeCreateBtn;  // 关闭创建界面
    private Button create_SureBtn;  // 确认创建按钮

    // 创建按钮
    private Button create_OneBtn;
    private Button create_FiveBtn;
    private Button create_TenBtn;
    private Toggle create_Toggle;
    /// <summary>
    /// Filled in addListener, so it stays empty until Start has run; changeBtn returns early in
    /// that case.
    /// </summary>
    private List<Button> btnList = new List<Button>();

    private Button curBtn;  // 当前按钮
    /// <summary>
    /// Empty means nothing is chosen; click_CreateSureBtn refuses to send until a button sets it.
    /// </summary>
    private string curValue = string.Empty;


    private void Awake()
    {
        imageBg = transform.GetComponent<Image>();
        bgRect = transform.Find("Bg").GetComponent<RectTransform>();
        closeCreateBtn = transform.Find("Bg/closeBtn").GetComponent<Button>();
        create_SureBtn = transform.Find("Bg/SureBtn").GetComponent<Button>();
        //创建房间
        create_OneBtn = transform.Find("Bg/YQBtn").GetComponent<Button>();
        create_FiveBtn = transform.Find("Bg/WQBtn").GetComponent<Button>();
        create_TenBtn = transform.Find("Bg/WBtn").GetComponent<Button>();
        //设置为公用
        create_Toggle = transform.Find("Bg/Toggle").GetComponent<Toggle>();
    }

    private void Start()
    {
        addListener();
    }

    private void addListener()
    {
        // 关闭按钮
        closeCreateBtn.onClick.AddListener(click_CloseCreateBtn);
        // 创建按钮
        create_SureBtn.onClick.AddListener(click_CreateSureBtn);
        create_OneBtn.onClick.AddListener(click_CreateOneBtn);
        create_FiveBtn.onClick.AddListener(click_CreateFiveBtn);
        create_TenBtn.onClick.AddListener(click_CreateTenBtn);
        btnList.Add(create_OneBtn);
        btnList.Add(create_FiveBtn);
        btnList.Add(create_TenBtn);
    }

    private void removeListener()
    {
        // 关闭按钮
        closeCreateBtn.onClick.RemoveListener(click_CloseCreateBtn);
        // 创建按钮
        create_SureBtn.onClick.RemoveListener(click_CreateSureBtn);
        create_OneBtn.onClick.RemoveListener(click_CreateOneBtn);
        create_FiveBtn.onClick.RemoveListener(click_CreateFiveBtn);
        create_TenBtn.onClick.RemoveListener(click_CreateTenBtn);
    }

    private void changeBtn()
    {
        if (btnList == null || btnList.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < btnList.Count; i++)
        {
            if (curBtn == btnList[i])
            {
                btnList[i].image.color = Color.red;
                // The value is the sprite name, so a button whose override sprite is named 100,
                // for example, gives curValue "100", which must later parse as a float.
                curValue = btnList[i].image.overrideSprite.name;
            }
            else
            {
                btnList[i].image.color = Color.white;
            }
        }
    }

    private void click_CloseCreateBtn()
    {
        ClickAnim(closeCreateBtn);
        UIManager.Instance.PopPanel();
    }

    private void click_CreateSureBtn()
    {
        ClickAnim(create_SureBtn);
        EnableBtn(create_SureBtn);
        // The checks return before the button is disabled, so after a prompt the player can change
        // the choice and press again.
        if (curBtn == null || curValue.Equals(string.Empty))
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "请选择房间类型");
            return;
        }
        // Both values are parsed as floats: with game_neili "80" and curValue "100" the prompt
        // appears and nothing is sent.
        if (float.Parse(Models.GameModel.UserDto.game_neili) < float.Parse(curValue))
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "内力值不足，无法创建该类型房间！");
            return;
        }
        curBtn.image.color = Color.white;
        var value = "0";
        // The request carries the stored LocalId, the chosen curValue and fixed values for the
        // other fields, serialized to JSON before it goes to the socket area.
        string createRoomModel = JsonMapper.ToJson(
            new CreateRoomModel()
            {
                code = FightEvent.CreateRoom,
                data = new datas(PlayerPrefs.GetInt("LocalId").ToString(), "1", value, "1234", curValue)
            });
        Dispatch(AreaCode.NET, SocketEvent.CREATE_ROOM, createRoomModel);
        // The highlight and curBtn are cleared, and the sure button stays disabled until init runs
        // from OnDisable; curValue is kept until then.
        curBtn = null;
        create_SureBtn.enabled = false;
    }

    private void click_CreateOneBtn()
    {
        ClickAnim(create_OneBtn);
        curBtn = create_OneBtn;
        changeBtn();
    }

    private void click_CreateFiveBtn()
    {
        ClickAnim(create_FiveBtn);
        curBtn = create_FiveBtn;
        changeBtn();
    }

    private void click_CreateTenBtn()
    {
        ClickAnim(create_TenBtn);
        curBtn = create_TenBtn;
        changeBtn();
    }

    private void OnDisable()
    {
        init();
    }

    private void init()
    {
        // Runs from OnDisable, so closing the panel restores the sure button and clears the choice
        // for the next opening.
        create_SureBtn.enabled = true;
        curValue = string.Empty;
        if (curBtn != null)
        {
            curBtn.image.color = Color.white;
            curBtn = null;
        }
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
        //展示
        playForward();
    }

    public override void OnExit()
    {
        playBack();
    }

    private void playForward()
    {
        GameTool.Panel_AnimScale(bgRect, true);
        imageBg.enabled = true;
        gameObject.SetActive(true);
    }

    private void playBack()
    {
        GameTool.Panel_AnimScale(bgRect, false);
        imageBg.enabled = false;
        Invoke("active", Duration);
    }
}
