/*
 * Checks EncodeTool's byte formats: length-prefixed packet framing over a shared cache, object
 * serialization limited to the game's types, protobuf round trips with the socket message layout,
 * and JSON into model classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Xunit;

public class EncodeToolTests
{
    [Fact]
    public void PacketFramingTakesOnePacketAndKeepsTheRest()
    {
        byte[] first = EncodeTool.EncodePacket(new byte[] { 1, 2, 3 });
        // A four-byte little-endian length comes first, then the payload: 3 bytes give 3, 0, 0, 0.
        Assert.Equal(new byte[] { 3, 0, 0, 0, 1, 2, 3 }, first);
        List<byte> cache = first.Concat(EncodeTool.EncodePacket(new byte[] { 9, 8 })).ToList();
        // Dropping the last byte leaves the second packet short: its header says 2, but only 9
        // follows.
        cache.RemoveAt(cache.Count - 1);

        Assert.Equal(new byte[] { 1, 2, 3 }, EncodeTool.DecodePacket(ref cache));
        Assert.Equal(new byte[] { 2, 0, 0, 0, 9 }, cache);
        // A short packet gives null and leaves the cache as it was, 5 bytes.
        Assert.Null(EncodeTool.DecodePacket(ref cache));
        Assert.Equal(5, cache.Count);
        cache.Add(8);
        Assert.Equal(new byte[] { 9, 8 }, EncodeTool.DecodePacket(ref cache));
        Assert.Empty(cache);
        Assert.Null(EncodeTool.DecodePacket(ref cache));
    }

    [Fact]
    public void ObjectRoundTripKeepsTheGamesTypesAndRefusesAForeignOne()
    {
        ItemDto item = (ItemDto)EncodeTool.DecodeObj(EncodeTool.EncodeObj(new ItemDto(7, "太极剑谱", "3", 2, "u", "99%")));
        Assert.Equal((7, "太极剑谱", "3", 2, "99%"), (item.ItemID, item.Name, item.Price, item.Count, item.Haoping));
        byte[] foreign = EncodeTool.EncodeObj(new Version(1, 5));
        Assert.Throws<SerializationException>(() => EncodeTool.DecodeObj(foreign));
    }

    [Fact]
    public void ProtobufRoundTripAndTheMessageLayout()
    {
        Room room = new Room { roomId = 12, player = new List<GameUser> { new GameUser { nickName = "李逍遥", combat = new Combat { win = "3" } } } };
        byte[] bytes = EncodeTool.PBSerialize(room);
        Room back = EncodeTool.PBDSerialize<Room>(bytes);
        Assert.Equal((12, "李逍遥", "3"), (back.roomId, back.player[0].nickName, back.player[0].combat.win));
        Assert.Equal("李逍遥", ((Room)EncodeTool.PBDSerialize(bytes, typeof(Room))).player[0].nickName);
        Assert.Empty(EncodeTool.PBSerialize(null));

        // OpCode and SubCode as two little-endian Int32s, then the value's protobuf bytes to the end.
        byte[] msg = EncodeTool.EncodeMsg(new SocketMsg(1001, 2, "hall"));
        // 1001 is 0x3E9, so OpCode is written E9 03 00 00.
        Assert.Equal(new byte[] { 0xE9, 3, 0, 0, 2, 0, 0, 0 }, msg.Take(8));
        Assert.Equal("hall", EncodeTool.PBDSerialize<string>(msg.Skip(8).ToArray()));
        // A null value adds no bytes after the 8-byte header.
        Assert.Equal(8, EncodeTool.EncodeMsg(new SocketMsg(1001, 2, null)).Length);
    }

    [Fact]
    public void JsonFillsTheModelsFloatsFromDoubles()
    {
        ReceivePlayerInfoModel m = EncodeTool.JsonToObject<ReceivePlayerInfoModel>(
            "{\"code\":1,\"msg\":\"ok\",\"data\":{\"nickname\":\"赵灵儿\",\"id\":1002,\"win\":0.75,\"game_neili\":1200.5}}");
        Assert.Equal((1, "赵灵儿", 1002), (m.code, m.data.nickname, m.data.id));
        // The JSON's doubles land in float fields.
        Assert.Equal((0.75f, 1200.5f), (m.data.win, m.data.game_neili));
    }
}
