/*
 * Shows the user's mwes token record list and balance. Awake binds the panel to
 * UIEvent.GetMWesRecord, and Execute passes each received List<RecordList> to GetMWesRecord. That
 * method adds one RecordPanel row per record under the scroll content and grows the content height
 * by 1200 per call. A list of ten or more records renders ten rows plus a LoadMorePanel row, whose
 * click renders the rest the same way. OnEnable shows the balance, resets the page counter and
 * hides earlier rows, and the UIBase overrides slide the top bar in and out.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Token history screen. Pages of records arrive through UIEvent.GetMWesRecord and are appended under
/// the scroll content. Rows are never destroyed here, only hidden again on re-entry.
/// </summary>
public class MWESPanel : UIBase {
    /// <summary>
    /// Top bar moved by playForward and playBack: y 0 when shown, y 110 when leaving.
    /// </summary>
    private RectTransform upBg;
    private Button backBtn;
    private Button InBtn;
    private Text MWESText;
    private Transform itemParent;
    /// <summary>
    /// contentRec and itemParent point at the same Content object: one is resized, the other
    /// receives the rows.
    /// </summary>
    private RectTransform contentRec;
    /// <summary>
    /// Page counter for the content height. GetMWesRecord reads it and then increments it, and
    /// OnEnable puts it back to 1.
    /// </summary>
    private int page=1;

    private void Awake() {
        // Subscribes to UIEvent.GetMWesRecord so that Execute receives the record lists.
        Bind(UIEvent.GetMWesRecord);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        InBtn= transform.Find("Bg/Content/DownBtn/InBtn").GetComponent<Button>();
        MWESText= transform.Find("Bg/Content/HeadBg/nameBg/Text").GetComponent<Text>();
        contentRec= transform.Find("Bg/Content/Panel/ScrollVie/Viewport/Content").GetComponent<RectTransform>();
        itemParent = transform.Find("Bg/Content/Panel/ScrollVie/Viewport/Content");
    }

    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case UIEvent.GetMWesRecord:
                // A message that isn't a List<RecordList> makes this cast throw
                // InvalidCastException.
                GetMWesRecord((List<RecordList>)message);
                break;
            default:
                break;
        }
    }
    private void GetMWesRecord(List<RecordList> list) {
        // Post-increment: the height uses the current page, then page advances. After OnEnable the
        // first call sets 1200 and the next 2400, so every call, including one per load-more
        // click, adds 1200 whatever its row count.
        contentRec.sizeDelta = new Vector2(0, page++ * 1200);
        // Fewer than ten records render in full with no load-more row. Ten or more go to the else
        // branch, and exactly ten still adds a load-more row whose click passes an empty list,
        // which only grows the height by another step.
        if (list.Count<10)
        {
            for (int i = 0; i < list.Count; i++)
            {
                GameObject go = Instantiate(Resources.Load("UI/Item/RecordPanel") as GameObject);
                go.transform.SetParent(itemParent, false);
                string NewToAdd = string.Empty;
                // Keeps the first five characters (j below 5) and the last five (j above Length -
                // 6). For "ABCDEFGHIJKL" (12 characters), j 0–4 gives "ABCDE" and j 7–11 gives
                // "HIJKL". An address of ten or fewer characters is kept whole, because every
                // index passes one of the two tests.
                for (int j = 0; j < list[i].toAddress.Length; j++)
                {
                    if (j < 5 || j > list[i].toAddress.Length - 6)
                    {
                        NewToAdd += list[i].toAddress[j];
                    }
                    
                }
                // Insert at index 5 needs at least five characters, so a shorter address (a record
                // without one) is kept as it is. The example above becomes "ABCDE*****HIJKL".
                string res= NewToAdd.Length < 5 ? NewToAdd : NewToAdd.Insert(5, "*****");
                // Type "3" splits on status. Status "1" shows as incoming: sender's nickname, plus
                // sign, blue text and the inwes icon. Any other status shows as outgoing:
                // receiver's nickname, minus sign, the cyan Color32 and the outwes icon.
                if (list[i].type.Equals("3")) {
                    if (list[i].status.Equals("1"))
                    {
                        go.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                        go.transform.Find("Text1").GetComponent<Text>().text = "通证互转 "+ list[i].fromusername;
                        go.transform.Find("Text3").GetComponent<Text>().text ="+"+ list[i].amout;
                        go.transform.Find("Text3").GetComponent<Text>().color =Color.blue;

                    }
                    else
                    {
                        go.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                        go.transform.Find("Text1").GetComponent<Text>().text = "通证互转 " + list[i].tousername;
                        go.transform.Find("Text3").GetComponent<Text>().text = "-" + list[i].amout;
                        go.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                    }
               
                }
                else if (list[i].type.Equals("4"))
                {
                    // Type "4" is always shown as outgoing, with a fixed label and no nickname.
                    go.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                    go.transform.Find("Text1").GetComponent<Text>().text = "购买秘籍";
                    go.transform.Find("Text3").GetComponent<Text>().text = "-" + list[i].amout;
                    go.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                }
                else
                {
                    // Every other type value falls back to an incoming row with a fixed label.
                    go.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                    go.transform.Find("Text1").GetComponent<Text>().text ="转入";
                    go.transform.Find("Text3").GetComponent<Text>().text = "+"+list[i].amout;
                    go.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                }
             
                // createtime is shown exactly as the server sent it, unformatted.
                go.transform.Find("Text2").GetComponent<Text>().text = list[i].createtime;
               
            }
        }
        else
        {
                // Only the first ten records become rows here; the rest wait for the load-more
                // click.
                for (int i = 0; i < 10; i++)
                {
                    GameObject go = Instantiate(Resources.Load("UI/Item/RecordPanel") as GameObject);
                    go.transform.SetParent(itemParent, false);
                    // Rows are built exactly as in the branch above, so a change to one branch has
                    // to be mirrored in the other.
                    string NewToAdd = string.Empty;
                    for (int j = 0; j < list[i].toAddress.Length; j++)
                    {
                        if (j < 5 || j > list[i].toAddress.Length - 6)
                        {
                            NewToAdd += list[i].toAddress[j];
                        }

                    }
                    string res = NewToAdd.Length < 5 ? NewToAdd : NewToAdd.Insert(5, "*****");
                    if (list[i].type.Equals("3"))
                    {
                        if (list[i].status.Equals("1"))
                        {
                            go.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                            go.transform.Find("Text1").GetComponent<Text>().text = "通证互转 " + list[i].fromusername;
                            go.transform.Find("Text3").GetComponent<Text>().text = "+" + list[i].amout;
                            go.transform.Find("Text3").GetComponent<Text>().color = Color.blue;

                        }
                        else
                        {
                            go.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                            go.transform.Find("Text1").GetComponent<Text>().text = "通证互转 " + list[i].tousername;
                            go.transform.Find("Text3").GetComponent<Text>().text = "-" + list[i].amout;
                            go.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                        }

                    }
                    else if (list[i].type.Equals("4"))
                    {
                        go.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/outwes") as Texture;
                        go.transform.Find("Text1").GetComponent<Text>().text = "购买秘籍";
                        go.transform.Find("Text3").GetComponent<Text>().text = "-" + list[i].amout;
                        go.transform.Find("Text3").GetComponent<Text>().color = new Color32(36, 220, 254, 255);
                    }
                    else
                    {
                        go.transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("UI/Icon/inwes") as Texture;
                        go.transform.Find("Text1").GetComponent<Text>().text = "转入";
                        go.transform.Find("Text3").GetComponent<Text>().text = "+" + list[i].amout;
                        go.transform.Find("Text3").GetComponent<Text>().color = Color.blue;
                    }

                    go.transform.Find("Text2").GetComponent<Text>().text = list[i].createtime;

                }
                // SetParent places the load-more row as the last child, after this page's rows.
                // Later rows are appended after it, so it stays between pages.
                GameObject gom = Instantiate(Resources.Load("UI/Item/LoadMorePanel") as GameObject);
                gom.transform.SetParent(itemParent, false);
                // For 23 records this is GetRange(10, 13). A click renders 10 of those plus a new
                // load-more row, whose click renders the last 3.
                var newlist = list.GetRange(10, list.Count - 10);
                // The lambda captures this page's remainder. The row's one click renders its next
                // ten, recursing until a page has fewer than ten.
                gom.transform.Find("Text").GetComponent<Button>().onClick.AddListener(() =>
                {
                    gom.transform.Find("Text").GetComponent<Text>().color = Color.white;
                    // Disabling the Button component, not the object, keeps the row visible but
                    // stops a second click from rendering the same records again.
                    gom.transform.Find("Text").GetComponent<Button>().enabled = false;
                    GetMWesRecord(newlist);
                });
        }
    }
    private void Start()
    {
        // Listeners are added once in Start, not in OnEnable, so re-entering the panel doesn't
        // stack them.
        backBtn.onClick.AddListener(click_BackBtn);
        InBtn.onClick.AddListener(click_InBtn);

    }
    private void OnEnable()
    {
        // Reads the cached balance string from PlayerInfoStatus.userinfo each time the panel is
        // shown.
        MWESText.text = PlayerInfoStatus.userinfo.Mwes;
        page = 1;
        HideRows();
    }
    private void HideRows()
    {
        // Starts at index 1, so the content's first child stays active. All later rows, including
        // load-more rows, are hidden but kept, and new rows are appended after them.
        for (int i = 1; i < itemParent.childCount; i++)
        {
            itemParent.GetChild(i).gameObject.SetActive(false);
        }
    }
    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
    private void click_InBtn()
    {
        ClickAnim(InBtn);
        UIManager.Instance.PushPanel(UIPanelType.InMWESPanel);
    }
    /// <summary>
    /// Enter and resume slide the top bar in; pause and exit slide it out.
    /// </summary>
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
    private void playForward() {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }
    private void playBack() {
        // Invoke schedules the method named "active" to run after Duration, while the top bar
        // moves up to y 110.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
}
