using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PromptMessagePanel : UIBase {
    
    private Image panelImage;
    private Text message;
    private RectTransform bg;
    
    private void Awake() {
        panelImage = base.GetComponent<Image>();
        message = base.transform.Find("Bg/Text").GetComponent<Text>();
        bg = base.transform.Find("Bg").GetComponent<RectTransform>();
    }
    
    void Start() {

        // Listens for OpenPromptMessage. Any message object is shown through its ToString.
        Bind(UIEvent.OpenPromptMessage);
    }
    
  
    public override void Execute(int eventCode, object message) {
        switch (eventCode) {
            case UIEvent.OpenPromptMessage:
                openMessage(message.ToString());
                break; 
        }
    }
    
    
    private void openMessage(string msg) {
        this.panelImage.enabled = true;
        GameTool.Panel_AnimScale(bg,true);
        message.text = msg;
        // Each call schedules the close 3 seconds on; a close scheduled by an earlier message is
        // cancelled first.
        CancelInvoke("closeMessage");
        Invoke("closeMessage",3);
    }
    
    private void closeMessage() {
        this.panelImage.enabled = false;
        GameTool.Panel_AnimScale(bg,false);
        message.text = string.Empty;
    }
    
}
