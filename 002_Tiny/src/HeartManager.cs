/*
 * Drives per-frame game time and socket polling. Update calls GameTime.UpdateTime when
 * Common.GAME_FRAME is 60 and UpdateTime30 for any other value, and FixedUpdate advances time and
 * polls both sockets again, so they are polled in both loops. Awake publishes the instance through
 * ins.
 */
using UnityEngine;

public class HeartManager : HeartBase
{
  private static HeartManager instance;
  private int frameCounter;

  #region 游戏管理
  static bool _isPause = false;
  public static bool isPause
  {
    get { return _isPause; }
    set { _isPause = value; }
  }
  #endregion

  public static HeartManager ins
  {
    get { return instance; }
  }

  void Start()
  {
    Common.SLOW_TIMES = 1;
  }
  void Update()
  {
    if (Common.GAME_FRAME == 60) Update60(); else Update30();
  }
  private void Update60()
  {
    GameTime.UpdateTime();
    frameCounter++;

    SocketMgr.room.Update();
    SocketMgr.lobby.Update();
  }
  private void Update30()
  {
    GameTime.UpdateTime30();
    frameCounter++;

    SocketMgr.room.Update();
    SocketMgr.lobby.Update();
  }


  private void FixedUpdate()
  {
    GameTime.UpdateTime();
    SocketMgr.room.Update();
    SocketMgr.lobby.Update();
  }

  void OnDestroy()
  {
    // Resets the static pause flag so it does not carry over to a later instance.
    isPause = false;
  }

  void Awake()
  {
    instance = this;
  }


}
