/*
 * Popup that lists the numbers in a QiangGouItemModel. ShowNumsInfo supplies the model, whose name
 * and comma-trimmed number list go into two text fields, and any winning number is wrapped in a
 * red rich-text colour tag. Opening and closing scale the background, and the close button pops
 * the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

    public class ShowNumsPanel : UIBase
    {
        Text nameText;
        Text numsText;
        RectTransform bg;
        Button closeBtn;
        void Awake()
        {
            Bind(UIEvent.ShowNumsInfo);
            bg = transform.Find("Bg").GetComponent<RectTransform>();
            nameText = transform.Find("Bg/NameText").GetComponent<Text>();
            numsText = transform.Find("Bg/NumText").GetComponent<Text>();
            closeBtn = transform.Find("Bg/CloseBtn").GetComponent<Button>();
        }

        void Start()
        {
            addListener();
        }
        public override void Execute(int eventCode, object message)
        {
            switch(eventCode)
            {
                case UIEvent.ShowNumsInfo:
                    showNumsInfo((QiangGouItemModel)message);
                    break;
            }
        }


        void addListener()
        {
            closeBtn.onClick.AddListener(click_CloseBtn);
        }

        void removeListener()
        {
            closeBtn.onClick.RemoveListener(click_CloseBtn);
        }

        void click_CloseBtn()
        {
            ClickAnim(closeBtn);
            UIManager.Instance.PopPanel();
        }

        void showNumsInfo(QiangGouItemModel model)
        {
            nameText.text = model.ItemName;
            // Only an exact empty string skips highlighting. A null WinningNum takes the other
            // branch, where Replace throws on a null search value.
            if(model.WinningNum == string.Empty)
            {
                // Trim(',') strips only the outer commas: ",12,34," becomes "12,34".
                numsText.text = model.AllNums.Trim(',');
            }
            else
            {
                // Replace tags every match, even inside longer numbers: with WinningNum "12", the
                // list "12,312" gets both "12" at the start and the "12" in "312" tagged.
                numsText.text = model.AllNums.Trim(',').Replace(model.WinningNum, "<color=#ff0000b4>" + model.WinningNum + "</color>");
            }
        }

        public override void OnEnter() { playForward(); }
        public override void OnPause() { playBack(); }
        public override void OnResume() { playForward(); }
        public override void OnExit() { playBack(); }

        void playForward()
        {
            this.gameObject.SetActive(true);
            GameTool.Panel_AnimScale(bg, true);
        }

        void playBack()
        {
            GameTool.Panel_AnimScale(bg, false);
            // The scale-out starts first; active runs by name after Duration seconds.
            this.Invoke("active", Duration);
        }
    }
