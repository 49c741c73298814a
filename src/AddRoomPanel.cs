/*
 * A keypad panel for typing a room number into a row of digit slots and sending a join-room
 * request over the network. Each keypad button's GameObject name decides its role: "del" clears
 * the last filled slot, "sure" submits, and any other name is written into the next free slot as
 * its text. The field index points at the next slot to fill, and it is reset to 0 with every slot
 * emptied whenever the panel is disabled. Opening and closing scale the background and toggle this
 * object's own backdrop image.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获取场外添加房间界面
/// </summary>
public class AddRoomPanel : UIBase
{
    RectTransform bgRect;
    Image imageBg;
    public Button[] numsbtn;
    public Text[] numsText;
    Button closeAddBtn;
    string curValue;
    /// <summary>
    /// Stays null until a request has been sent, so init only touches a button that was actually
    /// used to submit.
    /// </summary>
    Button sureBtn;
    int index;

    private void Awake()
    {
        imageBg = transform.GetComponent<Image>();
        bgRect = transform.Find("Bg").GetComponent<RectTransform>();
        closeAddBtn = transform.Find("Bg/closeBtn").GetComponent<Button>();
    }

    void Start()
    {
        addListener();
        getNum();
    }

    void OnDisable()
    {
        init();
    }

    void init()
    {
        if (sureBtn != null)
        {
            sureBtn.enabled = true;
        }

        for (int i = 0; i < numsText.Length; i++)
        {
            numsText[i].text = string.Empty;
        }
        index = 0;
    }
    private void addListener()
    {
        closeAddBtn.onClick.AddListener(click_CloseAddBtn);
    }

    private void removeListener()
    {
        closeAddBtn.onClick.RemoveListener(click_CloseAddBtn);
    }

    private void click_CloseAddBtn()
    {
        ClickAnim(closeAddBtn);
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
        GameTool.Panel_AnimScale(bgRect, true);
        gameObject.SetActive(true);
        imageBg.enabled = true;
    }

    private void playBack()
    {
        GameTool.Panel_AnimScale(bgRect, false);
        Invoke("active", Duration);
        imageBg.enabled = false;
    }

    private void getNum()
    {
        for (int i = 0; i < numsbtn.Length; i++)
        {
            // Copied per iteration so each listener keeps its own button name and button rather
            // than sharing the loop variable.
            string value = numsbtn[i].name;
            Button btn = numsbtn[i];
            numsbtn[i].onClick.AddListener(() =>
            {   

                ClickAnim(btn);
                for (int j = 0; j < numsText.Length; j++)
                {
                    // Slots are scanned left to right, and the first empty slot after slot 0 marks
                    // the one before it as the last filled, which is cleared. With four slots
                    // holding 1,2,_,_, j=2 is empty, so slot 1 is cleared and index drops from 2
                    // to 1.
                    if (value.Equals("del"))
                    {
                        if (j > 0 && numsText[j].text.Equals(string.Empty))
                        {
                            numsText[j - 1].text = string.Empty;
                            if (index > 0)
                            {
                                index--;
                            }
                            break;
                        }
                        else if(j == numsText.Length-1 && !numsText[numsText.Length-1].text.Equals(string.Empty))
                        {
                            numsText[numsText.Length - 1].text = string.Empty;
                            if (index > 0)
                            {
                                index--;
                            }
                            break;
                        }
                    }
                    else if (value.Equals("sure"))
                    {
                        // Slot texts are joined in order, and the request is built only when the
                        // last slot is reached filled; each empty slot met along the way raises
                        // the incorrect-ID prompt.
                        string roomId= null;
                        for (int k = 0; k < numsText.Length; k++)
                        {
                            if (!numsText[k].text.Equals(string.Empty))
                            {

                                roomId += numsText[k].text;
                                if (k == numsText.Length - 1)
                                {
                                    // Sends the stored LocalId and the joined room number as JSON
                                    // to the NET area (code 0), i.e. on the socket.
                                    AddRoomModel addRoomModel = new AddRoomModel(FightEvent.JoinRoom, PlayerPrefs.GetInt("LocalId").ToString(), roomId);
                                    string jsondata = LitJson.JsonMapper.ToJson(addRoomModel);
                                    Dispatch(AreaCode.NET, MsgEventCode.NET_MSG_Event, jsondata);
                                    // Remembered so init can set it enabled again when the panel
                                    // is disabled, after EnableBtn acts on it here.
                                    sureBtn = btn;
                                    EnableBtn(sureBtn);
                                }
                            }
                            else
                            {
                                Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, "输入的房间ID不正确");
                            }
                        }
                        break;
                    }
                    else
                    {
                        // Presses after all slots are filled are ignored, because index stops at
                        // numsText.Length.
                        if (index < numsText.Length)
                        {
                            numsText[index].text = value;
                            index++;
                        }
                        // A digit press needs only one pass, so the outer slot loop ends here.
                        break;

                    }
                }

            });
        }
    }
}
