/*
 * Declares ZhanjiDataLogic with only an empty public constructor.
 */
using LitJson;

public class ZhanjiDataLogic {
	public ZhanjiDataLogic()
	{
	}
}
