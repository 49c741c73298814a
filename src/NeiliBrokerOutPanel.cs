/*
 * Fills a panel with two lists built from QiangGouInfoModel messages: items on offer, with
 * progress bars that open a detail panel, and ranked winners, with six-digit winning numbers and
 * notices that rotate through a text line. Execute routes each message to AddItem with the target
 * parent, which shows a wait panel while addItem instantiates prefabs and showItemInfo downloads
 * each image. OnEnable starts the notice loop, and OnDisable destroys the built items and stops
 * all coroutines. OnEnter and OnResume slide the top bar in; OnPause and OnExit slide it out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 内力经纪抢购界面
/// </summary>
public class NeiliBrokerOutPanel : UIBase
{
    //上按钮背景
    RectTransform upBg;
    //说明背景
    RectTransform contentRec;
    //内力文本
    Text neiliText;
    //排行物品父阶级
    Transform rankParent;
    //抢购物品父阶级
    Transform itemParent;
    //规则按钮
    Button guizeBtn;
    //参与记录按钮
    Button recordBtn;
    //返回按钮
    Button backBtn;
    //最新动态用户文本
    Text userInfoText;

    //存储所有的item，用于销毁
    List<GameObject> objList = new List<GameObject>();
    /// <summary>
    /// Winner notices built in addItem for ranking entries; showUserInfo cycles through them.
    /// </summary>
    List<string> userList = new List<string>();

    private void Awake()
    {
        Bind(
            UIEvent.NeiliBrokerOutData,
            UIEvent.GetQiangGouItemList,
            UIEvent.GetQianggouRankItemList
        );
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        contentRec = transform.Find("Bg/Content").GetComponent<RectTransform>();
        neiliText = transform.Find("Bg/Content/NeiliBg/ValueText").GetComponent<Text>();
        guizeBtn = transform.Find("Bg/Content/EditorBg01/GuizeBtn").GetComponent<Button>();
        recordBtn = transform.Find("Bg/Content/EditorBg01/KnapsackBtn").GetComponent<Button>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        rankParent = transform.Find("Bg/Content/RankItemScroll/RankItemBg/Content");
        itemParent = transform.Find("Bg/Content/NewItemScroll/Content");
        userInfoText = transform.Find("Bg/Content/RankItemScroll/RollingBg/bg/Text").GetComponent<Text>();
    }

    private void Start()
    {
        addListener();
    }


    /// <summary>
    /// The notice loop restarts on each enable, since OnDisable stops all coroutines.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(showUserInfo());
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.NeiliBrokerOutData:
                neiliText.text = message.ToString();
                break;
            case UIEvent.GetQiangGouItemList:
                // Both lists share AddItem, and the parent passed here decides which prefab
                // addItem builds.
                StartCoroutine(AddItem((QiangGouInfoModel)message, itemParent));
                break;
            case UIEvent.GetQianggouRankItemList:
                StartCoroutine(AddItem((QiangGouInfoModel)message, rankParent));
                break;
            default:
                break;
        }
    }

    //添加监听
    void addListener()
    {
        guizeBtn.onClick.AddListener(click_GuizeBtn);
        recordBtn.onClick.AddListener(click_RecordBtn);
        backBtn.onClick.AddListener(click_BackBtn);
    }

    //移除监听
    void removeListener()
    {
        guizeBtn.onClick.RemoveListener(click_GuizeBtn);
        recordBtn.onClick.RemoveListener(click_RecordBtn);
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    /// <summary>
    /// 添加新抢购物品排行
    /// </summary>
    IEnumerator AddItem(QiangGouInfoModel model, Transform parent)
    {
        // The wait panel stays open until addItem's loop finishes; the image downloads it starts
        // run separately and may finish later.
        WaitPanel.Instance.Open();
        yield return StartCoroutine(addItem(model, parent));
        WaitPanel.Instance.Close();
    }

    IEnumerator addItem(QiangGouInfoModel model, Transform parent)
    {
        // Items are appended and nothing already under the parent is removed, so repeated messages
        // grow the list until OnDisable destroys objList.
        yield return 0;
        for (int i = 0; i < model.ItemList.Count; i++)
        {
            if (parent == rankParent)
            {
                GameObject go = Instantiate(Resources.Load("UI/Item/BaofaRankItem")) as GameObject;
                go.transform.SetParent(parent, false);
                StartCoroutine(showItemInfo(model.ItemList[i].ItemSpriteUrl, go));
                go.transform.Find("ItemInfoText").GetComponent<Text>().text = model.ItemList[i].ItemName;
                userList.Add("恭喜玩家 " + model.ItemList[i].UserName + " 参与WES夺宝，夺得 " + model.ItemList[i].ItemName + " !");

                // The winning number is left-padded with zeros across the six slots Num/Image01 to
                // Image06, and x is the first slot that takes a real digit. For "123", x = 4:
                // slots 1 to 3 show 0, and slots 4 to 6 show 1, 2 and 3.
                char[] nums = model.ItemList[i].WinningNum.ToCharArray();

                int x = 6 - nums.Length + 1;
                for (int j = 1; j < 7; j++)
                {
                    if (j < x)
                    {
                        go.transform.Find("Num/Image0" + j + "/Text").GetComponent<Text>().text = "0";
                    }
                    else
                    {
                        go.transform.Find("Num/Image0" + j + "/Text").GetComponent<Text>().text = nums[j - x].ToString();
                    }
                }
                objList.Add(go);
            }
            else if (parent == itemParent)
            {
                GameObject go = Instantiate(Resources.Load("UI/Item/QianggouItem")) as GameObject;
                go.transform.SetParent(parent, false);
                StartCoroutine(showItemInfo(model.ItemList[i].ItemSpriteUrl, go));
                go.transform.Find("ItemInfoText").GetComponent<Text>().text = model.ItemList[i].ItemName;
                go.transform.Find("NeiliAllText").GetComponent<Text>().text = "总需： " + model.ItemList[i].AllCount + " 份";
                // Progress is a fraction used directly as the slider fillAmount and multiplied by
                // 100 for the label, so 0.5 shows 50%.
                go.transform.Find("ProgressText").GetComponent<Text>().text = "夺宝进度：" + model.ItemList[i].Progress * 100 + "%";
                go.transform.Find("SliderBg/Slider").GetComponent<Image>().fillAmount = model.ItemList[i].Progress;
                Button btn = go.transform.Find("SureBtn").GetComponent<Button>();
                // Copies the id so each button's handler opens the detail panel and requests its
                // own item's info.
                int goodsId = model.ItemList[i].Id;
                btn.onClick.AddListener(
                    () =>
                    {
                        UIManager.Instance.PushPanel(UIPanelType.DetailPanel);
                        Dispatch(AreaCode.WWW, WWWEvent.GetQianggouItemInfo, goodsId);
                    }
                );
                objList.Add(go);
            }
        }
    }

    //显示物品信息
    IEnumerator showItemInfo(string url, GameObject item)
    {
        // Downloads the image with the WWW class and builds a sprite that covers the whole
        // texture, with its pivot at the bottom-left corner.
        yield return 0;
        //物品图片
        WWW www = new WWW(url);
        yield return www;
        Texture2D tex = new Texture2D(www.texture.width, www.texture.height);
        www.LoadImageIntoTexture(tex);
        item.transform.Find("ItemSprite").GetComponent<Image>().overrideSprite
        = Sprite.Create(tex, new Rect(0, 0, www.texture.width, www.texture.height), Vector2.zero);
    }

    //显示最新用户信息
    IEnumerator showUserInfo()
    {
        // Starts at -1 so the first notice shown is index 0. Each pass waits one second; when
        // notices exist, it shows the next one, wrapping to 0 after the last, then holds it eight
        // more seconds, so each notice stays about nine seconds.
        int index = -1;
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (userList.Count > 0)
            {
                if (index < userList.Count - 1) { index++; }
                else { index = 0; }
                userInfoText.text = userList[index];
                yield return new WaitForSeconds(8);
            }
        }
    }

    //规则按钮
    void click_GuizeBtn()
    {
        ClickAnim(guizeBtn);
    }
    //参与记录
    void click_RecordBtn()
    {
        ClickAnim(recordBtn);
        UIManager.Instance.PushPanel(UIPanelType.PurChaseHistoryPanel);
    }
    //返回按钮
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

    /// <summary>
    /// Activates the panel before sliding the top bar to y 0, so the slide is visible.
    /// </summary>
    void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    void playBack()
    {
        // Slides the top bar up to y 110, then invokes a method named active, by name, after
        // Duration so the slide can finish first.
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
        Invoke("active", Duration);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    void destory()
    {
        // Returns early when no items were built, and in that case userList is left as it is;
        // otherwise it destroys each item and empties both lists.
        if (objList.Count == 0) { return; }
        for (int i = 0; i < objList.Count; i++)
        {
            Destroy(objList[i]);
        }
        objList.Clear();
        userList.Clear();
    }

    void OnDisable()
    {
        destory();
        // Stopping all coroutines ends the notice loop and any downloads still running, whose
        // target items were just destroyed.
        StopAllCoroutines();
    }

}
