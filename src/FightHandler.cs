/*
 * Handles fight-area messages from the server. OnReceive routes each FightEvent sub-code to a
 * private method that parses the JSON, stops with a prompt when error_code is not 200, then
 * updates the shared game model or the players map and dispatches UI or character events. A room
 * moves through phases in order: create, join or fast match sets Ready, StarBottomPour sets
 * BottomPour, IsAllPour sets PlayHand and GetMyResult sets GameOver. The phase and the isPour,
 * isHand and isResult flags decide which timer and dissolve messages still act. init resets all of
 * this on room entry, own exit, dissolution and disconnect.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Keeps per-room state between messages, so one instance must see every fight message in arrival
/// order.
/// </summary>
public class FightHandler : HandlerBase {

    /// <summary>
    /// Current room phase. OnReceive uses it to drop countdowns from the wrong phase and
    /// dissolutions that arrive with no room or after game over.
    /// </summary>
    GameType type;
    /// <summary>
    /// Pour type from the room reply, handed to every seat and to the local side when bottom
    /// pouring starts.
    /// </summary>
    private string roomPourType;
    /// <summary>
    /// Becomes true at the last bottom-pour second or when dealing starts; after that, bottom-pour
    /// countdowns are ignored.
    /// </summary>
    private bool isPour;
    /// <summary>
    /// Becomes true at the last play-hand second or when a result arrives; after that, hand
    /// countdowns are ignored.
    /// </summary>
    private bool isHand;
    /// <summary>
    /// Ensures the game-over panel is shown only once per room, even if the result message is
    /// repeated.
    /// </summary>
    private bool isResult;
    /// <summary>
    /// Maps server player ids to seat components. The local player's id is never added, so it holds
    /// only the other players. Clearing it drops the references but does not reset the seat
    /// objects.
    /// </summary>
    private Dictionary<int, PlayerCtr> players = new Dictionary<int, PlayerCtr>();

    public FightHandler() {
    }

    /// <summary>
    /// Sub-codes with no case are ignored. ExitRoom and FightDisConect share the same removal path.
    /// </summary>
    public override void OnReceive(int subCode, string json)
    {
        switch (subCode)
        {
            case FightEvent.EnterHall:
                enterHall(json);
                break;
            case FightEvent.ExitHall:
                exitHall();
                break;
            case FightEvent.MyResult:
                getMyCombatInfo(json);
                break;
            case FightEvent.Message:
                systemMsg(json);
                break;
            case FightEvent.CreateRoom:
                createRoom(json);
                break;
            case FightEvent.JoinRoom:
                joinRoom(json);
                break;
            case FightEvent.FastMatchingRoom:
                fastMatchingRoom(json);
                break;
            case FightEvent.ExitRoom:
                deletePlayer(json);
                break;
            case FightEvent.AddPlayer:
                addPlayer(json);
                break;
            case FightEvent.FightDisConect:
                deletePlayer(json);
                break;
            case FightEvent.MyReady:
                myReady(json);
                break;
            case FightEvent.MyCancelReady:
                myCancelReady(json);
                break;
            case FightEvent.KickedPlayer:
                kickedPlayer(json);
                break;
            case FightEvent.MyKicked:
                myKicked(json);
                break;
            case FightEvent.PlayerReady:
                ready(json);
                break;
            case FightEvent.PlayerCancelReady:
                cancelReady(json);
                break;
            case FightEvent.StarBottomPour:
                startBottomPour();
                break;
            case FightEvent.MyBottomPour:
                myBottomPour(json);
                break;
            case FightEvent.PlayerBottomPour:
                bottomPour(json);
                break;
            case FightEvent.IsAllPour:
                deal();
                break;
            case FightEvent.MyPlayerAHand:
                myPlayerAHand(json);
                break;
            case FightEvent.PlayerPlayAHand:
                playAHand(json);
                break;
            case FightEvent.GetMyResult:
                combatResult(json);
                break;
            case FightEvent.MyExitRoom:
                init();
                break;
            case FightEvent.InquirePlayerInfo:
                getInquirePlayerInfo(json);
                break;
            case FightEvent.RoomDissolve:
                // Only Ready, BottomPour and PlayHand rooms are torn down. The dissolve mask is
                // hidden in every case.
                if (type != GameType.GameOver && type != GameType.Null )
                {
                    dissolveRoom();
                }
                base.Dispatch(AreaCode.UI, UIEvent.DissolveMask, false);
                break;
            case FightEvent.TimeUpdate:
                // A countdown is acted on only in its own phase; for example, a TimeUpdate that
                // arrives during PlayHand is dropped.
                if (type == GameType.BottomPour)
                {
                    timeOutUpdate(json);
                }
                break;
            case FightEvent.HandTimeUpdate:
                if (type == GameType.PlayHand)
                {
                    handTimeOutUpdate(json);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the handler to its no-room state without touching the UI; callers dispatch their own
    /// UI resets.
    /// </summary>
    private void init()
    {
        this.players.Clear();
        isPour = false;
        isHand = false;
        isResult = false;
        type = GameType.Null;
    }

    /// <summary>
    /// Resets state before asking the UI to reset, then shows the dissolve panel on top.
    /// </summary>
    private void dissolveRoom()
    {
        init();
        base.Dispatch(AreaCode.UI, UIEvent.ResetPanel, null);
        UIManager.Instance.PushPanel(UIPanelType.DissolvePanel);
    }

    /// <summary>
    /// A times value of 1 means the final tick. It forces one pour and sets isPour, so later ticks
    /// do nothing. For example, times 5 shows 5 and times 1 dispatches ConstraintPour.
    /// </summary>
    private void timeOutUpdate(string json)
    {
        if (isPour)
        {
            return;
        }
        CountDownTimeModel model = EncodeTool.JsonToObject < CountDownTimeModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        if (model.data.times == 1)
        {
            isPour = true;
            base.Dispatch(AreaCode.CHARACTER, CharacterEvent.ConstraintPour, null);
        }
        else
        {
            base.Dispatch(AreaCode.UI, UIEvent.FightTimeOut, model.data.times);
        }
    }

    /// <summary>
    /// Same countdown rule as the bottom-pour timer, but for playing a hand; the final tick forces
    /// ConstraintHandCard once.
    /// </summary>
    private void handTimeOutUpdate(string json)
    {
        if (isHand)
        {
            return;
        }
        CountDownTimeModel model = EncodeTool.JsonToObject<CountDownTimeModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        if (model.data.times == 1)
        {
            isHand = true;
            base.Dispatch(AreaCode.CHARACTER, CharacterEvent.ConstraintHandCard, null);
        }
        else
        {
            base.Dispatch(AreaCode.UI, UIEvent.FightTimeOut, model.data.times);
        }
    }

    /// <summary>
    /// Reads the reply by hand through LitJson instead of EncodeTool. isJoinHall is set before the
    /// error check, so it stays true even when the reply reports an error.
    /// </summary>
    private void enterHall(string json)
    {
        NetManager.Instance.isJoinHall = true;
        JsonData jsonData= JsonMapper.ToObject(json);
        
        ReceiveHallModel model=new ReceiveHallModel();
        HallInfoData data=new HallInfoData();
        
        model.error_code= int.Parse((jsonData["error_code"]).ToString()) ;

        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }

        // A value of 1500.5 is parsed as a float and stored on UserDto as the string "1500.5".
        data.game_neili=float.Parse( (jsonData["data"]["game_neili"]).ToString());
        Models.GameModel.UserDto.game_neili = data.game_neili.ToString();//更新内力
        data.nickname= (jsonData["data"]["nickname"]).ToString();
        model.data = data;
        base.Dispatch(AreaCode.UI, UIEvent.ShowHallInfo, model);
       
    }


    /// <summary>
    /// Clears the hall flag before closing the connection.
    /// </summary>
    private void exitHall()
    {
        NetManager.Instance.isJoinHall = false;
        NetManager.Instance.EndConect();
    }

    /// <summary>
    /// Copies the win, lose, draw and session counts into UserDto as strings, then pushes the panel
    /// before dispatching the values.
    /// </summary>
    private void getMyCombatInfo(string json)
    {
        CombatModel model = EncodeTool.JsonToObject<CombatModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
     
        Models.GameModel.UserDto.Win = model.data.win.ToString();
        Models.GameModel.UserDto.Lose = model.data.lose.ToString();
        Models.GameModel.UserDto.Draw = model.data.draw.ToString();
        Models.GameModel.UserDto.GameCount = model.data.game_session.ToString();
        UIManager.Instance.PushPanel(UIPanelType.CombatPanel);
        base.Dispatch(AreaCode.UI, UIEvent.SetFightCombatValue, model);
    }

    private void systemMsg(string json)
    {
        ReceiveSystemMsgModel model = EncodeTool.JsonToObject<ReceiveSystemMsgModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        UIManager.Instance.PushPanel(UIPanelType.SystemMsgPanel);
        base.Dispatch(AreaCode.UI, UIEvent.ShowSystemMsg, model);
    }

    /// <summary>
    /// init runs before the error check, so a failed create still drops any previous room's
    /// players. The creator's reply has no member list to seat.
    /// </summary>
    private void createRoom(string json)
    {
        init();
        ReceiveRoomModel model = EncodeTool.JsonToObject<ReceiveRoomModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        // The room id is kept as a string for MsgCenter and parsed to an int for RoomDto; a
        // non-numeric rId makes int.Parse throw.
        MsgCenter.Rid = model.data.rId;
        type = GameType.Ready;

        roomPourType = model.data.pourtype;
        Models.GameModel.RoomDto.RoomId = int.Parse(model.data.rId);
        UIManager.Instance.PushPanel(UIPanelType.FightPanel);
        base.Dispatch(AreaCode.UI, UIEvent.TriggerRoom, model);
    }

    /// <summary>
    /// Like createRoom, but also seats the members already in the room.
    /// </summary>
    private void joinRoom(string json)
    {
        init();
        ReceiveRoomModel model = EncodeTool.JsonToObject<ReceiveRoomModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        type = GameType.Ready;
        roomPourType = model.data.pourtype;
        MsgCenter.Rid = model.data.rId;
        Models.GameModel.RoomDto.RoomId = int.Parse(model.data.rId);
        UIManager.Instance.PushPanel(UIPanelType.FightPanel);
        addRoom(model);
        base.Dispatch(AreaCode.UI, UIEvent.TriggerRoom, model);
    }

    /// <summary>
    /// Seats the other members in list order at seats 0, 1, 2 and so on, skipping the local id.
    /// index advances only when someone is actually seated. For example, the list [local 7, 12, 15]
    /// puts 12 at seat 0 and 15 at seat 1, and closes both seat buttons. Callers run init first, so
    /// the refresh branch is reached only by a repeated id in the same list.
    /// </summary>
    private void addRoom(ReceiveRoomModel model)
    {
       
        if (model.list != null && model.list.Count > 0)
        {
            int index = 0;
            for (int i = 0; i < model.list.Count; i++)
            {
                int id = model.list[i].id;
                if (!players.ContainsKey(id))
                {
                    PlayerCtr player=null;
                    if (id != PlayerPrefs.GetInt("LocalId"))
                    {
                        // Seat objects are named by their number under the panel; deletePlayer
                        // later reads that name back as the seat index.
                        player = GameObject.Find("FightPanel(Clone)/" + index + "/Player").GetComponent<PlayerCtr>();
                        
                        players.Add(id, player);
                        players[id].SetActive(true);
                        players[id].SetInfo(model.list[i]);

                        base.Dispatch(AreaCode.CHARACTER, CharacterEvent.CloseSeatBtn, index);
                     
                        index++;
                    }
                }
                else
                {
                  
                    players[id].SetActive(true);
                    players[id].SetInfo(model.list[i]);
                }
            }
        }
    }

    /// <summary>
    /// Same flow as joinRoom, triggered by fast matching.
    /// </summary>
    private void fastMatchingRoom(string json)
    {
        init();
        ReceiveRoomModel model = EncodeTool.JsonToObject<ReceiveRoomModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        type = GameType.Ready;

        roomPourType = model.data.pourtype;
        MsgCenter.Rid = model.data.rId;
        Models.GameModel.RoomDto.RoomId = int.Parse(model.data.rId);
        UIManager.Instance.PushPanel(UIPanelType.FightPanel);
        addRoom(model);
        base.Dispatch(AreaCode.UI, UIEvent.TriggerRoom, model);
    }

    private void roomDissolve()
    {

    }

    /// <summary>
    /// Has no error_code check. It ignores ids already seated and the local player.
    /// </summary>
    private void addPlayer(string json)
    {
        ReceiveRoomModel model = EncodeTool.JsonToObject<ReceiveRoomModel>(json);
        int id = model.data.id;
        if (players.ContainsKey(id))
        {
            return;
        }
        if (id != PlayerPrefs.GetInt("LocalId"))
        {
            // The first seat that is neither closed nor taken by a player still in the room.
            int count = 0;
            PlayerCtr player ;
            for (;;)
            {
                player = GameObject.Find("FightPanel(Clone)/" + count + "/Player").GetComponent<PlayerCtr>();
                if (player.isCloseSeat || players.ContainsValue(player))
                {
                    count++;
                }
                else
                {
                    break;
                }
            }
            base.Dispatch(AreaCode.CHARACTER, CharacterEvent.CloseSeatBtn, count);
            players.Add(id, player);
            players[id].SetActive(true);

            players[id].SetInfo(model.data);
        }
    }

    /// <summary>
    /// Serves both leaving and disconnecting. An unknown id, including the local one, is ignored.
    /// The seat is reset and removed before its button is reopened.
    /// </summary>
    private void deletePlayer(string json)
    {
        ReceiveReadyModel model = EncodeTool.JsonToObject<ReceiveReadyModel>(json);
        if (model.error_code != 200)
        {
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        int id = int.Parse(model.data.id);
        if (!players.ContainsKey(id))
        {
            return;
        }
        // Relies on seat parents being named "0", "1", … as in addRoom's lookup path.
        int seatIndex = int.Parse(players[id].transform.parent.name);
        players[id].init();
        players.Remove(id);
        base.Dispatch(AreaCode.CHARACTER, CharacterEvent.OpenSeatBtn, seatIndex);
       
    }

    /// <summary>
    /// Confirms the local player's own ready request; the character side shows it only after the
    /// server accepts.
    /// </summary>
    private void myReady(string json)
    {
        ReceiveReadyModel model = EncodeTool.JsonToObject<ReceiveReadyModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        base.Dispatch(AreaCode.CHARACTER, CharacterEvent.Ready, true);
    }

    private void myCancelReady(string json)
    {
        ReceiveReadyModel model = EncodeTool.JsonToObject<ReceiveReadyModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        base.Dispatch(AreaCode.CHARACTER, CharacterEvent.Ready, false);
    }

    /// <summary>
    /// Only reports errors; a successful kick has no effect here because the kicked player's own
    /// message drives the change.
    /// </summary>
    private void kickedPlayer(string json)
    {
        ReceiveKickedModel model = EncodeTool.JsonToObject<ReceiveKickedModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
    }

    /// <summary>
    /// players never holds the local id, so a local kick always takes the first branch and shows
    /// KickedOutPanel. Kicks of other players free their seat like deletePlayer does.
    /// </summary>
    private void myKicked(string json)
    {
        ReceiveReadyModel model = EncodeTool.JsonToObject<ReceiveReadyModel>(json);
        if (model.error_code != 200)
        {
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }

        int id = int.Parse(model.data.id);
        if (!players.ContainsKey(id))
        {
            if (id == PlayerPrefs.GetInt("LocalId"))
            {
                UIManager.Instance.PushPanel(UIPanelType.KickedOutPanel);
            }
            return;
        }
        if (id != PlayerPrefs.GetInt("LocalId"))
        {
            int seatIndex = int.Parse(players[id].transform.parent.name);
            players[id].init();
            players.Remove(id);
            base.Dispatch(AreaCode.CHARACTER, CharacterEvent.OpenSeatBtn, seatIndex);
        }
    }


    private void startGame(string json)
    {
        ReceiveStartGameModel model = EncodeTool.JsonToObject<ReceiveStartGameModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        base.Dispatch(AreaCode.CHARACTER, CharacterEvent.StartGame, null);
    }

    /// <summary>
    /// Marks another player ready; ids that are not seated are ignored.
    /// </summary>
    private void ready(string json)
    {
        ReceiveReadyModel model = EncodeTool.JsonToObject<ReceiveReadyModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        int id = int.Parse(model.data.id);

        if (players.ContainsKey(id))
        {
            players[id].Ready(true);
        }
    }

    private void cancelReady(string json)
    {
        ReceiveReadyModel model = EncodeTool.JsonToObject<ReceiveReadyModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        int id = int.Parse(model.data.id);

        if (players.ContainsKey(id))
        {
            players[id].Ready(false);
        }
    }

    /// <summary>
    /// Tells every seated player and then the local side that pouring has started, all with the
    /// room's pour type.
    /// </summary>
    private void startBottomPour()
    {
        type = GameType.BottomPour;
        foreach (var player in this.players.Values)
        {
            player.starBottomPour(this.roomPourType);
        }
        base.Dispatch(AreaCode.CHARACTER, CharacterEvent.StartBottomPour, this.roomPourType);
    }

    private void myBottomPour(string json) 
	{
		ReceivePourModel model = EncodeTool.JsonToObject<ReceivePourModel>(json);
		if (model.error_code != 200) {
			Debug.LogError (model.msg);
			base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
			return;
		}
		base.Dispatch(AreaCode.CHARACTER, CharacterEvent.BottomPourSuccess, null);
	}

    /// <summary>
    /// Passes the pour value as received to the matching seat.
    /// </summary>
    private void bottomPour(string json)
    {
        ReceivePourModel model = EncodeTool.JsonToObject<ReceivePourModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }

        int id = int.Parse(model.data.id);

        if (players.ContainsKey(id))
        {
            players[id].BottomPourSucess(model.data.pour);
        }
    }

    /// <summary>
    /// Setting isPour stops a late bottom-pour countdown from forcing a pour, and PlayHand lets
    /// hand countdowns through.
    /// </summary>
    private void deal()
    {
        this.isPour = true;
        this.type = GameType.PlayHand;
        foreach (var player in this.players.Values)
        {
            player.Deal();
        }
        base.Dispatch(AreaCode.CHARACTER, CharacterEvent.Deal, null);
    }

    private void myPlayerAHand(string json)
    {
        ReceiveHandModel model = EncodeTool.JsonToObject<ReceiveHandModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        base.Dispatch(AreaCode.CHARACTER, CharacterEvent.PlayAHand, null);
    }

    /// <summary>
    /// Plays the hand on the matching seat; unseated ids are ignored.
    /// </summary>
    private void playAHand(string json)
    {
        ReceiveHandModel model = EncodeTool.JsonToObject < ReceiveHandModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }

        int id = int.Parse(model.data.id);

        if (players.ContainsKey(id))
        {
            players[id].PlayAHand();
        }
    }

    /// <summary>
    /// The flags and phase are set before both checks, so even a repeated or failed result stops
    /// hand timers and ends the game. isResult is set only after success, so a later valid result
    /// can still show the panel.
    /// </summary>
    private void combatResult(string json)
    {
        this.isHand = true;
        this.type = GameType.GameOver;
        if (isResult)
        {
            return;
        }
        ReceiveCombatModel model = EncodeTool.JsonToObject < ReceiveCombatModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        isResult = true;
        base.Dispatch(AreaCode.UI, UIEvent.FightGameOver, null);
        UIManager.Instance.PushPanel(UIPanelType.GameOverPanel);
        base.Dispatch(AreaCode.UI, UIEvent.GetGameResult, model);
    }

    /// <summary>
    /// Overwrites the shared UserDto with the inquired player's data before showing it; win and
    /// game_neili are stored as strings.
    /// </summary>
    private void getInquirePlayerInfo(string json)
    {
        ReceivePlayerInfoModel model = EncodeTool.JsonToObject < ReceivePlayerInfoModel>(json);
        if (model.error_code != 200)
        {
            Debug.LogError(model.msg);
            base.Dispatch(AreaCode.UI, UIEvent.OpenPromptMessage, model.msg);
            return;
        }
        Models.GameModel.UserDto.nickname = model.data.nickname;
        Models.GameModel.UserDto.mem_id = model.data.menpai;
        Models.GameModel.UserDto.id = model.data.id.ToString();
        Models.GameModel.UserDto.game_neili = model.data.game_neili.ToString();
        Models.GameModel.UserDto.Sex =model.data.sex;
        Models.GameModel.UserDto.Win = model.data.win.ToString();
        UIManager.Instance.PushPanel(UIPanelType.PlayerInfoPanel);
        base.Dispatch(AreaCode.UI, UIEvent.ShowPlayerInfo, model);
    }

    /// <summary>
    /// Same reset as a dissolution, without the dissolve panel.
    /// </summary>
    public override void DisConnected()
    {
        init();
        base.Dispatch(AreaCode.UI, UIEvent.ResetPanel, null);
    }
}
