/*
 * Lazily created singleton for the help screen's data; its constructor is private and Init has an
 * empty body.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpDataLogic
{

    private static HelpDataLogic instance;
    private HelpDataLogic() { }
    public static HelpDataLogic ins
    {
        get
        {
            if (instance == null)
            {
                instance = new HelpDataLogic();
            }
            return instance;
        }
    }

    public void Init()
    {

    }
}
