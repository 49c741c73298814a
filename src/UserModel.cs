/*
 * protobuf-net message contracts; the ProtoMember numbers give each field's tag on the wire.
 * GameUser nests a Combat record, Room holds a list of GameUser, and RoomList holds a list of
 * Room, so each level serializes as a nested message. Combat counts are strings, while the room
 * and state fields are ints. MsgCode carries only constants.
 */
using System.Collections.Generic;
using System.Net.Sockets;

using ProtoBuf;

/// <summary>
/// Win, lose and draw counts and the session are carried as strings, not numbers.
/// </summary>
[ProtoContract]
public class Combat
{
    [ProtoMember(1)]
    public string session;
    [ProtoMember(2)]
    public string win;
    [ProtoMember(3)]
    public string lose;
    [ProtoMember(4)]
    public string draw;
    [ProtoMember(5)]
    public string msgCode;
}


/// <summary>
/// A player's profile together with room state: login, ready and in-room flags, pour, banker flag
/// and hand.
/// </summary>
[ProtoContract]
public class GameUser
{
    [ProtoMember(1)]
   public string id;
    [ProtoMember(2)]
   public string nickName;
    [ProtoMember(3)]
   public string force;
    [ProtoMember(4)]
    public string headImg;
    /// <summary>
    /// Nested message; it stays null when the sender omits it.
    /// </summary>
    [ProtoMember(5)]
    public Combat combat;
    [ProtoMember(6)]
    public int loginState;
    [ProtoMember(7)]
    public int readyState;
    [ProtoMember(8)]
    public int inRoomState;
    [ProtoMember(9)]
    public int pour;
    [ProtoMember(10)]
    public int isBanker;
    [ProtoMember(11)]
    public string hand;
    [ProtoMember(12)]
    public string krik;
}
[ProtoContract]
public class Message
{
    [ProtoMember(1)]
    public string title;
    [ProtoMember(2)]
    public string content;
    [ProtoMember(3)]
    public string state;
}

[ProtoContract]
public class Model
{
    [ProtoMember(1)]
    public string msgCode;
      
}

/// <summary>
/// const members are static in C#, so an instance carries none of them; callers read the codes as
/// MsgCode.inHall and so on.
/// </summary>
[ProtoContract]
public class MsgCode
{
    [ProtoMember(1)]
    public const int inHall = 1001;

    [ProtoMember(2)]
    public const int createRoom = 1002;

    [ProtoMember(3)]
    public const int joinRoom = 1003;

    [ProtoMember(4)]
    public const int speed = 1004;

    [ProtoMember(5)]
    public const int message = 1005;

    [ProtoMember(6)]
    public const int combat = 1006;

    [ProtoMember(7)]
    public const int friendList = 1007;

    [ProtoMember(8)]
    public const int gamesMessage = 1008;
}

/// <summary>
/// player lists the room's members, each serialized as a nested GameUser.
/// </summary>
[ProtoContract]
public class Room
{
    [ProtoMember(1)]
    public int roomId;
    [ProtoMember(2)]
    public string intro;
    [ProtoMember(3)]
    public int islock;
    [ProtoMember(4)]
    public string password;
    [ProtoMember(5)]
    public int member;
    [ProtoMember(6)]
    public List<GameUser> player;


}
/// <summary>
/// Groups rooms under one id.
/// </summary>
[ProtoContract]
public class RoomList
{
    [ProtoMember(1)]
    public string id;
    [ProtoMember(2)]
    public List<Room> rooms;
}
