/*
 * Binds SetFightCombatValue in Awake and, when it arrives, fills in the count text, the share
 * texts and the fill images. The close button pops the panel. Opening and closing scale the Bg
 * rect and switch the panel's own backdrop Image on or off.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the match count and the win, loss and draw shares, filled in from the CombatModel carried
/// by the SetFightCombatValue event.
/// </summary>
public class CombatPanel : UIBase
{
    private Text combatCount;
    private Text winValue;
    private Text failedValue;
    private Text dogfallValue;

    private Image winImage;
    private Image failedImage;
    private Image dogfallImage;

    private Button closeBtn;
    private RectTransform bgRect;
    private Image imageBg;
    private void Awake()
    {
        Bind(UIEvent.SetFightCombatValue);
        closeBtn = transform.Find("Bg/CloseBtn").GetComponent<Button>();
        //战斗记录 胜率
        combatCount = transform.Find("Bg/CountBg/Text").GetComponent<Text>();
        winValue = transform.Find("Bg/Win/Value").GetComponent<Text>();
        failedValue = transform.Find("Bg/Failed/Value").GetComponent<Text>();
        dogfallValue = transform.Find("Bg/Dogfall/Value").GetComponent<Text>();
        winImage = transform.Find("Bg/Win/Image").GetComponent<Image>();
        failedImage = transform.Find("Bg/Failed/Image").GetComponent<Image>();
        dogfallImage = transform.Find("Bg/Dogfall/Image").GetComponent<Image>();
        bgRect = transform.Find("Bg").GetComponent<RectTransform>();
        // The panel root's own Image; it is switched on and off with the scale animation, so the
        // backdrop is shown only while the panel is open.
        imageBg = transform.GetComponent<Image>();
    }

    private void Start()
    {
        addListener();
    }
    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.SetFightCombatValue:
                setCombatValue(message as CombatModel);
                break;
        }
    }

    private void setCombatValue(CombatModel model)
    {
        combatCount.text = model.data.game_session.ToString();
        // With no sessions the count shows 0 and the shares keep their previous values, which also
        // avoids dividing by zero.
        if ((model.data.game_session == 0))
        {
            return;
        }
        // Each share is its count divided by sessions, times 100: 3 wins in 4 sessions give 0.75,
        // shown as "75%".
        winValue.text = ((float)(model.data.win) / (float)model.data.game_session) * 100 + "%";
        failedValue.text = ((float)(model.data.lose) / (float)model.data.game_session) * 100 + "%";
        dogfallValue.text = ((float)(model.data.draw) / (float)model.data.game_session) * 100 + "%";
        // The fill amounts use the same ratio without the 100, because fillAmount runs from 0 to
        // 1.
        winImage.fillAmount = (float)(model.data.win) / (float)model.data.game_session;
        failedImage.fillAmount = (float)(model.data.lose) / (float)model.data.game_session;
        dogfallImage.fillAmount = (float)(model.data.draw) / (float)model.data.game_session;
    }

    private void addListener()
    {
        closeBtn.onClick.AddListener(click_CloseBtn);
    }

    private void removeListener()
    {
        closeBtn.onClick.RemoveListener(click_CloseBtn);
    }

    private void click_CloseBtn()
    {
        ClickAnim(closeBtn);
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
        //展示
        playForward();
    }

    public override void OnExit()
    {
        playBack();
    }

    private void playForward()
    {
        GameTool.Panel_AnimScale(bgRect, true);
        imageBg.enabled = true;
        gameObject.SetActive(true);
    }

    private void playBack()
    {
        // Closing scales Bg out, hides the backdrop at once and defers the method named active by
        // Duration; opening does the reverse and activates the object.
        GameTool.Panel_AnimScale(bgRect, false);
        imageBg.enabled = false;
        Invoke("active", Duration);
    }
}
