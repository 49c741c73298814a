/*
 * Lists one shop category's goods as buttons. E_SHOP_TYPE sets the title and background and asks
 * the WWW area for that category's goods. The E_GOODS_LIST reply runs a coroutine that keeps a
 * wait panel open while item buttons are built one per frame, each loading its picture from a URL.
 * Built buttons are cached in dic under the category name and reused for a later reply with the
 * same name. OnDisable destroys every button and downloaded texture, so the cache lasts only while
 * the panel stays active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopTXDPanel : UIBase
{
    private RectTransform upBg;
    private RectTransform bg;
    private Transform itemParent;
    private Text upText;
    private Button backBtn;
    private RawImage img;
    /// <summary>
    /// Maps a MenPaiGoodsCode.Menpai name to the item buttons built for it. Each name is added once
    /// and then reused until OnDisable clears the map.
    /// </summary>
    private Dictionary<string, List<GameObject>> dic = new Dictionary<string, List<GameObject>>();
    // The downloaded item pictures, destroyed with the buttons in OnDisable.
    private List<Texture> textures = new List<Texture>();

    private void Awake()
    {
        Bind(UIEvent.E_GOODS_LIST,UIEvent.E_SHOP_TYPE);
        // bg is the panel's own RectTransform, so playBack's move to x 720 slides the whole panel
        // sideways, not just one child.
        bg = GetComponent<RectTransform>();
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        upText = transform.Find("UpBg/Text").GetComponent<Text>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        itemParent = transform.Find("Item/ItemBG/View/Content");
        img = transform.Find("Item/Image").GetComponent<RawImage>();
    }

    void Start()
    {
        init();
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.E_GOODS_LIST:
                StartCoroutine(ShowGoods((MenPaiGoodsCode)message));
                break;
            case UIEvent.E_SHOP_TYPE:
                // The title becomes the enum name. Only a menpai named 道具 selects daojuBG here and
                // event DaojuInfo in click_ShowBtn.
                upText.text = ((menpai)message).ToString();
                // The request payload is the enum's integer value as text; a menpai whose value is
                // 3 is sent as "3".
                Dispatch(AreaCode.WWW, WWWEvent.GetShopMenpaiMijiInfo, ((int)(menpai)message).ToString());
                if (upText.text.Equals("道具"))
                {
                    img.texture = Resources.Load("UI/Icon/daojuBG") as Texture;
                }
                else
                {
                    img.texture = Resources.Load("UI/Icon/wugongBG") as Texture;
                }
                break;
            default:
                break;
        }
    }

    void init()
    {
        addListener();
    }

    void OnDestroy()
    {
        removeListener();
    }

    void addListener()
    {
        backBtn.onClick.AddListener(click_BackBtn);
    }

    void removeListener()
    {
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    void click_BackBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    /// <summary>
    /// 当界面执行进入动画时被调用
    /// </summary>
    public override void OnEnter()
    {
        playForward();
    }
    /// <summary>
    /// 当界面执行暂停动画时被调用
    /// </summary>
    public override void OnPause()
    {
    }

    /// <summary>
    /// 当界面执行继续动画时被调用
    /// </summary>
    public override void OnResume()
    {
    }

    /// <summary>
    /// 当界面执行退出动画时被调用
    /// </summary>
    public override void OnExit()
    {
        playBack();
    }

    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
        GameTool.Rect_AnimMove(bg, new Vector3(0, 0, 0));
    }

    private void playBack()
    {
        //等到完成动画再彻底退出
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        GameTool.Rect_AnimMove(bg, new Vector3(720, 0, 0));
    }

    IEnumerator ShowGoods(MenPaiGoodsCode code)
    {
        WaitPanel.Instance.Open();
        // Waiting on the inner coroutine keeps the wait panel open until every button exists.
        // Picture downloads run as separate coroutines, so Close can happen before the pictures
        // arrive.
        yield return StartCoroutine(showMenpaiGoods(code));
        WaitPanel.Instance.Close();
    }

    //显示列表
    IEnumerator showMenpaiGoods(MenPaiGoodsCode code)
    {
        // The title is replaced by the name in the reply, and click_ShowBtn later checks that
        // title for 道具.
        upText.text = code.Menpai;
        if (!dic.ContainsKey(code.Menpai))
        {
            List<GameObject> objList = new List<GameObject>();
            List<GoodsCode> list = code.GoodsList;
            for (int i = 0; i < list.Count; i++)
            {
                // Yields one frame before each button, so a list of 20 goods takes about 20 frames
                // to build.
                yield return 0;
                GameObject obj = Instantiate(Resources.Load("UI/ItemBtn") as GameObject);
                obj.transform.Find("Name").GetComponent<Text>().text = list[i].Name;
                obj.transform.Find("Price").GetComponent<Text>().text = list[i].Price;
                StartCoroutine(loadTexture(obj,list[i].ImagePath));
                obj.transform.SetParent(itemParent, false);
                // Id is copied into a per-iteration local so that each lambda captures its own
                // item's id; capturing the shared loop variable i would not.
                string id = list[i].Id;
                obj.GetComponent<Button>().onClick.AddListener(() =>
                {
                    click_ShowBtn(id);
                });
                objList.Add(obj);
            }
            dic.Add(code.Menpai,objList);
        }
        else
        {
            // A cached category only has its buttons reactivated. The new GoodsList is not read,
            // so changes in it are not shown for that name.
            for (int i = 0; i < dic[code.Menpai].Count; i++)
            {
                dic[code.Menpai][i].SetActive(true);
            }
        }
    }

    private void click_ShowBtn(string id)
    {
        UIManager.Instance.PushPanel(UIPanelType.ShopItemPanel);
        if (upText.text.Equals("道具"))
        {
            // DaojuInfo is sent for 道具 and ShopInfomation for every other title; the item panel was
            // pushed just before.
            Dispatch(AreaCode.UI, UIEvent.DaojuInfo, id);
        }
        else 
        {
            Dispatch(AreaCode.UI, UIEvent.ShopInfomation, id);
        }
    }

    IEnumerator loadTexture(GameObject obj,string path)
    {
        WWW w = new WWW(path);
        yield return w;
        // A failed download is logged and the button keeps the prefab's image. Only successful
        // downloads are added to textures.
        if (w.error != null)
        {
            Debug.LogError(w.error);
        }
        else 
        {
            Texture2D texture = w.texture;
            textures.Add(texture);
            obj.transform.Find("Image").GetComponent<RawImage>().texture = texture;
        }
        w.Dispose();
    }

    void OnDisable()
    {
        // Destroying the buttons and clearing dic together means the next E_GOODS_LIST builds from
        // scratch instead of reactivating destroyed objects.
        foreach (var item in dic.Values)
        {
            for (int i = 0; i < item.Count; i++)
            {
                GameObject.Destroy(item[i].gameObject);
            }
            item.Clear();
        }
        dic.Clear();
        for (int i = 0; i < textures.Count; i++)
        {
            // Downloaded textures are not destroyed along with the RawImages that show them, so
            // they are destroyed here.
            GameObject.Destroy(textures[i]);
        }
        textures.Clear();
    }
}
