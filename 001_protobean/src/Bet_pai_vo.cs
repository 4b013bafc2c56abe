/*
 * Holds a tile type id together with the listening options gathered for it.
 */
using System.Collections.Generic;

public class Bet_pai_vo
{
    public int type_id;

    public List<Ting_pai_vo> ting_pai_vo_arr = new List<Ting_pai_vo>();
    
}

public class Ting_pai_vo {
    public int hu_pai;

    public int bei_lv;

    public int inx;

    public string name;

}
