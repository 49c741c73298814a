/*
 * Shows a panel that either collects a delivery address for an order or displays one already
 * saved, depending on the order's state. An IsDeliveGoods event stores the order id and picks
 * which sub-panel is visible, and a later SetDeliverInfo event fills the read-only texts. The
 * confirm button packs the three input fields and the stored order id into a DeliverGoodsModel and
 * sends it to the WWW area, or shows a prompt if a field is empty. The lifecycle hooks slide the
 * header in on enter or resume and out on pause or exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeliverGoodsPanel : UIBase
{
    private RectTransform upBg;
    private GameObject setBg;
    private GameObject getBg;
    private InputField nameField;
    private InputField phoneField;
    private InputField addressField;
    private Text infoText_Get;
    private Button sureBtn;
    private Button backBtn;
    private Text nameText;
    private Text phoneText;
    private Text addressText;
    /// <summary>
    /// Only the IsDeliveGoods event sets this, so a confirm click before that event sends the int
    /// default of 0.
    /// </summary>
    private int ordersId;

    private void Awake()
    {
        // IsDeliveGoods carries the order's id and IsDelive flag. SetDeliverInfo carries the fetched
        // address.
        Bind(UIEvent.IsDeliveGoods, UIEvent.SetDeliverInfo);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        setBg = transform.Find("SetBg").gameObject;
        getBg = transform.Find("GetBg").gameObject;
        sureBtn = transform.Find("SetBg/SureBtn").GetComponent<Button>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        nameField = transform.Find("SetBg/NameField").GetComponent<InputField>();
        phoneField = transform.Find("SetBg/PhoneField").GetComponent<InputField>();
        // The lookup paths must match the child object names exactly, including the "Adress"
        // spelling.
        addressField = transform.Find("SetBg/AdressField").GetComponent<InputField>();
        nameText = transform.Find("GetBg/Name").GetComponent<Text>();
        phoneText = transform.Find("GetBg/Phone").GetComponent<Text>();
        addressText = transform.Find("GetBg/Adress").GetComponent<Text>();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.IsDeliveGoods:
                DeliverGoodsModel model = (DeliverGoodsModel)message;
                ordersId = model.OrdersId;
                // Only a value of 0 opens the input form, and any other value shows the display;
                // the display texts stay as they were until a SetDeliverInfo event arrives.
                if (model.IsDelive == 0)
                {
                    getBg.SetActive(false);
                    setBg.SetActive(true);
                }
                else
                {
                    setBg.SetActive(false);
                    getBg.SetActive(true);
                }
                break;
            case UIEvent.SetDeliverInfo:
                setDeliverInfo((DeliverGoodsModel)message);
                break;
            default:
                break;
        }
    }

    private void Start()
    {
        addListener();
    }

    private void setDeliverInfo(DeliverGoodsModel model)
    {
        nameText.text = model.UserName;
        phoneText.text = model.PhoneNum;
        addressText.text = model.Adress;
    }

    private void addListener()
    {
        sureBtn.onClick.AddListener(click_SureBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }

    private void removeListener()
    {
        sureBtn.onClick.RemoveListener(click_SureBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    private void click_SureBtn()
    {
        ClickAnim(sureBtn);
        DeliverGoodsModel model = new DeliverGoodsModel();
        model.OrdersId = ordersId;
        string userName = nameField.text;
        model.UserName = userName;
        string phoneNum = phoneField.text;
        model.PhoneNum = phoneNum;
        string address = addressField.text;
        model.Adress = address;
        // The fields are compared only with the empty string, so input made only of spaces counts
        // as filled.
        if (userName != string.Empty && phoneNum != string.Empty && address != string.Empty)
        {
            // DeliverGoodsWWW handles this event, posts the address and pops this panel when the
            // server reports status 1.
            Dispatch(AreaCode.WWW, WWWEvent.SetDeliverGoodsInfo, model);
        }
        else
        {
            Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "请填写完整信息！");
        }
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
        // The header's target position is y 0 when shown; playBack moves it to y 110.
        GameTool.Rect_AnimMove(upBg, new Vector3(0f, 0f, 0f));
    }

    private void playBack()
    {
        GameTool.Rect_AnimMove(upBg, new Vector3(0f, 110f, 0f));
        // Invoke looks the method up by its string name after Duration seconds, so renaming that
        // method is not caught by the compiler.
        Invoke("active", Duration);
    }
}
