/*
 * Shows a QR code texture and an address string, each pushed in by its own bound event, plus the
 * player's Mwes value read on every enable. The copy button puts the address text on the
 * clipboard. The save button converts the displayed texture to a Texture2D and hands it to an
 * Android save helper. The top bar slides in or out with the lifecycle hooks.
 */
using UnityEngine;
using UnityEngine.UI;

public class InMWESPanel: UIBase {

    private RectTransform upBg;
    private Button backBtn;
    private Text AddressText;
    private Text numText;
    private RawImage twoCode;
    private Button CopyBtn;
    private Button SaveBtn;
    string codeImg=string.Empty;
    void Awake() {

        Bind(PanelEvent.GetTMEWES, PanelEvent.GetTMEWESStr, PanelEvent.GetTMEWESImg);

        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        AddressText=transform.Find("Bg/Content/TextBg/Text").GetComponent<Text>();
        numText=transform.Find("Bg/Content/HeadBg/nameBg/Text").GetComponent<Text>();
        twoCode=transform.Find("Bg/Content/codeBg/twoCode").GetComponent<RawImage>();
        CopyBtn=transform.Find("Bg/Content/CopyBtn").GetComponent<Button>();
        SaveBtn=transform.Find("Bg/Content/SaveBtn").GetComponent<Button>();
        CopyBtn.onClick.AddListener(click_CopyBtn);
        SaveBtn.onClick.AddListener(click_SaveBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }
     public override void Execute(int eventCode, object message) {
        switch (eventCode)
        {
            case PanelEvent.GetTMEWES:
            // The as cast yields null for a message that is not a Texture, which clears the image.
            twoCode.texture=message as Texture;
            break;
            case PanelEvent.GetTMEWESStr:
            AddressText.text=message.ToString();
            break;
            case PanelEvent.GetTMEWESImg:
            codeImg=message.ToString();
            break;
        }
        
    }
    void OnEnable()
    {
        // Refreshed on each enable, so a changed value appears the next time the panel opens.
        numText.text=PlayerInfoStatus.userinfo.Mwes;
    }
     void click_CopyBtn()
    {   
        ClickAnim(CopyBtn);
        GameTool.Button_AnimScale(CopyBtn);
         Dispatch(AreaCode.AUDIO, AudioEvent.Play_Fx, "Button_01");
        // Copies whatever the address label currently shows, which is its default text if
        // GetTMEWESStr has not arrived.
        GameTool.CopyToClipboard(AddressText.text);
    }
    void click_SaveBtn()
    {
        ClickAnim(SaveBtn);
        GameTool.Button_AnimScale(SaveBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.Play_Fx, "Button_01");
        // The confirmation is dispatched before the conversion and save run.
        Dispatch(AreaCode.UI, AlertEvent.Alert, "二维码已保存");
       Texture2D tex=GameTool.TextureToTexture2D(twoCode.texture);
       GameTool.save_img_android(tex);
    } 
     void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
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
    //播放窗体的动画
    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }
    private void playBack()
    {
        // Schedules the method named active after Duration seconds while the top bar moves to y
        // 110.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg,new Vector3(0,110,0));
    }
}
