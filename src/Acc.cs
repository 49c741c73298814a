/*
 * Protobuf contract carrying id (tag 1), ac (tag 2) and Pwd (tag 99).
 */
using ProtoBuf;


[ProtoContract]
public class Acc
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public int ac;
    [ProtoMember(99)]
    public string Pwd;
}
