/*
 * Voucher exchange screen with two views: a binding form with ID and password, and an exchange
 * view showing the bound ID and the voucher balance. ShowBindInfo and ShowDuihuanInfo messages
 * decide which view is scaled in, and setDuihuanInfo keeps the balance for later checks. The bind
 * form sends SetBindInfo. The exchange pop-up box checks the typed amount against the stored
 * balance before sending ConfirmDuihuan. Update runs every frame and cuts the amount input at any
 * decimal point.
 */
using UnityEngine;
using UnityEngine.UI;

public class DuihuanQuanPanel : UIBase
{
    private RectTransform upBg;
    private Button closeBtn;

    private Button sureBtn;
    private InputField idField;
    private InputField passwordField;

    //已绑定
    private Text idText;
    private Text neiliQuanText;
    private Button duihuanBtn;
    private string duihuanquanCount = "0";//从服务器获取的内力券数量
    private string duihuanCount = "0";//兑换输入框输入的内力券数量
    private string id;
    private string password;
    /// <summary>
    /// Taken from the last ShowBindInfo message and sent with the next bind. DuihuanWWW
    /// sets it to 1 when the balance request fails.
    /// </summary>
    private int rebind = 0;

    private RectTransform bindBg;
    private RectTransform duihuanBg;

    private RectTransform duihuangKuang;
    private InputField duihuanField;
    private Button duihuanSureBtn;
    private Button duihuanCloseBtn;

    private void Awake()
    {
        Bind(UIEvent.ShowBindInfo, UIEvent.ShowDuihuanInfo);
        upBg = (RectTransform)transform.Find("UpBg");
        bindBg = (RectTransform)transform.Find("Bg/BindIdentityBg");
        duihuanBg = (RectTransform)transform.Find("Bg/DuihuanBg");
        duihuangKuang = (RectTransform)transform.Find("duihuanKuang");
        duihuanField = transform.Find("duihuanKuang/bg/duihuanField").GetComponent<InputField>();
        closeBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        sureBtn = transform.Find("Bg/BindIdentityBg/SureBtn").GetComponent<Button>();
        idField = transform.Find("Bg/BindIdentityBg/IDField").GetComponent<InputField>();
        passwordField = transform.Find("Bg/BindIdentityBg/PasswordField").GetComponent<InputField>();
        idText = transform.Find("Bg/DuihuanBg/IDText").GetComponent<Text>();
        neiliQuanText = transform.Find("Bg/DuihuanBg/NeiliText").GetComponent<Text>();
        duihuanBtn = transform.Find("Bg/DuihuanBg/SureBtn").GetComponent<Button>();
        duihuanSureBtn = transform.Find("duihuanKuang/bg/SureBtn").GetComponent<Button>();
        duihuanCloseBtn = transform.Find("duihuanKuang/bg/CloseBtn").GetComponent<Button>();
    }

