/*
 * Shows a ranking list: each PersonalRankInfo event appends one row per entry under BG/Content,
 * and OnDisable destroys every row recorded in objList. The first three entries use a separate
 * prefab with an icon; the rest show the entry's Rank text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Monthly ranking list. Rows are built per PersonalRankInfo event and destroyed when the panel is
/// disabled, so each opening needs a fresh event.
/// </summary>
public class RankPanel : UIBase
{
    private Transform itemParent;
    private Button backBtn;
    private RectTransform upBg;
    List<GameObject> objList = new List<GameObject>();
    private void Awake()
    {
        Bind(UIEvent.PersonalRankInfo);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        itemParent = transform.Find("BG/Content");
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
    }

    private void Start()
    {
        addListener();
    }

    public override void Execute(int eventCode, object message)
    {
      // Other event codes are ignored. For PersonalRankInfo, the message must be a
      // List<PersonalRankCode> or the cast throws.
      if(eventCode != UIEvent.PersonalRankInfo)
      {
          return ;
      }
      createItem((List<PersonalRankCode>)message);
    }

    private void addListener()
    {
        backBtn.onClick.AddListener(click_CloseBtn);
    }
    private void removeListener()
    {
        backBtn.onClick.RemoveListener(click_CloseBtn);
    }

    private void click_CloseBtn()
    {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }
    private void OnDisable()
    {
        // Rows are destroyed on disable, so a later opening starts empty. Two events within one
        // opening leave both sets of rows in place.
        for(int i = 0;i <objList.Count;i++)
        {
            Destroy(objList[i]);
        }
        objList.Clear();
    }
    private void createItem(List<PersonalRankCode> list)
    {
        for(int i = 0; i < list.Count;i++)
        {
            // Position in the list, not the Rank field, picks the style, so entries are expected
            // in rank order. Indexes 0 to 2 get RankItem01 with icons UI/RankIcon/1 to 3, and
            // their rank text is never set.
            if(i<3)
            {
                GameObject item = Instantiate(Resources.Load("UI/Item/RankItem01") as GameObject);
                item.transform.Find("name").GetComponent<Text>().text = list[i].Name;
                item.transform.Find("level").GetComponent<Text>().text = list[i].Level;
                item.transform.Find("value").GetComponent<Text>().text = list[i].CurrentMonthValue;
                item.transform.Find("icon").GetComponent<Image>().overrideSprite = Resources.Load("UI/RankIcon/"+(i + 1),typeof(Sprite)) as Sprite;  
                item.transform.SetParent(itemParent, false);
                objList.Add(item);
            }
            else
            {
                // From index 3 onward, the plain RankItem prefab shows the Rank string exactly as
                // received.
                GameObject item = Instantiate(Resources.Load("UI/Item/RankItem") as GameObject);
                item.transform.Find("name").GetComponent<Text>().text = list[i].Name;
                item.transform.Find("level").GetComponent<Text>().text = list[i].Level;
                item.transform.Find("value").GetComponent<Text>().text = list[i].CurrentMonthValue;
                item.transform.Find("rank").GetComponent<Text>().text = list[i].Rank;
                item.transform.SetParent(itemParent, false);
                objList.Add(item);
            }
        }
    }

    /// <summary>
    /// Enter and resume slide the top bar in; pause and exit slide it out.
    /// </summary>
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
        // Invoke calls the method named "active" by name after Duration seconds, while upBg slides
        // up to y 110.
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg,new Vector3(0,110,0));
    }
}
