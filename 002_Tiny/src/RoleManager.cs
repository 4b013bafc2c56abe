/*
 * Lazily created shared holder for the player's login reply, room creation reply and game port
 * reply.
 */
using UnityEngine;

public class RoleManager
{
  public S2CLogin roleInfo;
  public S2CCreateRoom createRoominfo;
  public S2CGetGamePort gamePort;

  private static RoleManager instance;

  private RoleManager()
  {
  }
  public static RoleManager ins
  {
    get
    {
      if (instance == null)
        instance = new RoleManager();
      return instance;
    }
  }
}
