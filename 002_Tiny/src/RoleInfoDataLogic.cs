public class RoleInfoDataLogic
{
    private static RoleInfoDataLogic instance;

    /// <summary>
    /// Private constructor, so ins is the only way to get an instance.
    /// </summary>
    private RoleInfoDataLogic()
    {

    }

    public static RoleInfoDataLogic ins
    {
        get
        {
            if (instance == null)
            {
                instance = new RoleInfoDataLogic();
            }
            return instance;
        }
    }
    public void Init()
    {

    }
}
