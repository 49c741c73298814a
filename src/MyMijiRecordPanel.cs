/*
 * Renders the record list sent as UIEvent.Backpack, which MyMijiRecordWWW dispatches. Execute
 * starts LoadMyMiji, which keeps WaitPanel open while it adds one IngMiji row per MijiInfo under
 * IngMijiBg/Content. It waits for each row's cover image to download before it builds the next
 * row. Rows are appended on every event and are not removed in this class. The back button pops
 * the panel, and the UIBase overrides slide the top bar in and out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MyMijiRecordPanel : UIBase {
    private RectTransform upBg;
    private Button backBtn;
    private Transform ingMijiParent;
    private void Awake() {
        Bind(UIEvent.Backpack);
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        ingMijiParent = transform.Find("IngMijiBg/Content").GetComponent<Transform>();
        backBtn.onClick.AddListener(click_BackBtn);
    }

    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case UIEvent.Backpack:
                StartCoroutine(LoadMyMiji(message as List<MijiInfo>));
                break;
            default:
                break;
        }
    }
    IEnumerator LoadMyMiji(List<MijiInfo> itemList)
    {
        WaitPanel.Instance.Open();
        // yield return 0 waits one frame before the first row is built.
        yield return 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            GameObject go = GameObject.Instantiate(Resources.Load("UI/IngMiji") as GameObject);
            go.transform.Find("Name").GetComponent<Text>().text = itemList[i].name.ToString();
            // Joins two strings: a total of "3" and a type of "x" show as "3x".
            go.transform.Find("CountBg/Count").GetComponent<Text>().text = itemList[i].total + itemList[i].type;
            go.transform.Find("ImageTime/Text").GetComponent<Text>().text = itemList[i].careatetime;
            go.transform.SetParent(ingMijiParent, false);
            // Each image download finishes before the next row is built, so WaitPanel closes only
            // after the last download.
            yield return StartCoroutine(GetTexture(go.transform.Find("ImageBg/Image").gameObject, itemList[i].imgpath));
        }
        WaitPanel.Instance.Close();
    }
    IEnumerator GetTexture(GameObject list, string pathList)
    {
        WWW w = new WWW(pathList);
        yield return w;
        // A failed download is only logged; the row keeps its prefab texture and the loop goes on.
        if (w.error != null)
        {
            Debug.LogError(w.error);
        }
        else
            list.GetComponent<RawImage>().texture = w.texture;
    }
    private void click_BackBtn()
    {
        ClickAnim(backBtn);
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
    void playForward() {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }
    void playBack() {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
}
/// <summary>
/// Every field is a string filled by MyMijiRecordWWW. imgpath holds the cover_path URL that
/// GetTexture downloads, and status isn't set there.
/// </summary>
public class MijiInfo
{
    public string id;
    public string name;
    public string price;
    public string total;
    public string imgpath;
    public string careatetime;
    public string status;
    public string bookid;
    public string type;
}
