/*
 * Scores a hand cut down to one or two concealed tiles, with every other tile in declared melds.
 * set_data does nothing when more than two tiles are concealed. With two tiles, each one is tried
 * as the discard and the other becomes the wait. With one tile, that tile is the wait. jisuan
 * merges the melds with the kept tile, lets is_te_shu set the one-suit, 2-5-8 and lu_han flags,
 * turns them into a rate and appends one Bet_pai_vo per candidate to _bet_vo_arr. Results pile up
 * there until rest_data is called.
 */
using System;
using System.Collections.Generic;

public class Is_jin_gg : I_hu_pai
{
    private Boolean _is_ting_pai;
    private Boolean _is_jiang;
    private Boolean _is_lu_han;
    private Boolean _is_qing_yi_se;
    private List<Bet_pai_vo> _bet_vo_arr = new List<Bet_pai_vo>();

    public Is_jin_gg()
    {

    }

    /// <summary>
    /// 清楚数据
    /// </summary>
    public void rest_data()
    {
        _is_ting_pai = false;
        _is_jiang = false;
        // Only this method clears _is_lu_han; is_te_shu can set it but never resets it.
        _is_lu_han = false;
        _is_qing_yi_se = false;
        _bet_vo_arr.Clear();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="type_id_arr"></param>
    /// <param name="bet_arr"></param>
    public void set_data(List<Vo_pai> type_id_arr, List<List<Vo_pai>> bet_arr = null, int gang = 0)
    {
        //金钩钩
        if (type_id_arr.Count > 2)
        {
            return;
        }

        bool is_two = false;
        int ting_pai_zu = 0; //如果听的牌是由一对牌里面的一张牌，则ting_pai_zu会等于它
        if (type_id_arr.Count == 2)
        {
            is_two = true;
        }
        else
        {
            is_two = false;
            // With no discard tried, the single Bet_pai_vo is keyed by -1.
            ting_pai_zu = -1;
        }

        List<Vo_pai> bet_pai_arr = new List<Vo_pai>();
        List<Vo_pai> tmp_arr;
        string name;
        // No melds given: every tile is concealed.
        bet_arr = bet_arr ?? new List<List<Vo_pai>>();
        foreach (List<Vo_pai> item in bet_arr)
        {
            bet_pai_arr.AddRange(item.ToArray());
        }
        // The hand counts as waiting once one or two tiles are concealed, before any scoring
        // check.
        _is_ting_pai = true;
        name = "金钩钩";
        if (is_two)
        {
            for (int i = 0; i < 2; i++)
            {
                tmp_arr = new List<Vo_pai>(type_id_arr.ToArray());
                Vo_pai remove_cp = tmp_arr[i];
                // The removed tile's type_id keys the Bet_pai_vo, so each of the two discards gets
                // its own entry.
                ting_pai_zu = remove_cp.type_id;
                tmp_arr.RemoveAt(i);
                jisuan(bet_pai_arr, tmp_arr, name, gang, ting_pai_zu);
            }
        }
        else
        {
            tmp_arr = new List<Vo_pai>(type_id_arr.ToArray());
            jisuan(bet_pai_arr, tmp_arr, name, gang, ting_pai_zu);
        }
    }

    /// <summary>
    /// 计算
    /// </summary>
    /// <param name="l_bet_arr"></param>
    /// <param name="l_arr"></param>
    /// <param name="name"></param>
    /// <param name="gang"></param>
    /// <param name="bet_type"></param>
    private void jisuan(List<Vo_pai> l_bet_arr, List<Vo_pai> l_arr, string name, int gang, int bet_type)
	{
        var new_bet_arr = new List<Vo_pai>(l_bet_arr.ToArray());
        new_bet_arr.AddRange(l_arr.ToArray());
        // l_arr must hold one tile; its own type_id is the winning tile, which pairs with it.
        var tmp_cp = l_arr[0].type_id;
		
		is_te_shu(new_bet_arr);
		// The rate starts at 4 and is multiplied by 4 for all 2-5-8, 16 for lu_han, 4 for one suit
		// and 2 per gang; e.g. all 2-5-8 plus one suit with one gang gives 4*4*4*2 = 128.
		var bei = 4;
		if(_is_jiang)
		{
			bei *= 4;
			name += "加将钩钩";
		}
		if(_is_lu_han)
		{
			bei *= 16;
			name += "加十八罗汉";
		}
		if(_is_qing_yi_se)
		{
			bei *= 4;
			name += "加清一色";
		}
        
		for(var i = 0; i < gang; i++)
		{
			bei *= 2;
		}
		
		var tbvo = new Ting_pai_vo();
		tbvo.bei_lv = bei;
		tbvo.name = name;
		tbvo.hu_pai = tmp_cp;
		
        var bet_pai = new Bet_pai_vo();

        bet_pai.ting_pai_vo_arr.Clear();
        bet_pai.ting_pai_vo_arr.Add(tbvo);
        bet_pai.type_id = bet_type;

        if (_bet_vo_arr == null)
        {
            _bet_vo_arr = new List<Bet_pai_vo>();
        }
        _bet_vo_arr.Add(bet_pai);
	}
	
    private void is_te_shu(List<Vo_pai> arr)
	{
		// arr must be non-empty because arr[0] sets the suit to match, and repeats are only
		// counted when they are adjacent.
		_is_qing_yi_se = true;
		_is_jiang = true;
		var hs = arr[0].hua_se;
		int p1 = -1;
		int cs = 0;
		int ssus = 0;
		for (var i = 0; i < arr.Count; i ++)
		{
			var bcs = arr[i];
			if (_is_qing_yi_se )
			{
				if (hs != bcs.hua_se )
				{
					_is_qing_yi_se = false;
				}
			}
			if (bcs.type_type != 2 && bcs.type_type != 5 && bcs.type_type != 8 )
			{
				_is_jiang = false;
			}
			if (p1 != -1)
			{
				if (p1==bcs.type_id)
				{
					cs ++;
					// cs reaches 3 on the fourth equal type_id in a row, and a fifth copy does not
					// count again. Four such runs set _is_lu_han.
					if(cs == 3)
					{
						ssus ++;
					}
				}
				else
				{
					cs = 0;
					p1 = bcs.type_id;
				}
			}
			else
			{
				p1=bcs.type_id;
			}
		}
		if(ssus == 4)
		{
			_is_lu_han = true;
		}
	}
	
    public bool get_is_ting_pai()
    {
        return this._is_ting_pai;
    }
	
	public List<Bet_pai_vo> get_waste_pai_arr()
	{
		return this._bet_vo_arr;
	}
	
}