    private void Start()
    {
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.ShowBindInfo:
                setBindInfo((DuihuamqianModel)message);
                break;
            case UIEvent.ShowDuihuanInfo:
                setDuihuanInfo((DuihuamqianModel)message);
                break;
        }
    }

    void addListener()
    {
        closeBtn.onClick.AddListener(click_CloseBtn);
        sureBtn.onClick.AddListener(clcik_SureBtn);
        duihuanBtn.onClick.AddListener(click_DuihuanBtn);
        duihuanSureBtn.onClick.AddListener(click_DuihuanSureBtn);
        duihuanCloseBtn.onClick.AddListener(click_DuihuanCloseBtn);
    }

    void removeListener()
    {
        closeBtn.onClick.RemoveListener(click_CloseBtn);
        sureBtn.onClick.RemoveListener(clcik_SureBtn);
        duihuanBtn.onClick.RemoveListener(click_DuihuanBtn);
        duihuanSureBtn.onClick.RemoveListener(click_DuihuanSureBtn);
        duihuanCloseBtn.onClick.RemoveListener(click_DuihuanCloseBtn);
    }

    private void Update()
    {
        // Keeps duihuanCount equal to the field text every frame; input of 12.5 is cut to 12 at
        // the next frame.
        duihuanCount = duihuanField.text;
        if (duihuanCount.Contains("."))
        {
            int index = duihuanCount.IndexOf(".");
            duihuanField.text = duihuanCount.Substring(0, index);
            duihuanCount = duihuanField.text;
        }
    }

    private void OnEnable()
    {
        // Each activation starts with the amount box shrunk and empty, so no earlier amount
        // carries over.
        GameTool.Panel_AnimScale(duihuangKuang, false);
        duihuanField.text = string.Empty;
    }

    void clcik_SureBtn()
    {
        ClickAnim(sureBtn);
        DuihuamqianModel model = new DuihuamqianModel();
        model.ID = idField.text;
        model.Password = passwordField.text;
        model.Rebind = rebind;
        // ID and password must both be non-empty; otherwise a prompt is shown and nothing is sent.
        if (model.ID == string.Empty || model.ID == null || model.Password == string.Empty || model.Password == null)
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "绑定信息输入不完整，请仔细填写！");
            return;
        }
        Dispatch(AreaCode.WWW, WWWEvent.SetBindInfo, model);
    }

    void click_CloseBtn()
    {
        ClickAnim(closeBtn);
        UIManager.Instance.PopPanel();
    }

    void click_DuihuanBtn()
    {
        ClickAnim(duihuanBtn);
        GameTool.Panel_AnimScale(duihuangKuang, true);
    }

    void click_DuihuanSureBtn()
    {
        ClickAnim(duihuanSureBtn);

        if (duihuanField.text == string.Empty)
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "请输入你需要兑换的内力券数量！");
            return;
        }
        if (!duihuanCount.Contains("."))
        {
            int duihuanCount_I;//兑换数量
            // TryParse leaves 0 for text that is not an integer, so such text falls into the zero
            // check below together with an input of 0.
            int.TryParse(duihuanCount, out duihuanCount_I);
            int duihuanquanCount_I;//拥有数量
            // The balance is the server's string; if it is not a whole number it parses as 0, and
            // every positive amount is then refused as too large.
            int.TryParse(duihuanquanCount, out duihuanquanCount_I);
            if (duihuanCount_I == 0)
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "请输入正确的兑换数量！");
                return;
            }
            // For example, with a balance of 10, an input of 4 sends 4 and then shrinks and clears
            // the box. An input of 12 shows the not-enough prompt and leaves the box open.
            if (duihuanCount_I <= duihuanquanCount_I)
            {
                Dispatch(AreaCode.WWW, WWWEvent.ConfirmDuihuan, int.Parse(duihuanCount));
                GameTool.Panel_AnimScale(duihuangKuang, false);
                duihuanField.text = string.Empty;
            }
            else
            {
                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "您的内力券不足，请重新输入！");
            }
        }
        else
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "只能输入整数兑换，请重新输入！");
        }
    }

    void click_DuihuanCloseBtn()
    {
        ClickAnim(duihuanCloseBtn);
        GameTool.Panel_AnimScale(duihuangKuang, false);
    }

    void setBindInfo(DuihuamqianModel message)
    {
        GameTool.Panel_AnimScale(bindBg, true);
        GameTool.Panel_AnimScale(duihuanBg, false);
        rebind = message.Rebind;
        // State 0 clears the form for a first bind. State 1 shows the bound ID locked and asks
        // only for a new password. Any other value leaves the fields as they were.
        switch (message.State)
        {
            case 0:
                idField.text = string.Empty;
                passwordField.text = string.Empty;
                idField.enabled = true;
                break;
            case 1:
                idField.text = message.ID;
                passwordField.text = string.Empty;
                idField.enabled = false;
                break;
        }
    }

    void setDuihuanInfo(DuihuamqianModel model)
    {
        GameTool.Panel_AnimScale(bindBg, false);
        GameTool.Panel_AnimScale(duihuanBg, true);
        // Kept for the balance check in click_DuihuanSureBtn.
        duihuanquanCount = model.Duihuanquan;
        id = model.ID;
        idText.text = "ID：" + model.ID;
        neiliQuanText.text = "内力券：" + model.Duihuanquan;
    }


    //行为接口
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
        // active runs after Duration, while the top bar slides up and both views shrink.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        GameTool.Panel_AnimScale(bindBg, false);
        GameTool.Panel_AnimScale(duihuanBg, false);
    }
}
