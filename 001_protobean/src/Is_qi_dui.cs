/*
 * Checks a concealed seven-pairs hand and scores each tile it waits on. Hands under 13 tiles are
 * skipped. When count % 3 == 2 each distinct tile is tried as the discard; otherwise the hand is
 * used as it is. jisuan removes each distinct tile in turn as the wait, and is_complete tests
 * whether the remaining tiles pair off. Each success adds its own Bet_pai_vo, keyed by the discard
 * or -1, with a rate from is_teshu, and results pile up in _bet_pai_arr until rest_data.
 */
using System;
using System.Collections.Generic;

public class Is_qi_dui : I_hu_pai
{
    private	Boolean _is_long;
    private Boolean _is_qing_yi_se;
    private List<Bet_pai_vo> _bet_pai_arr = new List<Bet_pai_vo>();
    private Boolean _is_ting_pai = false;

    public Is_qi_dui()
    {

    }

    /// <summary>
    /// 清楚数据
    /// </summary>
    public void rest_data()
    {
        _is_long = false;
        _is_qing_yi_se = false;
        _is_ting_pai = false;
        _bet_pai_arr.Clear();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="type_id_arr"></param>
    /// <param name="bet_arr"></param>
    public void set_data(List<Vo_pai> type_id_arr, List<List<Vo_pai>> bet_arr = null, int gang = 0)
    {
        //最少有 13 张牌
        if (type_id_arr.Count < 13)
        {
            return;
        }

        List<Vo_pai> tmp_arr;
        bool is_two = false; //是不是对数
        int ting_pai_zu = -1; //如果听的牌是由一对牌里面的一张牌，则ting_pai_zu会等于它
        int now_num = -1;
        if (type_id_arr.Count % 3 == 2)
        {
            is_two = true;
        }
        else
        {
            ting_pai_zu = -1;
        }
        if (is_two)
        {
            for (var i = 0; i < type_id_arr.Count; i++)
            {
                tmp_arr = new List<Vo_pai>(type_id_arr.ToArray());
                ting_pai_zu = tmp_arr[i].type_id;
                tmp_arr.RemoveAt(i);
                //查询听牌（检测七对）
                if (ting_pai_zu != now_num)
                {
                    now_num = ting_pai_zu;
                    //是否可以胡牌

                    jisuan(tmp_arr, ting_pai_zu, gang);
                }
            }
        }
        else
        {
            tmp_arr = new List<Vo_pai>(type_id_arr.ToArray());
            jisuan(tmp_arr, ting_pai_zu, gang);
        }

    }
    
	private void jisuan(List<Vo_pai> dlete_arr, int bet_type, int gang)
	{
		int new_ting_pai_zu;
		int count_num = -1;
		List<Vo_pai> template_arr;
        Vo_pai item;
		for(int i = 0; i < dlete_arr.Count; i ++)
		{
            template_arr = new List<Vo_pai>(dlete_arr.ToArray());
            item = template_arr[i];
            new_ting_pai_zu = item.type_id;
            template_arr.RemoveAt(i);
			// A wait equal to the one just tested is not tested again.
			if(new_ting_pai_zu != count_num)
			{
                count_num = new_ting_pai_zu;
                if (is_complete(template_arr))
                {
                    _is_ting_pai = true;
                    // The flags are judged on the hand before the wait tile is removed.
                    is_teshu(dlete_arr);
                    // The rate starts at 4 and is multiplied by 4 for one suit, 4 for a long pair
                    // and 2 per gang; e.g. one suit and long with one gang give 4*4*4*2 = 128.
                    var bei1 = 4;
                    var name1 = "七对";
                    if (_is_qing_yi_se)
                    {
                        bei1 *= 4;
                        name1 += "加清一色";
                    }
                    if (_is_long)
                    {
                        bei1 *= 4;
                        name1 += "加龙七对";
                    }

                    for (int j = 0; j < gang; j++)
                    {
                        bei1 *= 2;
                    }

                    var bet_vo = new Bet_pai_vo();
                    var tbvo1 = new Ting_pai_vo();
                    tbvo1.hu_pai = new_ting_pai_zu;
                    tbvo1.bei_lv = bei1;
                    tbvo1.name = name1;

                    bet_vo.ting_pai_vo_arr = new List<Ting_pai_vo>();
                    bet_vo.ting_pai_vo_arr.Add(tbvo1);
                    bet_vo.type_id = bet_type;

                    this._bet_pai_arr.Add(bet_vo);

                }
			}
		}
	}



    private Boolean is_complete(List<Vo_pai> arr)
	{
		// Reads tiles two at a time and fails when a pair's two type_ids differ; e.g. 1,1,4,4
		// passes while 1,4,4,4 fails at the first pair. -1 marks the start of a new pair.
		var count_num = -1;
        int new_ting_pai_zu;
        for(var i = 0; i < arr.Count; i ++)
		{
            if(count_num == -1)
            {
				count_num = arr[i].type_id;
			}
			else 
			{
				new_ting_pai_zu = arr[i].type_id;
				if(new_ting_pai_zu != count_num)
				{
					return false;
				}
				else
				{
					count_num = -1;
				}
			}
		}
		return true;
	}
	
	private void is_teshu(List<Vo_pai> arr)
	{
		// _is_long is set when one type_id appears three times in a row (cs reaches 2), e.g. 5,5,5
		// among the 13 tiles; the first step only records arr[0].
		this._is_qing_yi_se = true;
		this._is_long = false;
		int count_num = -1;
        Vo_pai item = null;
        int ss;
        int cs = 0;
        int hs = arr[0].hua_se;
        for(int i = 0; i < arr.Count; i ++)
        {
            if(count_num != -1)
            {
                item = arr[i];
                ss = item.type_id;
                if(_is_qing_yi_se)
                {
                    if(hs != item.hua_se)
                    {
                        _is_qing_yi_se = false;
                    }
                }
                if(ss != count_num)
                {
                    cs = 0;
                    count_num = ss;
                }
                else
                {
                    cs ++;
                    if(cs >= 2)
                    {
                        _is_long = true;
                    }
                }
            }
            else
            {
                count_num = arr[i].type_id;
            }
        }
	}

    /// <summary>
    /// 是否可以听牌
    /// </summary>
    /// <returns></returns>
    public Boolean get_is_ting_pai()
    {
        return _is_ting_pai;
    }

    /// <summary>
    /// 获得规则子项目
    /// </summary>
    /// <returns></returns>
    public List<Bet_pai_vo> get_waste_pai_arr()
    {
        return _bet_pai_arr;
    }
}
