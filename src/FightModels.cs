/*
 * Plain data classes for fight messages. The Receive* types share a code, error_code and msg
 * envelope with a data or list payload. FightHandler reads that payload only after error_code
 * equals 200. The other classes carry a code plus ids or values, and each has an empty constructor
 * and one that sets every field. Many ids are strings that the handler turns into ints with
 * int.Parse, while PlayerInfoData.id is already an int.
 */
using System;
using System.Collections.Generic;

    /// <summary>
    /// Holds a code, a player id and a room id, all set by the three-argument constructor.
    /// </summary>
    public class AddRoomModel
    {
        public int code;
        public string id;

        public string roomId;
       public AddRoomModel()
        {
        }

        public AddRoomModel(int code, string id, string roomId)
        {
            this.code = code;
            this.id = id;
            this.roomId = roomId;
        }

    }


    /// <summary>
    /// Pour amount kept as a string alongside the code and player id.
    /// </summary>
    public class BottomPourModel
    {
        public int code;
        public string id;
        public string pour;
        public BottomPourModel()
        {
        }

        public BottomPourModel(int code, string id,string pour)
        {
            this.code = code;
            this.id = id;
            this.pour = pour;
        }
    }


    /// <summary>
    /// FightHandler copies these counts into UserDto as strings and then passes the whole model to
    /// the combat panel.
    /// </summary>
    public class CombatModel
    {
        public int code;
        public int error_code;
        public string msg;
        public CombaData data;
    }

    public class CombaData{
        public int win;
        public int lose;
        public int draw;
        public int game_session;

        public CombaData()
        {
        }
        public CombaData(int win, int lose, int draw, int game_session)
        {
            this.win = win;
            this.lose = lose;
            this.draw = draw;
            this.game_session = game_session;
            }
    }
    /// <summary>
    /// Countdown reply; a times value of 1 makes FightHandler force the pending action.
    /// </summary>
    public class CountDownTimeModel
    {
        public int code;
        public int error_code;
        public string msg;
        public TimeData data;
    }

    public class TimeData
    {
        public int times;
    }

    /// <summary>
    /// Marked Serializable for Unity and .NET serializers; its payload class datas is not marked.
    /// </summary>
    [Serializable]
    public class CreateRoomModel
    {
        public int code;
        public datas data;
    }
    /// <summary>
    /// All room settings, isLock included, are strings.
    /// </summary>
    public class datas
    {
        public string id;
        public string intro;
        public string isLock;
        public string password;
        public string pourtype;

        public datas()
        {
        }

        public datas(string id, string intro, string isLock, string password,string pourtype)
        {
            this.id = id;
            this.intro = intro;
            this.isLock = isLock;
            this.password = password;
            this.pourtype = pourtype;
        }
    }


    public class FastMatchingRoomModel
    {
        public int code;
        public string id;
        public string pourtype;
        public FastMatchingRoomModel()
        { }

        public FastMatchingRoomModel(int code, string id, string pourtype)
        {
            this.code = code;
            this.id = id;
            this.pourtype = pourtype;
        }
    }



    /// <summary>
    /// Pairs a flag with a room id; it has no envelope fields.
    /// </summary>
    public class IdentityModel
    {
        public bool isLeizhu;
        public string rId;

        public IdentityModel()
        { }
        public IdentityModel(bool isLeizhu, string rId)
        {
            this.isLeizhu = isLeizhu;
            this.rId = rId;
        }
    }

    /// <summary>
    /// Carries a code with both a room id and a player id.
    /// </summary>
    public class MessageCode
    {
        public int code;
        public string rId;
        public string id;

        public MessageCode()
        {
        }

        public MessageCode(int code, string rId, string id)
        {
            this.code = code;
            this.rId = rId;
            this.id = id;
        }
    }
   

    public class PlayerModel
    {
        public int Id;
        public int NeiliValue;
        public string NickName;

        public PlayerModel()
        {
        }
        public PlayerModel(int id, int neiliValue, string nickName)
        {
            this.Id = id;
            this.NeiliValue = neiliValue;
            this.NickName = nickName;
        }
    }

   

    /// <summary>
    /// data is a list, one entry per player in the result.
    /// </summary>
    public class ReceiveCombatModel
    { 
            public int code;
            public int error_code;
            public string msg;
            public List<ResultCombatData> data;
    }

    /// <summary>
    /// Every value except id and isbanker is a string.
    /// </summary>
    public class ResultCombatData {
        public int id;
        public int isbanker;
        public string nickName;
        public string hand;
        public string count;
        public string state;
    }




    /// <summary>
    /// enterHall builds this by hand and fills only error_code, game_neili and nickname.
    /// </summary>
    public class ReceiveHallModel
    {
        public int code;
        public int error_code;
        public string msg;
        public HallInfoData data;
    }

    public class HallInfoData
    {
       public float game_neili;
       public string nickname;
        public string sex;
    }
   

    public class ReceiveHandModel
    {
        public int code;
        public int error_code;
        public string msg;
        public HandDada data;
    }

    /// <summary>
    /// id is a string that playAHand converts with int.Parse.
    /// </summary>
    public class HandDada
    {
        public string id;
    }

    public class  ReceiveKickedModel
    {
        public int code;
        public int error_code;
        public string msg;
    }

    public class ReceivePlayerInfoModel
    {
        public int code;
        public int error_code;
        public string msg;
        public InquirePlayerInfoData data;
    }

    /// <summary>
    /// win and game_neili are floats and are stored on UserDto through ToString.
    /// </summary>
    public  class InquirePlayerInfoData
    {
        public string menpai;
        public string nickname;
        public int id;
        public float win;
       public float game_neili;
        public string sex;
    }

    public  class ReceivePourModel
    {
        public int code;
        public int error_code;
        public string msg;
        public PourData data;
    }
    public class PourData
    {
        public string id;
        public string pour;

        public PourData()
        {
        }

        public PourData(string id, string pour)
        {
            this.id = id;
            this.pour = pour;
        }
    }


    /// <summary>
    /// Shared by ready, cancel-ready, leave, disconnect and kick replies.
    /// </summary>
    public class ReceiveReadyModel
    {
        public int code;
        public int error_code;
        public string msg;
        public ReadyData data;
    }
    /// <summary>
    /// A non-numeric id makes the handlers' int.Parse throw.
    /// </summary>
    public class ReadyData
    {
        public string id;
        public ReadyData()
        {
        }
        public ReadyData(string id)
        {
            this.id = id;
        }
    }


    /// <summary>
    /// data holds either room settings (rId, pourtype) or a single joining player. list holds the
    /// existing members for join and fast-match replies.
    /// </summary>
    public class ReceiveRoomModel
    {
        public int code;
        public int error_code;
        public string msg;
        public PlayerInfoData data;
        public List<PlayerInfoData> list;
    }
    /// <summary>
    /// id is an int that is compared directly with the stored LocalId.
    /// </summary>
    public class PlayerInfoData
    {
        public string rId;
        public int isbanker;
        public string nickname;
        public float game_neili;
        public int id;
        public string sex;
        public string pourtype;
        public int readystate;
    }


    public class ReceiveStartGameModel
    {
        public int code;
        public int error_code;
        public string msg;
    }


    /// <summary>
    /// list holds the message strings for the system message panel.
    /// </summary>
    public class ReceiveSystemMsgModel
    {
        public int code;
        public int error_code;
        public string msg;
        public List<string> list;
    }

    /// <summary>
    /// The constructor's assignment order does not matter; every field ends up set.
    /// </summary>
    public class SeatCloseOrOpenCode
    {
        public int code;
        public string id;
        public string rId;
        public int index;
        public SeatCloseOrOpenCode()
        {
        }

        public SeatCloseOrOpenCode(int code, string id,string rId,int index)
        {
            this.code = code;
            this.rId = rId;
            this.index = index;
            this.id = id;
        }
    }

   



    /// <summary>
    /// Marked Serializable, so Unity and .NET serializers accept it.
    /// </summary>
    [Serializable]
    public class SocketMessage
    {
        public int code;
        public string id;
        public SocketMessage()
        {
        }

        public SocketMessage(int code, string id)
        {
            this.code = code;
            this.id = id;
        }
    }
    /// <summary>
    /// Has only the two-argument constructor, so both fields are set on creation.
    /// </summary>
    public class TimeCode
    {
        public int timer;
        public TimeType type;
        public TimeCode(int timer, TimeType type)
        {
            this.timer = timer;
            this.type = type;
        }
    }
