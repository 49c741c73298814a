/*
 * Shows match results. A GetGameResult message fills the result rows. On enable, a label cycles a
 * settling animation, and after three seconds a sound matching the local player's outcome plays
 * and the background scales in. Both buttons push the room-change panel and dispatch JoinHall and
 * CloseFightPanel. The exit button also dispatches ExitRoom unless an IsExitRoom message has set
 * the flag to false. OnDisable stops both coroutines and restores that flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverPanel: UIBase {

    private RectTransform bg;
    private Text text;
    private Image resultBg;
    private Button playAgainBtn;
    private Button exitGameBtn;
    /// <summary>
    /// Row transforms, each with Name, Card, Value and Result children; being public, it is filled
    /// from outside this code.
    /// </summary>
    public List<Transform> infoList;
    private string curResult;
    /// <summary>
    /// Set only by setListInfo, for the row whose id equals the stored LocalId. If no row matches,
    /// it keeps its previous value (null at first) and timeOut plays no sound.
    /// </summary>
    private string state;
    /// <summary>
    /// Reset to true on every disable, so ExitRoom is skipped only if a false arrives while the
    /// panel is shown.
    /// </summary>
    private bool isExitRoom=true;
    void Awake() {
        Bind(UIEvent.GetGameResult, UIEvent.IsExitRoom);
        bg = transform.Find("Bg").GetComponent<RectTransform>();
        text = transform.Find("Text").GetComponent<Text>();
        resultBg = transform.Find("Bg/ResultBg").GetComponent<Image>();
        playAgainBtn = transform.Find("Bg/PlayAgainBtn").GetComponent<Button>();
        exitGameBtn = transform.Find("Bg/ExitRoomBtn").GetComponent<Button>();
        resultBg.enabled=false;
    }
    void Start() {
        addListener();
    }
    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case UIEvent.GetGameResult:
              setListInfo((ReceiveCombatModel)message);
              break;
            case UIEvent.IsExitRoom:
            isExitRoom=(bool)message;
            break;
            default:
               break;
        }
        
    }
    private IEnumerator timeOut()
    {
        while(true)
        {
             // The loop body runs once because it breaks after the first wait, so this is a single
             // three-second delay.
             yield return new WaitForSeconds(3f);
             switch(state)
             {
                case "胜":
                    Dispatch(AreaCode.AUDIO,AudioEvent.EffectAudio,"win"); 
                 break;   
                case "平":
                    Dispatch(AreaCode.AUDIO,AudioEvent.EffectAudio,"draw"); 
                 break;   
                case "败":
                     Dispatch(AreaCode.AUDIO,AudioEvent.EffectAudio,"lose"); 
                 break;   
             }
             GameTool.Panel_AnimScale(bg,true);
             // Stopped by name, matching how OnEnable started it; the label is then hidden.
             StopCoroutine("textChange");
             text.enabled=false;
             break;
        }
    }
    void OnEnable()
    {
        StartCoroutine("timeOut");
        StartCoroutine("textChange");
    }
    void OnDisable()
    {
        isExitRoom=true;
        StopAllCoroutines();
    }
    private IEnumerator textChange()
    {
        while(true)
        {
            // Each label holds for half a second, so one full cycle of the four takes two seconds.
            yield return new WaitForSeconds(0.5f); 
            this.text.text="结算中";
            yield return new WaitForSeconds(0.5f);
            this.text.text="结算中.";
            yield return new WaitForSeconds(0.5f);
            this.text.text="结算中..";
            yield return new WaitForSeconds(0.5f);
            this.text.text="结算中...";
        }
    }
    void addListener() {
        playAgainBtn.onClick.AddListener(click_AgaiBtn);
        exitGameBtn.onClick.AddListener(click_ExitBtn);
    }
    void removeListener() {
        playAgainBtn.onClick.RemoveListener(click_AgaiBtn);
        exitGameBtn.onClick.RemoveListener(click_ExitBtn);
    }
    void click_AgaiBtn() {
        ClickAnim(playAgainBtn);
        UIManager.Instance.PushPanel(UIPanelType.ChangeFightRoomPanel);
        Dispatch(AreaCode.UI, UIEvent.JoinHall,null);
        Dispatch(AreaCode.UI,UIEvent.CloseFightPanel,"1");
    }
    void click_ExitBtn() {
        ClickAnim(exitGameBtn);
        // Both buttons end with the same three steps; only this branch differs.
        if(isExitRoom)
        {
          Dispatch(AreaCode.UI,UIEvent.ExitRoom,null);
        }
        UIManager.Instance.PushPanel(UIPanelType.ChangeFightRoomPanel);
         Dispatch(AreaCode.UI, UIEvent.JoinHall,null);
          Dispatch(AreaCode.UI,UIEvent.CloseFightPanel,"1");
    }
    void setListInfo(ReceiveCombatModel model)
    {
        CardCode cardCode=new CardCode();
        List<ResultCombatData> list=model.data;
         // Sorts model.data in place, largest isbanker first, so the banker entry lands in the
         // first row.
         list.Sort(delegate (ResultCombatData a,ResultCombatData b) {
            return -a.isbanker.CompareTo(b.isbanker);
        });
        for(int i=0;i<infoList.Count;i++)
        {
            // Rows beyond the data are blanked. With 3 entries and 5 rows, rows 3 and 4 lose their
            // text and result icon; entries beyond the row count are not shown.
            if(i>=list.Count)
            {
                 infoList[i].Find("Name").GetComponent<Text>().text=null; 
                 infoList[i].Find("Card").GetComponent<Text>().text=null; 
                 infoList[i].Find("Value").GetComponent<Text>().text=null;
                  infoList[i].Find("Result").GetComponent<Image>().enabled=false;
            }
            else
            {
                infoList[i].Find("Name").GetComponent<Text>().text=list[i].nickName; 
                 infoList[i].Find("Card").GetComponent<Text>().text=list[i].hand; 
                 infoList[i].Find("Value").GetComponent<Text>().text=list[i].count; 
                 // The row icon is loaded by the entry's state string. The local player's large
                 // background below uses the same name with "0" appended.
                 infoList[i].Find("Result").GetComponent<Image>().overrideSprite = Resources.Load("UI/OverSprite/"+list[i].state+string.Empty, typeof(Sprite))as Sprite;
                 infoList[i].Find("Result").GetComponent<Image>().enabled=true; 
                 if(list[i].id==PlayerPrefs.GetInt("LocalId"))
                 {
                     state=list[i].state;
                     resultBg.overrideSprite = Resources.Load("UI/OverSprite/"+list[i].state+"0", typeof(Sprite))as Sprite;
                     resultBg.enabled=true;
                 }
            }
           
        }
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
        // Only the label is shown here; the background scales in later, from timeOut.
        text.enabled=true;
    }
    private void playBack() {
        Invoke("active", Duration);
        text.enabled=false;
        GameTool.Panel_AnimScale(bg, false);
    }
}
