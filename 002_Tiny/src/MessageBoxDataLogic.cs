/*
 * Lazily created singleton reached through ins; its constructor calls Init, and both Init and
 * StartGameServer have empty bodies.
 */
using UnityEngine;
using LitJson;
class MessageBoxDataLogic
{

	private static MessageBoxDataLogic instance;
    private MessageBoxDataLogic()
    {
        Init();
    }

    public void Init()
	{

	}

    public static MessageBoxDataLogic ins
    {
        get
        {
            if (instance == null)
            {
                instance = new MessageBoxDataLogic();
            }
            return instance;
        }
    }

    public void StartGameServer()
    {
    }
}
