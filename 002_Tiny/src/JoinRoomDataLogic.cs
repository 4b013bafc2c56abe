/// <summary>
/// Lazily created singleton reached through ins, whose Init does nothing and which holds no state.
/// </summary>
public class JoinRoomDataLogic
{
	private static JoinRoomDataLogic instance;

	private JoinRoomDataLogic () {}
	public static JoinRoomDataLogic ins 
	{
		get {
			if (instance == null)
			{
				instance = new JoinRoomDataLogic ();
			}
			return instance;
		}
	}

	public void Init()
	{

	}
}
