/*
 * Shows a table of levels, with an icon, grade name, zhenqi requirement and day count for each.
 * The data is a LevelStatus list that arrives through the ShowDays event after Start requests it.
 * The four public lists are assigned outside this code and indexed in parallel by level position.
 * Icons load asynchronously, one coroutine per row. Entering or resuming slides the panel to the
 * origin, and pausing or exiting slides it to x = -720.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
/// <summary> 等级对应的天数 </summary>
public class LevelPanel : UIBase
{

    RectTransform panelRect;
    Button backBtn;//返回按钮

    /// <summary>显示图片的go</summary>
    public List<GameObject> picList;
    /// <summary>等级</summary>
    public List<Text> gradeList;
    /// <summary>真气</summary>
    public List<Text> zhenqiNeedList;
    /// <summary>天数</summary>
    public List<Text> daysList;

    private void Awake()
    {
        Bind(UIEvent.ShowDays);
        panelRect = GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        addListener();
        // Requested once, in Start; the reply arrives through ShowDays.
        Dispatch(AreaCode.WWW, WWWEvent.ShowDays, 1);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.ShowDays:
                {
                    // Uses "as", so a message of another type becomes null and ShowDaysText throws
                    // on levelList.Count.
                    ShowDaysText(message as List<LevelStatus>);
                    break;
                }


            default:
                break;
        }
    }

    private void ShowDaysText(List<LevelStatus> levelList)
    {

        // picList, gradeList, zhenqiNeedList and daysList must each hold at least levelList.Count
        // entries, or indexing throws.
        for (int i = 0; i < levelList.Count; i++)
        {
            // Each icon loads in its own coroutine, so icons may appear in any order after the
            // texts are set.
            StartCoroutine(loadPic(picList[i], levelList[i].PicAddress));
            gradeList[i].text = levelList[i].GradeName;//显示的为等级名称
            daysList[i].text = levelList[i].DayNeed;
            string zhenNeed = levelList[i].ZhenqiNeed;
 
            // The first row reads levelList[1], so a one-entry list throws. Example: "100" and
            // "500" make the first row show "100-500".
            if (i == 0)
            {
                //成神区间可以开始就领取
                zhenqiNeedList[i].text = zhenNeed +"-"+levelList[i + 1].ZhenqiNeed;
            }
            else
            {
                zhenqiNeedList[i].text = zhenNeed;
            }
        }
    }

    IEnumerator loadPic(GameObject go, string picpath)
    {
        WWW w = new WWW(picpath);
        yield return w;
        // On error, only the log is written and the image keeps its previous texture. The target
        // object must carry a RawImage.
        if (w.error != null)
        {
            Debug.LogError(w.error);
        }
        else
        {
            go.GetComponent<RawImage>().texture = w.texture;
        }
    }

    private void addListener()
    {
        backBtn.onClick.AddListener(click_BackBtn);
    }

    private void removeListener()
    {
        backBtn.onClick.RemoveListener(click_BackBtn);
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
        GameTool.Rect_AnimMove(panelRect, new Vector3(0, 0, 0));
    }

    private void playBack()
    {
        Invoke("active", Duration);
        // Moves the panel fully off to the left, 720 units, while "active" is already scheduled
        // for after Duration.
        GameTool.Rect_AnimMove(panelRect, new Vector3(-720, 0, 0));
    }

}
