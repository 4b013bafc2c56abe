/// <summary>
/// A lazily created shared holder for playback state: the mode flag, the current index and the
/// loaded playback data.
/// </summary>
public class PlaybackManager
{
	private static PlaybackManager ins;
	public static PlaybackManager Ins
	{
		get
		{
			if (ins == null)
			{
				ins = new PlaybackManager();
			}
			return ins;
		}
	}
    public bool isPlaybackMode = false;
    public int currrentIndex = 0;
    public S2CPlaybackData playbackData;
    public MsgProtoData ddddddd;
}
