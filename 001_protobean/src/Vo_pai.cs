/*
 * Represents one tile and derives its number and suit from a packed type id.
 */
using UnityEngine;

public class Vo_pai 
{

    private int _id;
    private int _type_id;//牌序号
    private int _type_type;//牌点数 1 2 3 ...
    private int _hua_se;
    public static string[] name_arr = new string[]{"万","筒","条"};
    
    public Vo_pai(int id)
    {
        _id = id;
    }

    public Vo_pai(){}

    public int id
    {
        get
        {
            return _id;
        }
    }

    public int type_id
    {
        get
        {
            return _type_id;
        }
        set
        {
            _type_id = value;
            // The type id packs suit and number; e.g. 35 gives number 35 % 16 = 3 and suit 35 / 16
            // - 1 = 1, which name shows as name_arr[1] + 3.
            _type_type = (value) % 16;
            _hua_se = (int)(Mathf.Floor((value / 16))) - 1;
        }
    }

    public int type_type
    {
        get
        {
            return _type_type;
        }
    }

    public int hua_se
    {
        get
        {
            return _hua_se;
        }
    }

    public string name
    {
        get
        {
            string pt_name = "";
            // The else branch is reached when type_type is -1, e.g. type_id -1, since -1 % 16 =
            // -1; with no type id set, number and suit are both 0.
            if (_type_type != -1)
            {
                pt_name = name_arr[_hua_se] + _type_type;
            }
            else {
                pt_name = "已经听牌无需出牌";
            }
            return pt_name;
        }
    }


    public Vo_pai clone()
    {
        // The copy keeps the id and recomputes number and suit through the type_id setter.
        Vo_pai pai = new Vo_pai(this.id);
        pai.type_id = this.type_id;
        return pai;
    }

}
