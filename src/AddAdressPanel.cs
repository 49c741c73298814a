/*
 * A form panel that collects a name and an address and forwards them to the WWW area as an
 * add-address request. Both input fields are cleared each time the panel is enabled, and an empty
 * field stops the send with a prompt instead. Entering or resuming slides the top bar into place,
 * while pausing or exiting slides it up and schedules the inherited active call after Duration.
 */
using UnityEngine;
using UnityEngine.UI;
public class AddAdressPanel : UIBase {

    private InputField nameInput;
    private InputField addressInput;
    private Text nameText;
    private Text addressText;
    private Button sureBtn;
    private Button backBtn;
    private RectTransform upBg;
    /// <summary>
    /// Reused on every submit: index 0 holds the name and index 1 the address, the order
    /// AddAddressWWW reads them in.
    /// </summary>
    private string[] list = new string[2];
    private void Awake()
    {
        nameInput = transform.Find("NameInput").GetComponent<InputField>();
        addressInput = transform.Find("AdressInput").GetComponent<InputField>();
        nameText = transform.Find("NameInput/Text").GetComponent<Text>();
        addressText = transform.Find("AdressInput/Text").GetComponent<Text>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        sureBtn = transform.Find("SureBtn").GetComponent<Button>();
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        sureBtn.onClick.AddListener(click_sureBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }

    private void OnEnable()
    {
        nameInput.text = string.Empty;
        addressInput.text = string.Empty;
    }
    

    private void click_sureBtn()
    {
        if (string.IsNullOrEmpty(nameInput.text) || string.IsNullOrEmpty(addressInput.text))
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "昵称或节点地址不能为空！");
            return;
        }
        list[0] = nameInput.text;
        list[1] = addressInput.text; 
        // AddAddressWWW pops this panel and reloads the address list once the add is answered.
        Dispatch(AreaCode.WWW, WWWEvent.AddAddress, list);

    }


    private void click_BackBtn()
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
    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));

    }

    private void playBack()
    {
        // The inherited active method runs Duration seconds later, giving the bar's 110-unit
        // upward slide time to play first.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0,110,0));

    }
}
