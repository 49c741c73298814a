/*
 * Protocol-buffer contract for a friend entry, read and written by protobuf-net through the PB
 * methods of EncodeTool. Field 1 is the int id and field 2 the nickname, both marked required, and
 * field 3 is an optional message code that starts as an empty string.
 */
namespace Friend {

  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"Friend")]
  public class Friend : global::ProtoBuf.IExtensible {
    public Friend() {}

    private int _id;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set {
        _id = value;
      }
    }

    private string _nickName;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"nickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string nickName {
      get { return _nickName; }
      set {
        _nickName = value;
      }
    }

    private string _msgCode = "";
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"msgCode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string msgCode {
      get { return _msgCode; }
      set {
        _msgCode = value;
      }
    }

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// protobuf-net keeps fields it does not recognize in extensionObject, creating it on first
    /// need when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

}
