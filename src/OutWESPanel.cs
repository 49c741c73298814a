/*
 * Collects an amount, a destination address and a pay password for sending WES, and shows the node
 * fee and net amount live while the amount is typed. The saved address list arrives from the
 * network side as an AddAddressList event. Choosing a row's toggle copies its address into the
 * address field every frame. The delete button either removes the chosen row on the server, clears
 * the field, or prompts. The send button dispatches the three values as one string array and stays
 * disabled until OutWESWWW turns it back on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class OutWESPanel : UIBase
{
    private RectTransform upBg;
    private Button backBtn;
    private Button deleteBtn;

    private Text AddressText;
    private InputField PassInput;
    private Text HandleFeeText;//手续费
    private Text GetText;//实际到账

    private Text WESText;
    private InputField NumInput;//数量输入框
    private Button CodeBtn;

    //收款地址
    private Transform itemParent;
    private ToggleGroup tgroup;
    private Button OutBtn;
    private Button AllBtn;

    private string arrlist;
    /// <summary>
    /// Holds the last amount parsed from NumInput. A failed parse sets it to 0 but leaves the fee
    /// labels unchanged.
    /// </summary>
    private float inputWES;//输入的WES
    /// <summary>
    /// The order is amount, address, password, matching the indices OutWESWWW reads. The same array
    /// is reused for every send.
    /// </summary>
    private string[] outStr = new string[3];

    void Awake()
    {
        // Listens for a scanned address (GetCodeAddress), a new address list (AddAddressList) and a
        // reset of the address field (RandomMsg).
        Bind(UIEvent.GetCodeAddress, UIEvent.AddAddressList, UIEvent.RandomMsg);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        // This is the Text child of the address InputField. The address is mostly read and written
        // through that parent field, whose text is what gets sent.
        AddressText = transform.Find("Bg/Content/TextBg/Text").GetComponent<Text>();//地址input的text
        WESText = transform.Find("Bg/Content/HeadBg/nameBg/Text").GetComponent<Text>();
        HandleFeeText = transform.Find("Bg/Content/TextFee").GetComponent<Text>();//手续费Text
        GetText = transform.Find("Bg/Content/TextGet").GetComponent<Text>();//实际到账

        NumInput = transform.Find("Bg/Content/NumInput").GetComponent<InputField>();//数量
        PassInput = transform.Find("Bg/Content/PassInput").GetComponent<InputField>();//密码
        CodeBtn = transform.Find("Bg/Content/HeadBg/CodeBtn").GetComponent<Button>();
        OutBtn = transform.Find("Bg/Content/OutBtn").GetComponent<Button>();
        AllBtn = transform.Find("Bg/Content/AllBtn").GetComponent<Button>();
        deleteBtn = transform.Find("Bg/Content/DeleteBtn").GetComponent<Button>();

        itemParent = transform.Find("Bg/Content/AddressBg/ScrollVie/Viewport/Content");
        // Row toggles join this group in AddAdressList, so at most one address can be chosen at a
        // time.
        tgroup = transform.Find("Bg/Content/AddressBg/ScrollVie/Viewport/Content").GetComponent<ToggleGroup>();

        backBtn.onClick.AddListener(click_BackBtn);
        CodeBtn.onClick.AddListener(click_CodeBtn);
        OutBtn.onClick.AddListener(click_OutBtn);
        AllBtn.onClick.AddListener(click_AllBtn);
        deleteBtn.onClick.AddListener(click_DeleteBtn);
    }

    void OnEnable()
    {
        // Each showing resets all inputs and the fee labels, and shows the current balance from
        // PlayerInfoStatus.
        WESText.text = PlayerInfoStatus.userinfo.Wes;
        AddressText.transform.parent.GetComponent<InputField>().text = string.Empty;
        NumInput.text = string.Empty;
        PassInput.text = string.Empty;
        HandleFeeText.text = "节点费：" + 0 + "WES";
        GetText.text = "实际到账：" + 0 + "WES";
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.GetCodeAddress:
                print(message.ToString());
                // A scanned address replaces the field's content, though a selected row overwrites
                // it on the next Update that has an amount.
                AddressText.transform.parent.GetComponent<InputField>().text = message.ToString();
                break;
            case UIEvent.RandomMsg:
                AddressText.transform.parent.GetComponent<InputField>().text = string.Empty;
                // Both the field and its Text child are cleared after a deletion.
                AddressText.text = string.Empty;
                break;
            case UIEvent.AddAddressList:
                AddAdressList((List<NaAAddress>)message);
                break;
            default:
                break;
        }
    }
    //计算手续费
    void Update()
    {
        // With no amount the labels show zero, and the method returns before GetToggled, so a
        // selected row is not copied until an amount is entered.
        if (string.IsNullOrEmpty(NumInput.text))
        {
            HandleFeeText.text = "节点费：0 WES";
            GetText.text = "实际到账：0 WES";
            return;
        }
        if (float.TryParse(NumInput.text,out inputWES))
        {
            // The fee is 10% and the net amount 90%, rounded to 4 places. An amount of 12.5 shows
            // fee 1.25 and net 11.25.
            HandleFeeText.text = "节点费：" + Math.Round(inputWES*0.1,4) + "WES";
            GetText.text = "实际到账：" + Math.Round(inputWES * 0.9, 4) + "WES";
        }
        // This runs every frame, so a selected row keeps overriding anything typed or scanned into
        // the address field.
        GetToggled();//获取地址
    }
    void OnDisable()
    {
        NumInput.text = string.Empty;
        AddressText.transform.parent.GetComponent<InputField>().text = string.Empty;
        HandleFeeText.text = "节点费：" + 0 + "WES";
        GetText.text = "实际到账：" + 0 + "WES";
    }

    void GetToggled()
    {
        // ActiveToggles yields only toggles that are on, and the group allows at most one, so this
        // copies the chosen row's AddressText.
        IEnumerable<Toggle> toggles = tgroup.ActiveToggles();
        foreach (Toggle t in toggles)
        {
            if (t.isOn)
            {
                AddressText.transform.parent.GetComponent<InputField>().text =
                t.transform.parent.transform.Find("AddressText").GetComponent<Text>().text;
            }
        }
    }
    //打开添加新地址
    public void click_AddAdressPanel()
    {
        UIManager.Instance.PushPanel(UIPanelType.AddAdressPanel);
    }

    //加载地址列表
    void AddAdressList(List<NaAAddress> addresses)
    {
        // Old rows are only deactivated, not destroyed, so each reload appends fresh rows after
        // the hidden ones.
        HideRows();
        if (addresses.Count>0)
        {
            for (int i = 0; i < addresses.Count; i++)
            {
                // Address rows and the trailing add row share one prefab. An address row shows its
                // name and toggle and hides the add button, and Textid keeps the server id that
                // click_DeleteBtn sends.
                GameObject go = Instantiate(Resources.Load("UI/Item/AddNewPrefab") as GameObject);
                go.transform.SetParent(itemParent, false);
                go.transform.Find("Text").gameObject.SetActive(true);
                go.transform.Find("Text").GetComponent<Text>().text = addresses[i].Name;
                go.transform.Find("Textid").GetComponent<Text>().text = addresses[i].id;
                go.transform.Find("Btn").gameObject.SetActive(false);
                go.transform.Find("AddressText").GetComponent<Text>().text = addresses[i].Address;
                go.transform.Find("Toggle").gameObject.SetActive(true);
                go.transform.Find("Toggle").GetComponent<Toggle>().group = tgroup;
            }
        }
        //添加的按钮
        GameObject go1 = Instantiate(Resources.Load("UI/Item/AddNewPrefab") as GameObject);
        go1.transform.SetParent(itemParent, false);
        go1.transform.Find("Text").gameObject.SetActive(false);
        go1.transform.Find("Btn").gameObject.SetActive(true);
        go1.transform.Find("Btn").GetComponent<Button>().onClick.AddListener(click_AddAdressPanel);
        go1.transform.Find("Toggle").gameObject.SetActive(false);
    }
    //子节点都隐藏
    void HideRows()
    {
        for (int i = 0; i < itemParent.childCount; i++)
        {
            itemParent.GetChild(i).gameObject.SetActive(false);
        }
    }

    //转账
    void click_OutBtn()
    {
        // The button stays disabled until OutWESWWW re-enables it when the request ends.
        OutBtn.enabled = false;
        ClickAnim(OutBtn);
        outStr[0] = NumInput.text;
        outStr[1] = AddressText.transform.parent.GetComponent<InputField>().text;
        outStr[2] = PassInput.text;

        Dispatch(AreaCode.WWW, WWWEvent.OutChangeWEs, outStr);
        // Clearing the fields after the dispatch does not alter outStr, which already holds the
        // strings.
        PassInput.text = string.Empty;
        NumInput.text = string.Empty;
    }
    //全部
    void click_AllBtn()
    {
        ClickAnim(AllBtn);
        // Round-trips the balance through float, so "12.50" becomes "12.5". A non-numeric balance
        // makes float.Parse throw.
        NumInput.text = float.Parse(PlayerInfoStatus.userinfo.Wes) + string.Empty;
    }
    //返回
    void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
    //删除地址
    void click_DeleteBtn()
    {
        ClickAnim(deleteBtn);
        // The checks run in this order: a chosen row is deleted on the server by its id; otherwise
        // a filled address field is just cleared; otherwise the user is prompted.
        IEnumerable<Toggle> toggles = tgroup.ActiveToggles();
        foreach (Toggle t in toggles)
        {
            if (t.isOn)
            {
                Dispatch(AreaCode.WWW, WWWEvent.DeleteAddre, t.transform.parent.transform.Find("Textid").GetComponent<Text>().text);
                return;
            }
        }
        if (!string.IsNullOrEmpty(AddressText.transform.parent.GetComponent<InputField>().text))
        {
            AddressText.transform.parent.GetComponent<InputField>().text = string.Empty;
            return;
        }
        Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "请选择地址！");
    }
    //选择币种
    private void click_CodeBtn()
    {
        ClickAnim(CodeBtn);
        UIManager.Instance.PushPanel(UIPanelType.CodePanel);
    }
    #region UIBase
    /// <summary>
    /// OnEnter and OnResume slide the top bar to y 0. OnPause and OnExit slide it to y 110 and
    /// invoke active after Duration.
    /// </summary>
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
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }
    void playBack()
    {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }

    #endregion
}
