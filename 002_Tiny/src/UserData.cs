/// <summary>
/// Holds one user's profile: id, nickname, sex, coin and diamond balances, icon address and login
/// token. Each property only reads or writes its private field, with no checks, conversion or
/// change events, so a setter stores whatever it is given, null strings included. Coins and
/// Diamonds are doubles, while S2CAccountInfo carries coin and gem as strings, so filling one from
/// the other needs a parse.
/// </summary>
public class UserData
{

    int uid;
    string name;
    int sex;
    double coins;
    double diamonds;
    string headUrl;
    string token;
    /// <summary>
    /// 用户id
    /// </summary>
    public int Uid
    {
        get
        {
            return uid;
        }

        set
        {
            uid = value;
        }
    }
    /// <summary>
    /// 昵称
    /// </summary>
    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }
    /// <summary>
    /// 性别
    /// </summary>
    public int Sex
    {
        get
        {
            return sex;
        }

        set
        {
            sex = value;
        }
    }

    /// <summary>
    /// 金币
    /// </summary>
    public double Coins
    {
        get
        {
            return coins;
        }

        set
        {
            coins = value;
        }
    }
    /// <summary>
    /// 钻石
    /// </summary>
    public double Diamonds
    {
        get
        {
            return diamonds;
        }

        set
        {
            diamonds = value;
        }
    }
    /// <summary>
    /// 图标地址
    /// </summary>
    public string HeadUrl
    {
        get
        {
            return headUrl;
        }

        set
        {
            headUrl = value;
        }
    }
    /// <summary>
    /// 登录唯一标识
    /// </summary>
    public string Token
    {
        get
        {
            return token;
        }

        set
        {
            token = value;
        }
    }
}
