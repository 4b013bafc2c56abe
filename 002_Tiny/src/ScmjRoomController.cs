/*
 * Four-seat room controller whose constructor creates a player for each seat index from 0 to 3.
 */
using protobean;
using UnityEngine;

/// <summary>
/// Desc:血战
/// </summary>
public class ScmjRoomController : RoomController
{
    public const int PLAYERCOUNT = 4;
    public ScmjRoomController() : base()
    {
        for (int seat = 0; seat < PLAYERCOUNT; seat++)
        {
            this.InitPlayer((SeatType)seat);
        }
    }
}
