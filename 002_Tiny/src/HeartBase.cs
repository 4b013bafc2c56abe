/*
 * Closes the room and lobby socket connections when the application quits.
 */
using UnityEngine;

public class HeartBase : MonoBehaviour {
  
	void OnApplicationQuit()
	{
    SocketMgr.room.CloseConnect();
    SocketMgr.lobby.CloseConnect();
	}
	
}
