/*
 * Shows the token balance, a fee notice and the transfer history, all fed by UI events that
 * Execute receives after the network side dispatches them. SetWESVa and SetFeeBtn update the
 * header text directly, while GetWesRecord creates one row prefab per record under the scroll
 * content, plus a load-more entry that renders the remainder by calling GetWesRecord again. The
 * page counter is shared by two methods: OnEnable resets it and hides old rows, and GetWesRecord
 * grows the content height with each call. The UIBase lifecycle hooks slide the header in or out
 * and show or hide the panel.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Screen for the token balance, the fee notice and the transfer history. The record list arrives
/// whole through GetWesRecord and is shown ten rows per page. Each full page ends with a load-more entry
/// that holds the rest of the list.
/// </summary>
public class WESPanel : UIBase
{

    /// <summary>
    /// Header rectangle that playForward slides to y 0 and playBack slides to y 110.
    /// </summary>
    private RectTransform upBg;

    private Button backBtn;
    private Button InBtn;
    private Button OutBtn;


    private Text WESText;
    /// <summary>
    /// Same transform as contentRec, found by the same path; rows and load-more entries are
    /// appended here in the order they are rendered.
    /// </summary>
    private Transform itemParent;

    //刷新使用
    private RectTransform contentRec;

    /// <summary>
    /// FeeBg and FeeBtn are the same object, so the fee notice itself is the button that opens the
    /// fee record panel.
    /// </summary>
    private Transform FeeBg;
    private Button FeeBtn;

    /// <summary>
    /// One more than the number of record pages rendered since the last OnEnable; GetWesRecord uses
    /// it to size the content and then increments it.
    /// </summary>
    private int page=1;
    private void Awake()
    {
        // Subscribes to the three event codes that Execute handles; Execute does nothing for any
        // other code.
        Bind(UIEvent.GetWesRecord,UIEvent.SetWESVa, UIEvent.SetFeeBtn);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();


        InBtn = transform.Find("Bg/Content/DownBtn/InBtn").GetComponent<Button>();
        OutBtn = transform.Find("Bg/Content/DownBtn/OutBrn").GetComponent<Button>();

        WESText = transform.Find("Bg/Content/HeadBg/nameBg/Text").GetComponent<Text>();

        contentRec = transform.Find("Bg/Content/Panel/ScrollVie/Viewport/Content").GetComponent<RectTransform>();

        itemParent = transform.Find("Bg/Content/Panel/ScrollVie/Viewport/Content");

        FeeBg = transform.Find("Bg/Content/HeadBg/rewordBg");

        FeeBtn = transform.Find("Bg/Content/HeadBg/rewordBg").GetComponent<Button>();

        InBtn.onClick.AddListener(click_InBtn);

        FeeBtn.onClick.AddListener(click_FeeBtn);

        OutBtn.onClick.AddListener(click_OutBtn);

    }

    /// <summary>
    /// The message type depends on the code: a List of RecordList for GetWesRecord, a balance value
    /// for SetWESVa, or a two-element string array for SetFeeBtn.
    /// </summary>
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.GetWesRecord:
                GetWesRecord((List<RecordList>)message);
                break;
            case UIEvent.SetWESVa:
                float wes = 0;
                // If parsing fails, the displayed text stays unchanged, but the raw string is
                // still stored below. For example, "12.3456" is shown as 12.35.
                if (float.TryParse(message.ToString(), out wes))
                {
                    WESText.text = Math.Round(wes, 2) + string.Empty;
                }
                // Stored as received so that OnEnable can show it on the next opening, before a
                // new value arrives.
                PlayerInfoStatus.userinfo.Wes = message.ToString();
                break;
            case UIEvent.SetFeeBtn:
                // Index 0 is the fee and index 1 is the amount shown in the notice, matching the
                // order WESWWW builds; float.Parse throws if either string is not numeric in the
                // current culture.
                string[] str = (string[])message;
                float shao_shang_fee = float.Parse(str[0]);
                float shao_shang_wes = float.Parse(str[1]);
                // Only a positive fee shows the notice. Zero or a negative fee hides it and resets
                // its text to 0, the same state OnDisable leaves.
                if (shao_shang_fee>0)
                {
                    FeeBg.gameObject.SetActive(true);
                    FeeBg.transform.Find("Text").GetComponent<Text>().text = shao_shang_wes.ToString();
                }
                else
                {
                    FeeBg.gameObject.SetActive(false);
                    FeeBg.transform.Find("Text").GetComponent<Text>().text = "0";
                }
                break;
        }
    }

    /// <summary>
    /// Renders at most ten records from list. With ten or more, it adds a load-more entry whose
    /// first click renders the remainder the same way. For example, 25 records become pages of 10,
    /// 10 and 5.
    /// </summary>
    private void GetWesRecord(List<RecordList> list)
    {
        // page is read before it is incremented, so height is 1200 on the first page, 2400 on the
        // second, and so on. Width stays 0.
        contentRec.sizeDelta = new Vector2(0, page++ * 1200);
        // Fewer than ten records are all rendered with no load-more entry. Ten or more take the
        // second branch, which renders exactly ten rows. With exactly ten, the load-more entry
        // carries an empty remainder, and clicking it renders nothing but still grows the content
        // height.
        if (list.Count< 10)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Each row is a fresh instance of the RecordPanel prefab loaded from Resources;
                // the shown code never reuses an earlier row.
                GameObject item = UnityEngine.Object.Instantiate(Resources.Load("UI/Item/RecordPanel") as GameObject);
                // Passing false keeps the prefab's local layout values instead of preserving its
                // world position under the new parent.
                item.transform.SetParent(itemParent, false);

                string shortAddress = string.Empty;
                string maskedAddress = string.Empty;
                // Keeps the first five and last five characters and puts five asterisks between
                // them. For example, a 12-character address keeps indices 0–4 and 7–11, giving 10
                // characters, and the mask is inserted at index 5. Addresses of ten characters or
                // fewer are kept whole. Insert needs the kept string to have at least five
                // characters.
                if (list[i].toAddress.Length > 0)
                {
                    for (int j = 0; j < list[i].toAddress.Length; j++)
                    {
                        if (j >= 5 && j <= (list[i].toAddress.Length - 6)) continue;
                        shortAddress += list[i].toAddress[j];
                    }
                    maskedAddress = shortAddress.Insert(5, "*****");
                }

                // The amount string is parsed as a float and rounded to four places, so "1.234567"
                // is shown as 1.2346; a non-numeric amount throws here.
                double amout = Math.Round(float.Parse(list[i].amout), 4);

                // For a type with no case here, the prefab's icon and texts stay unchanged and
                // only the time in Text2 is set.
                switch (list[i].type)
                {
                    //内力兑换wes
                    case "0":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "内力兑换";
                        item.transform.Find("Text3").GetComponent<Text>().text = "+" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                        break;
                    //转出wes兑换
                    case "1":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "转出" + maskedAddress;
                        item.transform.Find("Text3").GetComponent<Text>().text = "-" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                        // Review state: "0" shows the pending label and replaces the amount with a
                        // frozen prefix, "1" shows the success label, and any other value shows
                        // the failure label with the amount unsigned.
                        if (list[i].shehe.Equals("0"))
                        {
                            item.transform.Find("Text4").GetComponent<Text>().text = "审核中";
                            item.transform.Find("Text3").GetComponent<Text>().text = "冻结：" + amout;
                        }
                        else if (list[i].shehe.Equals("1"))
                        {
                            item.transform.Find("Text4").GetComponent<Text>().text = "成功";
                        }
                        else
                        {
                            item.transform.Find("Text4").GetComponent<Text>().text = "失败";
                            item.transform.Find("Text3").GetComponent<Text>().text = string.Empty + amout;
                        }
                        break;
                    //真气兑换
                    case "2":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "真气兑换";
                        item.transform.Find("Text3").GetComponent<Text>().text = "+" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                        break;
                    //转入
                    case "3":
                        // Status "1" is treated as incoming, showing the sender's nickname with a
                        // plus sign; any other status shows the receiver's nickname with a minus
                        // sign.
                        if (list[i].status.Equals("1"))
                        {
                            item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                            item.transform.Find("Text1").GetComponent<Text>().text = "通证互转 " + list[i].fromusername;
                            item.transform.Find("Text3").GetComponent<Text>().text = "+" + amout;
                            item.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                        }
                        else
                        {
                            item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                            item.transform.Find("Text1").GetComponent<Text>().text = "通证互转 " + list[i].tousername;
                            item.transform.Find("Text3").GetComponent<Text>().text = "-" + amout;
                            item.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                        }
                        break;
                    //购买秘籍
                    case "4":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "购买秘籍";
                        item.transform.Find("Text3").GetComponent<Text>().text = "-" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                        break;
                    //购买道具
                    case "5":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "购买道具";
                        item.transform.Find("Text3").GetComponent<Text>().text = "-" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                        break;
                    //wes区块链退币
                    case "8":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "区块退币";
                        item.transform.Find("Text3").GetComponent<Text>().text = "+" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                        break;
                    //转入
                    case "9":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "转入";
                        item.transform.Find("Text3").GetComponent<Text>().text = "+" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                        break;
                }

                // Set for every record whatever its type, using the raw create_time string.
                item.transform.Find("Text2").GetComponent<Text>().text = list[i].createtime;

            }
        }
        else
        {
            // Renders only indices 0 to 9. The formatting below repeats the first branch line for
            // line, so any change to a row's layout has to be made in both loops.
            for (int i = 0; i < 10; i++)
            {
                double amout = Math.Round(float.Parse(list[i].amout), 4);
                GameObject item = UnityEngine.Object.Instantiate(Resources.Load("UI/Item/RecordPanel") as GameObject);
                item.transform.SetParent(itemParent, false);

                string shortAddress = string.Empty;
                string maskedAddress = string.Empty;
                if (list[i].toAddress.Length>0)
                {
                    for (int j = 0; j < list[i].toAddress.Length; j++)
                    {
                        if (j >= 5 && j <= (list[i].toAddress.Length - 6)) continue;
                        shortAddress += list[i].toAddress[j];
                    }
                    maskedAddress = shortAddress.Insert(5, "*****");
                }

                switch (list[i].type)
                {
                    //内力兑换wes
                    case "0":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "内力兑换";
                        item.transform.Find("Text3").GetComponent<Text>().text = "+" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                        break;
                    //转出wes兑换
                    case "1":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;

                        item.transform.Find("Text1").GetComponent<Text>().text = "转出" + maskedAddress;

                        item.transform.Find("Text3").GetComponent<Text>().text = "-" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                        if (list[i].shehe.Equals("0"))
                        {
                            item.transform.Find("Text4").GetComponent<Text>().text = "审核中";
                            item.transform.Find("Text3").GetComponent<Text>().text = "冻结：" + amout;
                        }
                        else if (list[i].shehe.Equals("1"))
                        {
                            item.transform.Find("Text4").GetComponent<Text>().text = "成功";
                        }
                        else
                        {
                            item.transform.Find("Text4").GetComponent<Text>().text = "失败";
                            item.transform.Find("Text3").GetComponent<Text>().text = string.Empty +amout;
                        }
                        break;
                    //真气兑换
                    case "2":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "真气兑换";
                        item.transform.Find("Text3").GetComponent<Text>().text = "+" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                        break;
                    //转入
                    case "3":
                        if (list[i].status.Equals("1"))
                        {
                            item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                            item.transform.Find("Text1").GetComponent<Text>().text = "通证互转 " + list[i].fromusername;
                            item.transform.Find("Text3").GetComponent<Text>().text = "+" + amout;
                            item.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                        }
                        else
                        {
                            item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                            item.transform.Find("Text1").GetComponent<Text>().text = "通证互转 " + list[i].tousername;
                            item.transform.Find("Text3").GetComponent<Text>().text = "-" + amout;
                            item.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                        }
                        break;
                    //购买秘籍
                    case "4":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "购买秘籍";
                        item.transform.Find("Text3").GetComponent<Text>().text = "-" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                        break;
                    //购买道具
                    case "5":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "购买道具";
                        item.transform.Find("Text3").GetComponent<Text>().text = "-" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                        break;
                    //wes区块链退币
                    case "8":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "区块退币";
                        item.transform.Find("Text3").GetComponent<Text>().text = "+" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                        break;
                    //转入
                    case "9":
                        item.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                        item.transform.Find("Text1").GetComponent<Text>().text = "转入";
                        item.transform.Find("Text3").GetComponent<Text>().text = "+" + amout;
                        item.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                        break;
                }

                item.transform.Find("Text2").GetComponent<Text>().text = list[i].createtime;
            }
            // Added after the ten rows so that it appears at the end of the current page.
            GameObject loadMore = UnityEngine.Object.Instantiate(Resources.Load("UI/Item/LoadMorePanel") as GameObject);
            loadMore.transform.SetParent(itemParent, false);

            // The remainder is copied now and captured by the click handler, so the handler does
            // not depend on later use of list.
            List<RecordList> newlist = list.GetRange(10, list.Count - 10);
            loadMore.transform.Find("Text").GetComponent<Button>().onClick.AddListener(() =>
            {
                // Disabling the Button component makes the entry respond only once, so the
                // remainder cannot be rendered twice; the white text marks the entry as used.
                loadMore.transform.Find("Text").GetComponent<Text>().color=Color.white;
                loadMore.transform.Find("Text").GetComponent<Button>().enabled = false;
                // Renders the next page and, if that page holds ten or more records, adds another
                // load-more entry after it.
                GetWesRecord(newlist);
            });
            
        }
    }

    /// <summary>
    /// Each of the three button handlers plays the click animation and then pushes its panel
    /// through UIManager.
    /// </summary>
    private void click_InBtn()
    {
        ClickAnim(InBtn);
        UIManager.Instance.PushPanel(UIPanelType.InWESPanel);
    }

    private void click_FeeBtn()
    {
        ClickAnim(FeeBtn);
        UIManager.Instance.PushPanel(UIPanelType.FeeRecordPanel);
    }

    private void click_OutBtn()
    {
        ClickAnim(OutBtn);
        UIManager.Instance.PushPanel(UIPanelType.OutWESPanel);
    }

    /// <summary>
    /// The back listener is added here rather than in Awake; Start runs once per component, so it
    /// is added only once.
    /// </summary>
    private void Start()
    {
        backBtn.onClick.AddListener(click_BackBtn);
    }

    private void OnEnable()
    {
        // Shows the stored balance string, unrounded, until a fresh SetWESVa arrives.
        WESText.text = PlayerInfoStatus.userinfo.Wes;
        // Resetting the counter makes the first GetWesRecord after reopening size the content to
        // 1200 again.
        page = 1;
        HideRows();
    }

    private void OnDisable()
    {
        // The fee notice stays hidden until the next SetFeeBtn shows it.
        FeeBg.gameObject.SetActive(false);
        FeeBg.transform.Find("Text").GetComponent<Text>().text = "0";
    }

    /// <summary>
    /// Deactivates every child except the first, so rows from the previous opening disappear but
    /// stay in the hierarchy, and new rows are added after them.
    /// </summary>
    private void HideRows()
    {
        // Starting at 1 leaves child 0 in whatever state it already has.
        for (int i=1;i< itemParent.childCount;i++)
        {
            itemParent.GetChild(i).gameObject.SetActive(false);
        }
    }


    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }


    /// <summary>
    /// OnEnter and OnResume show the panel and slide the header in; OnPause and OnExit slide it
    /// out.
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

    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    private void playBack()
    {
        // Schedules this component's method named active to run after Duration seconds, while the
        // header slides up to y 110.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
}

/// <summary>
/// Plain holder for one transfer record; WESRecord fills every field with a string converted from
/// the JSON response.
/// </summary>
public class RecordList
{
    //转账数量
    public string amout;
    //时间
    public string createtime;
    public string id;
    public string touser;
    public string fromuser;
    public string type;
    public string toAddress;
    public string status;
    public string tousername;
    public string fromusername;

    /// <summary>
    /// Filled from the response key shenhe; GetWesRecord reads it only for type 1.
    /// </summary>
    public string shehe;
}
