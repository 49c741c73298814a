/*
 * The button stores the input text in MsgCenter.ID and then pushes ChangeFightRoomPanel, so the ID
 * is set before the push.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestPanel : MonoBehaviour {
    public InputField field;
    public Button btn;

	// Use this for initialization
	void Start () {
        btn.onClick.AddListener(() => {
                MsgCenter.ID = field.text;
                UIManager.Instance.PushPanel(UIPanelType.ChangeFightRoomPanel);
            }
        );
	}
	
}
