/*
 * Lists progress bars for one MijiCode. A GetXiulianJindu event spawns one XiulianItem prefab
 * under Bg/Content for each entry in its JinduList, behind the WaitPanel. The spawned items are
 * tracked in listGo and destroyed when the panel is disabled. Entering and resuming reactivate the
 * panel and move it to the origin, while pausing and exiting move it to x 720.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class XiulianJinduPanel : UIBase {

    private RectTransform bgRect;
    private Transform itemParent;
    private Button backBtn;//返回
    private List<GameObject> listGo = new List<GameObject>();


    public XiulianJinduPanel() {
    }

    private void Awake() {
        Bind(UIEvent.GetXiulianJindu);
        bgRect = GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        itemParent = transform.Find("Bg/Content");

    }

    void Start() {
        addListener();

    }

    override public void Execute(int eventCode, object message) {
        switch (eventCode) {
            case UIEvent.GetXiulianJindu:
                StartCoroutine(CreateItem(message as MijiCode));
                break;
        }
    }



    void addListener() {
        backBtn.onClick.AddListener(click_BackBtn);
    }

    void removeListener() {
        backBtn.onClick.RemoveListener(click_BackBtn);
    }

    private void click_BackBtn() {
        ClickAnim(backBtn);
        UIManager.Instance.PopPanel();
    }

    private IEnumerator CreateItem(MijiCode code) {
        WaitPanel.Instance.Open();
        yield return StartCoroutine(createItem(code));
        WaitPanel.Instance.Close();
    }

    /// <summary>
    /// Clearing on disable keeps the next event from adding bars on top of the previous list.
    /// </summary>
    private void OnDisable() {
        for (int i = 0; i < listGo.Count; i++) {
            Destroy(listGo[i]);
        }
        listGo.Clear();

    }


    private IEnumerator createItem(MijiCode code) {
        yield return 0;

        List<string> strList = code.JinduList;
        for (int i = 0; i < strList.Count; i++)
        {
            // Resources.Load returns null if no prefab exists at this path, and Instantiate then
            // throws.
            GameObject obj = Instantiate(Resources.Load("UI/Item/XiulianItem") as GameObject);
            obj.transform.Find("Text").GetComponent<Text>().text = code.MijiName.ToString();
            // Each entry is a percentage string. For example, "37.5" gives fillAmount 0.375 and
            // the label "37/100", because the cast truncates. A non-numeric entry makes
            // float.Parse throw, and the items created before it stay in place.
            float percent = float.Parse(strList[i].ToString());
            obj.transform.Find("Slider/SliderImage").GetComponent<Image>().fillAmount = percent/100;
            obj.transform.Find("Slider/Text").GetComponent<Text>().text = (int)percent + "/"  + 100;

            // Passing false keeps the prefab's local layout instead of preserving its world
            // position under the new parent.
            obj.transform.SetParent(itemParent, false);
            listGo.Add(obj);
        }

    }

    #region 切换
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

    private void playForward() {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(bgRect, new Vector3(0, 0, 0));
    }

    private void playBack() {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(bgRect, new Vector3(720, 0, 0));

    }


    #endregion

}
