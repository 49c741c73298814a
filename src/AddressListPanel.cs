/*
 * A panel listing the user's saved addresses as toggle rows and sending the chosen one together
 * with an order id. It handles two events. UIEvent.GetAddressList rebuilds the rows from a list of
 * AddressGet. UIEvent.GetGoodsId stores the order id and type in two text fields. Confirming
 * dispatches [id, address id, type] to the WWW area. Adding opens TakeOverAddressPanel, and
 * editing opens the same panel and sends it the row's data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 收货地址界面
/// </summary>
public class AddressListPanel : UIBase
{

  
    private RectTransform upBg;
    private Button backBtn;
    private ToggleGroup tgroup;
    private Transform itemParent;
    private Button AddBtn;
    private Text IdText;
    private Text TypeText;
    private Button SureBtn;
    private void Awake()
    {
        Bind(new int[] {UIEvent.GetAddressList, UIEvent.GetGoodsId});
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        tgroup = transform.Find("ImageBg/ScrollView/Viewport/Content").GetComponent<ToggleGroup>();
        itemParent = transform.Find("ImageBg/ScrollView/Viewport/Content");
        AddBtn = transform.Find("AddBtn").GetComponent<Button>();
        IdText = transform.Find("Textid").GetComponent<Text>();
        TypeText = transform.Find("TypeText").GetComponent<Text>();
        SureBtn = transform.Find("SureBtn").GetComponent<Button>();

        backBtn.onClick.AddListener(click_BackBtn);
        AddBtn.onClick.AddListener(click_AddBtn);
        SureBtn.onClick.AddListener(click_SureBtn);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.GetAddressList:
                AddAdressList(message as List<AddressGet>);
                break;
            case UIEvent.GetGoodsId:
                // Expects at least two strings: index 0 goes to IdText and index 1 to TypeText.
                string [] str = message as string[];
                IdText.text = str[0];
                TypeText.text= str[1];
                break;
        }
    }

    private void OnEnable()
    {
      

    }

    private void Update()
    {
      
    }
    /// <summary>
    /// Builds [order id, selected address id, type] for SendGoodsWWW. This order matches
    /// the form fields AddressListWWW posts.
    /// </summary>
    private void click_SureBtn()
    {
        string[] a = new string[3];
        a[0] = IdText.text;
      
        // ActiveToggles yields only toggles that are on, and the address id is read from the
        // sibling Text child of that toggle's row; if several were on, the last one found would
        // win.
        foreach (var item in tgroup.ActiveToggles())
        {
            if (item.isOn)
            {
                a[1]= item.transform.parent.transform.Find("Text").GetComponent<Text>().text;
               
            }
        }

        a[2] = TypeText.text;

        Dispatch(AreaCode.WWW,WWWEvent.SendGoodsWWW, a);
      

    }
    private void click_AddBtn()
    {

        ClickAnim(AddBtn);
        UIManager.Instance.PushPanel(UIPanelType.TakeOverAddressPanel);
        
    }
    /// <summary>
    /// 地址列表
    /// </summary>
    private void AddAdressList(List<AddressGet> dict)
    {
        // Earlier rows are only deactivated, not destroyed, so every call adds fresh row objects
        // under the same parent.
        HideRows();
        if (dict.Count > 0)
        {
           
            for (int i = 0; i < dict.Count; i++)
            {
                // Each row is a new instance of the UI/Item/AddressBg prefab from Resources,
                // parented with worldPositionStays false so it keeps its local layout inside the
                // scroll content.
                GameObject addressGameObject = Instantiate(Resources.Load("UI/Item/AddressBg") as GameObject);
                addressGameObject.transform.SetParent(itemParent, false);
                addressGameObject.transform.Find("NameText").GetComponent<Text>().text = dict[i].name;
                addressGameObject.transform.Find("PhoneText").GetComponent<Text>().text = dict[i].phonenum;
                addressGameObject.transform.Find("AdressText").GetComponent<Text>().text = dict[i].address;
                addressGameObject.transform.Find("Text").GetComponent<Text>().text= dict[i].id;
                // Joining the shared group keeps at most one row's toggle on at a time.
                addressGameObject.transform.Find("Toggle").GetComponent<Toggle>().group = tgroup;
                // A per-row copy captured by this row's edit listener, so each edit button sends
                // its own row's data; type is not copied.
                AddressGet m = new AddressGet();
                   
                    m.name = dict[i].name.ToString();
                    m.phonenum = dict[i].phonenum.ToString();
                    m.address = dict[i].address.ToString();
                    m.id= dict[i].id.ToString();

                addressGameObject.transform.Find("EditBtn").GetComponent<Button>().onClick.AddListener(() =>
                {
                    // The edit panel is pushed before UIEvent.EditAddress is dispatched, so the
                    // panel is already on the stack when the row data is sent.
                    UIManager.Instance.PushPanel(UIPanelType.TakeOverAddressPanel);
                    Dispatch(AreaCode.UI, UIEvent.EditAddress, m);
                });
             

            }

        }

    }

    private void HideRows()
    {
        for (int i = 0; i < itemParent.childCount; i++)
        {
            itemParent.GetChild(i).gameObject.SetActive(false);
          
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
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    private void playBack()
    {
        // The top bar slides up 110 units while active is scheduled to run after Duration.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }

}
