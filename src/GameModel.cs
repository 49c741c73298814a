/*
 * Holds the current user record and room. Id reads UserDto.id, so it follows whichever UserDto is
 * currently assigned.
 */
using UnityEngine;

public class GameModel  {

    /// <summary>
    /// Both parts are created up front, so Id never meets a null UserDto unless a caller sets one.
    /// </summary>
    public GameModel() {
        this.UserDto = new UserDto();
        this.RoomDto = new RoomDto();
    }

    public UserDto UserDto { get; set; }

    public string Id {
        get {
            return this.UserDto.id;
        }
    }

    /// <summary>
    /// 房间
    /// </summary>
    public RoomDto RoomDto
    {
        get; set;
    }
}
