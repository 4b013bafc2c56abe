/*
 * Runs a hand of tiles through each registered win-pattern checker and gathers the tiles the
 * checkers return as listening options. The constructor registers three I_hu_pai checkers in a
 * fixed order. setData resets, feeds and queries each checker in turn and concatenates the
 * results. Before that, setData rejects hands that still hold tiles of the missing suit; when one
 * such tile is allowed, it filters the results down to that tile. The TestData overloads build
 * Vo_pai lists from raw integer ids and then call setData.
 */
using UnityEngine;
using System.Collections.Generic;

public class Main_maJiang_ting_pai
{
    List<I_hu_pai> _is_hu_pai_arr = new List<I_hu_pai>();

    List<Bet_pai_vo> _bet_pai_Arr;

    /// <summary>
    /// Created lazily by instance; the public constructor still allows separate instances, each
    /// with its own checker list.
    /// </summary>
    static Main_maJiang_ting_pai _me;
    public Main_maJiang_ting_pai() {
        init();
    }


    public static Main_maJiang_ting_pai instance
    {
        get
        {
            if (_me == null)
            {
                _me = new Main_maJiang_ting_pai();
            }
            return _me;
        }
    }



    /// <summary>
    /// The registration order is the order in which each checker's results appear in setData's
    /// returned list.
    /// </summary>
    void init() {
        add_huPai(new Is_ping_hu());
        add_huPai(new Is_qi_dui());
        add_huPai(new Is_jin_gg());
    }

    void add_huPai(I_hu_pai ih) {
        _is_hu_pai_arr.Add(ih);
    }

    public List<Bet_pai_vo> TestData(List<int> pais) {
        List<Vo_pai> vo_arr = new List<Vo_pai>();
        for (int i = 0; i < pais.Count; i++)
        {
            Vo_pai vo_p = new Vo_pai();
            vo_p.type_id = pais[i];
            vo_arr.Add(vo_p);
        }
        // Missing suit is fixed at 2, and no melds or gang count are passed.
        return setData(vo_arr, new List<List<Vo_pai>>(), 2);
    }


    public List<Bet_pai_vo> TestData(List<int> pais, List<List<int>> oper, int quemen, int gang)
    {
        List<Vo_pai> vo_arr = new List<Vo_pai>();
        for (int i = 0; i < pais.Count; i++)
        {
            Vo_pai vo_p = new Vo_pai();
            vo_p.type_id = pais[i];
            vo_arr.Add(vo_p);
        }

        List<List<Vo_pai>> opers = new List<List<Vo_pai>>();
        for (int j = 0; j < oper.Count; j++)
        {
            List<int> op = oper[j];
            // One Vo_pai object is added three or four times, so every entry in opv is the same
            // reference; lists of any other size stay empty but are still added to opers.
            Vo_pai vo_p = new Vo_pai();
            vo_p.type_id = op[0];
            List<Vo_pai> opv = new List<Vo_pai>();
            if (op.Count == 4) {
                opv.Add(vo_p);
                opv.Add(vo_p);
                opv.Add(vo_p);
                opv.Add(vo_p);
            }
            else if (op.Count == 3) {
                opv.Add(vo_p);
                opv.Add(vo_p);
                opv.Add(vo_p);
            }

            opers.Add(opv);
        }
        return setData(vo_arr, opers, quemen, gang);
    }

    public List<Bet_pai_vo> setData(List<Vo_pai> vo_arr, List<List<Vo_pai>> else_vo_arr, int que_men = -1, int gang = 0) {
        bool is_die_pai = false;
        int type_pai_id = 0;
        // A value of -1 skips the missing-suit check entirely.
        if (que_men != -1)
        {
            int num_2 = 0;
            type_pai_id = 0;
            bool is_2_1 = false;
            // A count of 1 mod 3 (e.g. 13 tiles) allows no tile of the missing suit. Counts of 0
            // or 2 mod 3 (e.g. 14 tiles) allow exactly one, and a second such tile returns null.
            if (vo_arr.Count%3 == 1)
            {
                is_2_1 = false;
            }
            else {
                is_2_1 = true;             
            }
            foreach (Vo_pai item in vo_arr)
            {
                if (item.hua_se == que_men)
                {
                    if (is_2_1) {
                        // Keeps the id of the single allowed missing-suit tile; the results are
                        // filtered by it after the checks.
                        type_pai_id = item.type_id;
                        is_die_pai = true;  //缺门中特殊情况才缺的牌  比如226,  胡了22的情况  
                        num_2 ++;
                        if (num_2 == 2) {
                            return null; //没有缺完
                        }
                    }       
                    else
                    {
                        return null; //没有缺完
                    } 
                }
            }
        }

        List<Bet_pai_vo> allTingColor = new List<Bet_pai_vo>();

        foreach (I_hu_pai item in _is_hu_pai_arr)
        {
            item.rest_data();
            item.set_data(vo_arr, else_vo_arr, gang);
            if (item.get_is_ting_pai())
            {
                // Results are copied into allTingColor before the second rest_data call, so they
                // stay there whatever rest_data does to the checker. Lists from different checkers
                // are appended unchanged, so the same tile can appear more than once.
                allTingColor.AddRange(item.get_waste_pai_arr().ToArray());
            }
            item.rest_data();
        }

        // With one missing-suit tile in hand, only entries whose type_id matches it are kept; e.g.
        // if that tile's id is 35, all other entries are dropped.
        if (is_die_pai)
        {
            List<Bet_pai_vo> ret = new List<Bet_pai_vo>();
            foreach (Bet_pai_vo item in allTingColor)
            {
                if (item.type_id == type_pai_id) {
                    ret.Add(item);
                }
            }
            return ret;
        }

        return allTingColor;
    }



    private bool isQingYiSe(List<Vo_pai> vo_arr, List<List<Vo_pai>> else_vo_arr) {
        List<Vo_pai> all_arr = new List<Vo_pai>();
        foreach (List<Vo_pai> item in else_vo_arr)
        {
            all_arr.AddRange(item.ToArray());
        }
        int huase = all_arr[0].hua_se;
        Vo_pai tv=null;
        for (int i = 0; i < all_arr.Count; i++){
            tv = all_arr[i];
            if (huase != tv.hua_se) {
                return false;
            }
        }
        return true;
    }
}
