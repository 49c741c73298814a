/*
 * Rules popup. A ShowGuize message carries an index, and only the rule text at that position is
 * enabled. The list is filled in Awake in the order auction, PK, world, baofa, which differs from
 * the field order, so the index follows the list. The root Image is shown and hidden along with
 * the scale animation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GuizePanel: UIBase {
    private Button closeBtn;
    private RectTransform bg;
    private Image image;
    private Text auctionText;  //满倍竞拍
    private Text baofaText;  //必爆牌型
    private Text pkText;         //抢庄牛牛PK
    private Text worldText;   //世界杯世界杯法
    private  List<Text> list=new List<Text>();

    private void Awake() {
        Bind(UIEvent.ShowGuize);
        closeBtn = transform.Find("Bg/CloseBtn").GetComponent<Button>();
        bg = transform.Find("Bg").GetComponent<RectTransform>();
        image = GetComponent<Image>();
        auctionText=transform.Find("Bg/AuctionText").GetComponent<Text>();
        baofaText=transform.Find("Bg/BaofaText").GetComponent<Text>();
        pkText=transform.Find("Bg/PkText").GetComponent<Text>();
        worldText=transform.Find("Bg/WorldText").GetComponent<Text>();
        init();
    }
    void Start() {
        addListener();
    }
     public override void Execute(int eventCode, object message) {
        // 获取规则面板
        if(eventCode==UIEvent.ShowGuize){
            // Unboxing throws if the message is not a boxed int.
            changeText((int)message);
        }
    }
    void init()
    {
        // Sets the index mapping: 0 auction, 1 pk, 2 world, 3 baofa.
        list.Add(auctionText);
        list.Add(pkText);
        list.Add(worldText);
        list.Add(baofaText);
    }
    void changeText(int index)
    {
        if(list.Count==0)return;
        // Exactly one text stays on for an index from 0 to 3; for example, 2 leaves only
        // worldText. Any other index, such as 4 or -1, hides all four.
        for(int i=0;i<list.Count;i++)
        {
            if(i!=index)
            {
                list[i].enabled=false;
            }
            else
            {
                list[i].enabled=true;
            }
        }
    }
    void addListener() {
        closeBtn.onClick.AddListener(click_CloseBtn);
    }
    void removeListener() {
        closeBtn.onClick.RemoveListener(click_CloseBtn);
    }
    void click_CloseBtn() {
        ClickAnim(closeBtn);
        UIManager.Instance.PopPanel();
    }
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
    //播放窗体的动画
    private void playForward() {
        gameObject.SetActive(true);
        // The root Image is toggled with the panel, so it only shows while the popup is open.
        image.enabled=true;
        GameTool.Panel_AnimScale(bg, true);
    }
    private void playBack() {
        Invoke("active", Duration);
        image.enabled=false;
        GameTool.Panel_AnimScale(bg, false);
    }
}
