using UnityEngine;

/// <summary>
/// RoomId stays zero until an opened or joined room sets it.
/// </summary>
public class RoomDto  {

    /// <summary>
    /// 开启或者进入房间Id
    /// </summary>
    public int RoomId;

    public RoomDto() {

    }
}
