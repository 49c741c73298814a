/*
 * Watches for the Escape key every frame, and two presses within half a second open a quit
 * confirmation. Confirming closes the dialog and quits, and cancelling only closes it. Awake moves
 * the panel under the scene's Canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CloseGamePanel : UIBase
{
    private RectTransform bgRect;
    private Button sureBtn;
    private Button cancelBtn;
    private Image bg;
    /// <summary>
    /// Escape presses counted in the current half-second window.
    /// </summary>
    int count = 0;
    /// <summary>
    /// Time since the first press of the window.
    /// </summary>
    float timer;
    bool isBack=false;
    const float times = 0.5f;
    /// <summary>
    /// While the dialog is open, Escape presses are not counted.
    /// </summary>
    bool isOpen = false;


    private void Awake()
    {
        bgRect = transform.Find("bg").GetComponent<RectTransform>();
        bg = GetComponent<Image>();
        sureBtn = transform.Find("bg/SureBtn").GetComponent<Button>();
        cancelBtn = transform.Find("bg/CancelBtn").GetComponent<Button>();
        transform.SetParent(GameObject.Find("Canvas").transform, false);
    }

    private void Start()
    {
        addListener();
        StartCoroutine(Controller());
    }

    IEnumerator Controller()
    {
        while (true)
        {
            yield return 0;
            // GetKeyDown is true only on the frame the key goes down, so holding Escape counts
            // once.
            Control(Input.GetKeyDown(KeyCode.Escape));
        }
    }

    private void Control(bool input)
    {
        if (input&&!isOpen)
        {
            count++;
            isBack = true;
        }
        if (isBack)
        {
            // For example, a press at 0 s and another at 0.3 s reach count 2 with a timer below
            // 0.5, so the dialog opens. If the second press comes at 0.6 s, the timer has already
            // reached 0.5 and reset, so that press starts a new window at count 1.
            timer += Time.deltaTime;
            if (timer>=times)
            {
                timer = 0;
                count = 0;
                isBack = false;
            }
            else if (count >= 2)
            {
                isOpen = true;
                playForward();
                timer = 0;
                count = 0;
                isBack = false;
            }
        }
    }

    private void addListener()
    {
        sureBtn.onClick.AddListener(click_SureBtn);
        cancelBtn.onClick.AddListener(click_CancelBtn);
    }

    private void removeListener()
    {
        sureBtn.onClick.RemoveListener(click_SureBtn);
        cancelBtn.onClick.RemoveListener(click_CancelBtn);

    }

    private void click_SureBtn()
    {
        ClickAnim(sureBtn);
        isOpen = false;
        playBack();
        // Application.Quit has no effect in the Unity editor, but the dialog is still closed.
        Application.Quit();
    }

    private void click_CancelBtn()
    {
        ClickAnim(cancelBtn);
        isOpen = false;
        playBack();
    }
    private void playForward()
    {
        bg.enabled = true;
        GameTool.Panel_AnimScale(bgRect, true);
    }

    private void playBack()
    {
        GameTool.Panel_AnimScale(bgRect, false);
        bg.enabled = false;
    }
}
