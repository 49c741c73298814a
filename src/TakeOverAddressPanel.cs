/*
 * Form panel for a shipping address. An AddressGet sent with UIEvent.EditAddress fills the name,
 * phone and hidden id. The confirm button packs the inputs back into an AddressGet and dispatches
 * it to the WWW area as WWWEvent.TakeOverAddress. The id travels through the Textid label, and an
 * empty id means no id field reaches the server. OnEnable clears name, phone and id on each
 * activation, while the three address fields keep their last text.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 专享地址面板
/// </summary>
public class TakeOverAddressPanel : UIBase
{

    // UI======================================================
    private RectTransform upBg;
    private Button backBtn;

    private Button SureBtn;

    private InputField NameInput;
    private InputField PhoneInput;
    private InputField AddressInput1;
    private InputField AddressInput2;
    private InputField AddressInput3;

    /// <summary>
    /// The user does not edit this label. It carries the id from EditAddress to click_SureBtn.
    /// </summary>
    private Text Textid;

    private void Awake()
    {
        Bind(UIEvent.EditAddress);

        //background
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();

        NameInput = transform.Find("NameInput").GetComponent<InputField>();
        PhoneInput = transform.Find("PhoneInput").GetComponent<InputField>();
        AddressInput1 = transform.Find("AddressInput1").GetComponent<InputField>();
        AddressInput2 = transform.Find("AddressInput2").GetComponent<InputField>();
        AddressInput3 = transform.Find("AddressInput3").GetComponent<InputField>();
        SureBtn = transform.Find("SureBtn").GetComponent<Button>();
        Textid = transform.Find("Textid").GetComponent<Text>();
        backBtn.onClick.AddListener(click_BackBtn);
        SureBtn.onClick.AddListener(click_SureBtn);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.EditAddress:
                EditAddress(message as AddressGet);
                break;
        }
    }


    private void click_SureBtn()
    {
        AddressGet model = new AddressGet();
        model.name = NameInput.text;
        model.phonenum = PhoneInput.text;
        // The three address parts are joined with fixed separators between them, so inputs A, B
        // and C become A省B市C.
        model.address = AddressInput1.text + "省" + AddressInput2.text + "市" + AddressInput3.text;
        model.id = Textid.text;
        Dispatch(AreaCode.WWW, WWWEvent.TakeOverAddress, model);
    }

    /// <summary>
    /// 输入地址
    /// </summary>
    private void EditAddress(AddressGet info)
    {
        // Only name, phone and id are filled here, and the address inputs keep whatever they held.
        NameInput.text = info.name;
        PhoneInput.text = info.phonenum;
        Textid.text = info.id;
    }

    /// <summary>
    /// Runs on every activation, including the one from playForward, so values set by EditAddress
    /// before the panel becomes active are wiped here.
    /// </summary>
    void OnEnable()
    {
        NameInput.text = string.Empty;
        PhoneInput.text = string.Empty;
        Textid.text = string.Empty;
    }

    // UI_Listener======================================================

    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }


    #region 基本动画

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
        Invoke("active", Duration);
        // Slides the top bar up by 110 units while the delayed active call is pending.
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
    #endregion
}
