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
        // Each call schedules its own close after 3 seconds. Closes scheduled by earlier messages
        // are not cancelled.
        Invoke("closeMessage",3);
    }
    
    private void closeMessage() {
        this.panelImage.enabled = false;
        GameTool.Panel_AnimScale(bg,false);
        message.text = string.Empty;
    }
    
}
