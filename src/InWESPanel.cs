/*
 * Shows the player's Wes value, an address and its QR image, and lets the user copy the address,
 * save the picture or go back. The address and image are filled in through Execute whenever
 * GetWESStr, GetWES or GetWESImg events arrive. Until then the widgets keep their previous
 * contents.
 */
using UnityEngine;
using UnityEngine.UI;

public class InWESPanel : UIBase
{

    RectTransform upBg;
    Button backBtn;
    Text AddressText;
    Text numText;
    RawImage twoCode;
    Button CopyBtn;
    Button SaveBtn;
    string codeImg = string.Empty;

    void Awake()
    {
        Bind(PanelEvent.GetWES, PanelEvent.GetWESStr, PanelEvent.GetWESImg);

        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        AddressText = transform.Find("Bg/Content/TextBg/Text").GetComponent<Text>();
        numText = transform.Find("Bg/Content/HeadBg/nameBg/Text").GetComponent<Text>();
        twoCode = transform.Find("Bg/Content/codeBg/twoCode").GetComponent<RawImage>();
        CopyBtn = transform.Find("Bg/Content/CopyBtn").GetComponent<Button>();
        SaveBtn = transform.Find("Bg/Content/SaveBtn").GetComponent<Button>();

        //addlistener
        CopyBtn.onClick.AddListener(click_CopyBtn);
        SaveBtn.onClick.AddListener(click_SaveBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }

    public override void Execute(int eventCode, object message)
    {

        switch (eventCode)
        {
           case PanelEvent.GetWES:
                // A message that is not a Texture becomes null here and clears the image.
                twoCode.texture = message as Texture;
                break;
           case PanelEvent.GetWESStr:
                AddressText.text = message.ToString();
                break;
		   case PanelEvent.GetWESImg:
                // Only the image address is stored; the picture on screen comes from the GetWES
                // texture.
                codeImg = message.ToString();
                break;
        }
    }

    private void OnEnable()
    {
        // This is refreshed on every enable, so it reflects userinfo.Wes at the moment the panel
        // is shown.
        numText.text = PlayerInfoStatus.userinfo.Wes;
    }
    #region 事件按钮监听
    void click_CopyBtn()
    {
		
        ClickAnim(CopyBtn);
        GameTool.Button_AnimScale(CopyBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.Play_Fx, "Button_01");

        // This copies whatever the text currently shows, so before GetWESStr arrives it copies the
        // prefab's text.
        GameTool.CopyToClipboard(AddressText.text);
    }
    void click_SaveBtn()
    {
		
        ClickAnim(SaveBtn);
        GameTool.Button_AnimScale(SaveBtn);
        Dispatch(AreaCode.AUDIO, AudioEvent.Play_Fx, "Button_01");
        // The alert is dispatched before the save call, so it appears whether or not saving
        // succeeds.
        Dispatch(AreaCode.UI, AlertEvent.Alert, "二维码已保存");
        // The RawImage texture is converted first because the save helper takes a Texture2D.
        Texture2D tex = GameTool.TextureToTexture2D(twoCode.texture);
        GameTool.save_img_android(tex);
    }
    void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
    #endregion

    #region 界面出场动画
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
        // Invoke calls this component's method named active Duration seconds later, while the
        // header moves toward (0, 110, 0).
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0,110, 0));
    }
    #endregion

}
