/*
 * Finds every tile a standard melds-plus-pair hand waits on, together with the rate each would
 * score. set_data tries each distinct tile as the discard when count % 3 == 2, and otherwise uses
 * the whole hand; each candidate goes to jisuan. jisuan picks a partial group (one tile, two
 * neighbours, or a gapped pair from get_a_arr) and asks is_zu which tiles complete it. It then
 * checks through get_zu and is_ting_pai that the remaining tiles form a pair and full melds. Each
 * success reaches tingPai_a through the shared tingPai field and the _is_yao_jiu flag, and results
 * gather in _bet_pai_arr until rest_data.
 */
using System;
using System.Collections.Generic;

public class Is_ping_hu : I_hu_pai
{
    private bool _is_qing_yi_se;   //是否是清一色
    private Boolean _is_dui_zi;    //是否是对子胡
    private Boolean _is_yao_jiu;   //是否带幺九
    private Boolean _is_g_s_h;    //是否是杠上胡
    private Boolean _is_jiang_dui; //是否是将对
    private Boolean _is_ting_pai;  //是否可听牌
    /// <summary>
    /// Entry for the discard now being tried; all wins found for that discard are merged into it.
    /// </summary>
    private Bet_pai_vo _bet_vo;
    private List<Bet_pai_vo> _bet_pai_arr = new List<Bet_pai_vo>();
    /// <summary>
    /// Winning tiles from the latest is_zu call; tingPai_a reads it right after jisuan sets it.
    /// </summary>
    private List<int> tingPai;

    public Is_ping_hu()
    {
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void rest_data()
    {
        _is_qing_yi_se = false;
        _is_dui_zi = false;
        _is_yao_jiu = false;
        _is_ting_pai = false;
        _is_jiang_dui = false;
        _bet_vo = null;
        _bet_pai_arr.Clear();
        tingPai = null;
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
    /// 设置数据
    /// </summary>
    /// <param name="vo_pai_arr"></param>
    /// <param name="bet_arr"></param>
    public void set_data(List<Vo_pai> vo_pai_arr, List<List<Vo_pai>> bet_arr = null, int gang = 0)
    {
        bool is_two = false;
        int ting_pai_zu = 0; //如果听的牌是由一对牌里面的一张牌，则ting_pai_zu会等于它
        // tmp_arr aliases the caller's list, but every branch copies it before removing tiles, so
        // that list is not changed.
        List<Vo_pai> tmp_arr = vo_pai_arr;
        // No melds given: every tile is concealed.
        bet_arr = bet_arr ?? new List<List<Vo_pai>>();
        // A hand of three or fewer concealed tiles yields no result and leaves _is_ting_pai false.
        if (vo_pai_arr.Count > 3)
        {
            if (vo_pai_arr.Count%3 == 2)
            {
                is_two = true;
            }
            else 
            {
                // -1 keys the single Bet_pai_vo when no discard is tried.
                ting_pai_zu = -1;
            }

            int now_num = -1;
            if (is_two)
            {
                for (int i = 0; i < tmp_arr.Count; i++)
                {
                    // Clearing _bet_vo makes tingPai_a open a new Bet_pai_vo keyed by this
                    // discard.
                    _bet_vo = null;
                    Vo_pai remove_cp;
                    List<Vo_pai> new_tmp_arr = new List<Vo_pai>(tmp_arr.ToArray());
                    remove_cp = new_tmp_arr[i];
                    new_tmp_arr.RemoveAt(i);
                    ting_pai_zu = remove_cp.type_id;
                    // now_num skips only adjacent duplicates, so a hand sorted by type_id tries
                    // each value once; e.g. ids 3,3,5 try the discards 3 and 5.
                    if (ting_pai_zu != now_num)
                    {
                        now_num = ting_pai_zu;
                        //检测是否能胡  检测能胡的牌
                        jisuan(new_tmp_arr, ting_pai_zu, bet_arr, gang);
                    }
                }
            }
            else
            {
                List<Vo_pai> new_tmp_arr = new List<Vo_pai>(tmp_arr.ToArray());
                jisuan(new_tmp_arr, ting_pai_zu, bet_arr, gang);
            }
        }
    }


    /// <summary>
    /// 计算一轮
    /// </summary>
    /// <param name="dl_item_arr"></param>
    /// <returns></returns>
    private void jisuan(List<Vo_pai> dl_item_arr, int bet_type, List<List<Vo_pai>> bet_arr, int gang)
    {
        // For each start index i, j picks the partial group. With 0 it takes tile i alone, which
        // waits to become the pair. With 1 it takes tiles i and i+1. With 2 it takes tile i plus a
        // later distinct value through get_a_arr. The group's tiles are removed from clone_arr.
        List<Vo_pai> tmp_arr = null;
        for (int i = 0; i < dl_item_arr.Count; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // The terminal flag is re-armed for each split tried. Later steps can only clear it.
                _is_yao_jiu = true;
                List<Vo_pai> clone_arr = new List<Vo_pai>(dl_item_arr.ToArray());
                if (j != 2)
                {
                    if ((i + j) < dl_item_arr.Count)
                    {
                        tmp_arr = clone_arr.GetRange(i, j + 1);
                        clone_arr.RemoveRange(i, j + 1);
                    }
                }
                else
                {
                    // get_a_arr removes its two tiles from clone_arr itself; e.g. ids 3,4,4,5 at
                    // i=0 give [3,5] and leave 4,4.
                    tmp_arr = get_a_arr(clone_arr, i);
                }
                // A null group, or one that is_zu cannot complete, leaves tingPai null and the
                // split is skipped.
                if (tmp_arr != null)
                {
                    tingPai = is_zu(tmp_arr);
                }
                else
                {
                    tingPai = null;
                }
                
               
                if (tingPai != null)
                {
                    // A two-tile group still needs a pair among the remaining tiles. A single tile
                    // is itself the pair-to-be, so the remaining tiles must be melds only.
                    if (j != 0)
                    {
                        List<int> loca_arr = get_zu(clone_arr);
                        for (int k = 0; k < loca_arr.Count; k++)
                        {
                            // The terminal flag restarts for each pair candidate and survives only
                            // when the pair's type_type is 1 or 9.
                            _is_yao_jiu = true;
                            List<Vo_pai> tmp_clone = new List<Vo_pai>(clone_arr.ToArray());
                            Vo_pai the_cp = tmp_clone[loca_arr[k]];

                            // Removes the two pair tiles starting at the first index of that run.
                            tmp_clone.RemoveRange(loca_arr[k], 2);
                            if (_is_yao_jiu)
                            {
                                if (the_cp.type_type == 1 || the_cp.type_type == 9)
                                {
                                    _is_yao_jiu = true;
                                }
                                else
                                {
                                    _is_yao_jiu = false;
                                }
                            }
                            // is_ting_pai may clear _is_yao_jiu for a meld with no terminal before
                            // tingPai_a reads the flag.
                            if (is_ting_pai(tmp_clone))
                            {
                                this.tingPai_a(bet_type, dl_item_arr, bet_arr, tmp_arr, gang);
                            }
                        }
                    }
                    else
                    {
                        if (is_ting_pai(clone_arr))
                        {
                            this.tingPai_a(bet_type, dl_item_arr, bet_arr, tmp_arr, gang);
                        }
                    }
                }
            }
        }
    }



    /// <summary>
    /// Records a Ting_pai_vo for each winning tile in tingPai. A winning tile already present in
    /// _bet_vo is not added again; it keeps the highest multiplier found for it.
    /// </summary>
    private void tingPai_a(int bet_type, List<Vo_pai> dl_item_arr, List<List<Vo_pai>> bet_arr, List<Vo_pai> ting_pai_zu, int gang)
    {
        var tmpvo = 1;
        String name = "";
        if (!_is_ting_pai)
        {
            _is_ting_pai = true;
        }


        // Created on the first win found for the current discard; later splits of the same discard
        // add to it.
        if (_bet_vo == null)
        {
            _bet_vo = new Bet_pai_vo();
            _bet_vo.type_id = bet_type;
            _bet_pai_arr.Add(_bet_vo);
        }

        bet_pai_is_te_shu(dl_item_arr, bet_arr);

        // The rate starts at 1. One suit multiplies it by 4. Per winning tile, a 2-5-8 pair hand
        // multiplies by 8 or a plain pair hand by 2, gang-shang-hu by 2, terminals by 4 (2 if also
        // a pair hand), and each gang by 2. E.g. one suit, a plain pair hand and one gang give
        // 1*4*2*2 = 16.
        tmpvo = 1;
        name = "正常胡>>";
        if (_is_qing_yi_se)
        {
            tmpvo *= 4;
            name += "加清一色>>";
        }
        
        Boolean is_yj_zu = false;
        int cpt;
        // If the partial group holds a 1 or 9, every winning tile gets the terminal bonus;
        // otherwise only a winning tile of rank 1 or 9 gets it.
        if (_is_yao_jiu)
        {
            foreach (Vo_pai t in ting_pai_zu)
            {
                if (t.type_type == 1 || t.type_type == 9)
                {
                    is_yj_zu = true;
                }
            }
        }
        // cpt and name restart from the flush base for each winning tile.
        String base_name = name;
        foreach (int hupai in tingPai)
        {
            cpt = tmpvo;
            name = base_name;
            // Pair-hand status depends on the winning tile, so it is checked again for each tile.
            _is_dui_zi = is_dui_zi_hu(dl_item_arr, bet_arr.Count, hupai);
            if (_is_dui_zi)
            {
                if (_is_jiang_dui)
                {
                    cpt *= 8;
                    name += "加将对";
                }
                else
                {
                    cpt *= 2;
                    name += "加对子胡";
                }
            }
            if (is_g_s_h(dl_item_arr, bet_arr, hupai))
            {
                cpt *= 2;
                name += "加杠上胡";
            }
            if (_is_yao_jiu)
            {
                Boolean ison = false;
                if (is_yj_zu)
                {
                    ison = true;
                }
                else
                {
                    // A 1 or a 9 winning tile (type_id = suit * 16 + rank) is terminal.
                    int f = hupai % 16;
                    if (f == 1 || f == 9)
                    {
                        ison = true;
                    }
                }
                if (ison)
                {
                    if (_is_dui_zi)
                    {
                        cpt *= 2;
                    }
                    else
                    {
                        cpt *= 4;
                    }
                    name += "带幺九";
                }
            }

            for (int i = 0; i < gang; i++)
            {
                cpt *= 2;
            }
            var is_in_arr = false;


            foreach (Ting_pai_vo k in _bet_vo.ting_pai_vo_arr)
            {
                if (k.hu_pai == hupai)
                {
                    is_in_arr = true;
                    // A later split that scores higher for this winning tile replaces the entry.
                    if (cpt > k.bei_lv)
                    {
                        k.bei_lv = cpt;
                        k.name = name;
                    }
                    break;
                }
            }
            if (!is_in_arr)
            {
                Ting_pai_vo ting_pai = new Ting_pai_vo();
                ting_pai.name = name;
                ting_pai.hu_pai = hupai;
                ting_pai.bei_lv = cpt;
                _bet_vo.ting_pai_vo_arr.Add(ting_pai);
            }
        }
    }


    /// <summary>
    /// 检测是否是杠上花
    /// (除去中间一个对子，剩下的四个牌组全部包含有杠的话就是杠上花)
    /// </summary>
    private Boolean is_g_s_h(List<Vo_pai> arr, List<List<Vo_pai>> bet_arr, int type)
	{
        // Collects the type_ids that the concealed list holds exactly three times in a row, plus
        // the first type_id of each three-tile meld. It returns true when the winning tile is
        // among them. cs counts repeats, so cs == 2 means three copies, and four copies do not
        // qualify; e.g. ids 7,7,7 with winning tile 7 give true.
        var rst = false;
        List<int> item_has_3_zu = new List<int>();
        Vo_pai p1 = null;
        Vo_pai item = null;
        int cs = 0;

        for (int i = 0; i < arr.Count; i++)
		{
			item = arr[i];
			if (p1 == null)
			{
			    p1 = arr[i];
			}
            else if (p1.type_id == item.type_id)
			{
				cs ++;
			}
			else
			{
                if (cs == 2)
                {
                    item_has_3_zu.Add(p1.type_id);
                }
				cs = 0;
                p1 = item;
			}
		}
        if (cs == 2)
		{
      	    item_has_3_zu.Add(p1.type_id);
		}
		
		foreach (var item1 in bet_arr)
		{
			if (item1.Count == 3)
			{
                item_has_3_zu.Add(item1[0].type_id);
			}
		}
		
		foreach (var item2 in item_has_3_zu)
		{
			if (item2 == type)
			{
				rst = true;
			}
		}
        return rst;
	}


    /// <summary>
    /// 检测是否是对子胡
    /// </summary>
    /// <param name="arr"></param>
    /// <returns></returns>
    private Boolean is_dui_zi_hu(List<Vo_pai> arr, int bet_length, int type)
	{
        // Inserts a probe tile with the winning type_id before the first tile not below it. It
        // then counts runs: three or more copies make a triplet and exactly two make a pair, and
        // melds add bet_length triplets. Four triplets and one pair give true; e.g. one meld plus
        // 2,2,2,5,5,5,7,7,7,9 with winning tile 9 give 3+1 triplets and one pair.
        List<Vo_pai> tmp_arr = new List<Vo_pai>(arr.ToArray());
        Vo_pai cp = new Vo_pai(-1);
        cp.type_id = type;
        Boolean is_insert = false;
        for (int j = 0; j < tmp_arr.Count; j ++)
		{
            Vo_pai item = tmp_arr[j];
			if (type <= item.type_id)
			{
                tmp_arr.Insert(j, cp);
                is_insert = true;
				break;
			}
		}
        if (!is_insert)
        {
            tmp_arr.Add(cp);
        }
		
		var same_cp = 0; //存在相同的牌数
		var dui_cs = 0;  //对子数
		var bu_cs = 0;
		
        Vo_pai pre_item = null;
        Vo_pai next_item;
		for (int i = 0; i < tmp_arr.Count; i ++)
		{
			next_item = tmp_arr[i];
			if (pre_item != null)
			{
				if (pre_item.type_id == next_item.type_id)
				{
					bu_cs ++;
				}
				else
				{
                    pre_item = next_item;
	                if (bu_cs >= 2)
	                {
		                same_cp ++;
	                }
	                else if (bu_cs == 1)
	                {
		                dui_cs ++;
	                }
					bu_cs = 0;
				}
			}
			else
			{
                pre_item = tmp_arr[i];
            }
        }
        if (bu_cs >= 2)
        {
            same_cp ++;
        }
        else if (bu_cs == 1)
        {
            dui_cs ++;
        }


        same_cp += bet_length;
		if (same_cp == 4 && dui_cs == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}



    /// <summary>
    /// 把有轮牌的组抽取出来:
    /// 寻找轮，再在轮两边寻找一种牌有类型为3或类型为1的牌
    /// 返回：[轮,类型为1或3的牌,类型为1或3的牌]
    /// 如果是没有轮牌，则是找有两张牌是相同的
    /// 返回：[相同牌,相同牌]
    /// 如果没有，则返回null值
	/// </summary>
	/// <param name="arr"></param>
	/// <param name="arr_inx"></param>
	/// <returns></returns>
	private List<Vo_pai> get_a_arr(List<Vo_pai> arr, int arr_inx)
	{
		// Returns the tile at arr_inx plus the first tile of the second distinct type_id after it,
		// skipping repeats of the first distinct one; e.g. ids 3,4,4,5 from index 0 give [3,5]. It
		// returns null, leaving arr unchanged, when the next tile equals the first or the list
		// runs out.
		List<Vo_pai> re = new List<Vo_pai>();
		Vo_pai item = null;
		Vo_pai item1 = null;
		
		int item_inx = 0;
		int item_same_num = 0; //是否出现了两个相同的数
		Boolean is_in = false;
		
		if (arr.Count > 0)
		{
			item = arr[arr_inx + item_inx];
			item_inx++;
			re.Add(item);
		}
		else
		{
			return null;
		}
		
		while(!is_in)
		{
			if(arr_inx + item_inx < arr.Count)
			item1 = arr[arr_inx + item_inx];
			if (item1 != null)
			{
				// A pair at arr_inx is not taken as a gapped group; the two-tile path covers that
				// case.
				if (item_inx == 1) //比较第一个牌和第二个牌
				{
					if (item.type_id == item1.type_id) 
					{
						return null;
					}
				}
				if (item.type_id != item1.type_id)
				{
					if (item_same_num == 1)
					{
						re.Add(item1);
						is_in = true;
						break;
					}
					else
					{
						item = item1;
						item_same_num ++;
					}
				}
			}
			else
			{
				return null;
			}
			
			item1 = null;
			item_inx ++;
		}
		
		//从从陆续牌组抽取的组出来的牌将会从arr中删除
		Boolean is_remove;
		// For each chosen type_id, the first matching tile is removed, so arr shrinks by exactly
		// two.
		foreach (var item3 in re)
		{
			is_remove = true;
			for (int i = 0; i < arr.Count; i ++)
			{
				if(is_remove)
				{
				    item1 = arr[i];
					if (item3.type_id == item1.type_id)
					{
						arr.RemoveAt(i);
						is_remove = false;
						break;
					}
				}
			}
		}
		
		return re;
	}
	
	
	/// <summary>
	/// 检测这个组合是否是组牌：
    /// 两张牌相同或者，两张牌是挨着的（类型差不会超过3）
	/// </summary>
	/// <param name="zu_arr"></param>
	/// <returns></returns>
    private List<int> is_zu(List<Vo_pai> zu_arr)
	{
        // Both tiles must share a suit, and item2 is taken as the higher one. Equal type_type
        // waits on that tile (5,5 gives 5). A gap of 2 waits on the middle tile (3,5 gives 4). A
        // gap of 1 waits on both ends within ranks 1 to 9 (3,4 gives 2 and 5; 1,2 gives 3 only).
        // Any other pair gives null.
        List<int> rst = null;
        if (zu_arr.Count == 1)
        //即听已经存在的牌（明杠）
		{
            rst = new List<int>();
			rst.Add(zu_arr[0].type_id);
		}
		else
		{
            var item1 = zu_arr[0];
            var item2 = zu_arr[1];
			if(item1.hua_se == item2.hua_se)
			{
				if(item1.type_type == item2.type_type)
				{
                    rst = new List<int>();
                    rst.Add(item1.type_id);
				}
				else if(item2.type_type - item1.type_type == 2)
				{
					rst = new List<int>();
					rst.Add(item1.type_id + 1);
				}
				else if(item2.type_type - item1.type_type == 1)
				{
					rst = new List<int>();
					int type = item1.type_type - 1;
					if(type > 0)
					rst.Add(item1.type_id - 1);
					type = item2.type_type + 1;
					if(type <= 9)
					rst.Add(item2.type_id + 1);
				}
                else
                {
                    rst = null;
                }
			}
			else
			{
				rst = null;
			}
		}
        return rst;
	}
	
	/// <summary>
	/// 判断一堆牌是否可以组成组（即一副完成的牌形）
	/// </summary>
	/// <param name="arr"></param>
	/// <returns></returns>
	private Boolean is_ting_pai(List<Vo_pai> arr)
	{
		// Removes one meld at a time from the front of a copy through is_a_arr and succeeds once
		// nothing is left. Only the front tile's meld is tried, triplet before run, with no
		// backtracking.
		if(arr.Count == 0)
		{
			return true;
		}
        List<Vo_pai> tmp_arr = new List<Vo_pai>(arr.ToArray());
        while (true)
		{
            if (is_a_arr(tmp_arr))
			{
				if(tmp_arr.Count == 0)
				{
					return true;
				}
			}
			else
			{
				return false;
			}
		}
	}
	
	private Boolean is_a_arr(List<Vo_pai> arr)
	{
		// Takes a meld that starts at arr[0] and removes its tiles from arr. It first tries a
		// triplet of arr[0..2] with one type_id. Otherwise it builds a run by skipping repeats and
		// accepting each next type_id that is one higher in the same suit; e.g. 4,4,5,6 gives
		// 4,5,6. Fewer than three tiles returns false.
		var flag = true;
		List<Vo_pai> a_arr = new List<Vo_pai>();
		if(arr.Count >= 3)
		{
			{
                Vo_pai hspai;
                Vo_pai item1 = null;

                hspai = arr[0];
                a_arr.Add(hspai);
                for (int i = 1; i < 3; i ++)
				{
					if(flag)
					{
					    item1 = arr[i];
				    
						if(item1.hua_se == hspai.hua_se)
						{
							if(item1.type_id == hspai.type_id)
							{
								a_arr.Add(item1);
								if(a_arr.Count == 3)
								{
                                    flag = true;
									break;
								}
							}
							else
							{
								flag = false;
								break;
							}
						}
						else
						{
							flag = false;
							break;
						}
					}
				}

                if (!flag)
                {
                    a_arr.Clear();
                    flag = true;

                    int inx = 1;
                    Boolean is_in = false;

                    hspai = arr[0];
                    a_arr.Add(hspai);
                    // The run scan stops at the first tile of another suit, or at a type_id more
                    // than one above the last accepted tile.
                    while (!is_in && inx < arr.Count)
                    {
                        item1 = arr[inx];
                        if (item1 != null)
                        {
                            if (item1.hua_se == hspai.hua_se)
                            {
                                if (item1.type_id == hspai.type_id)
                                {
                                    //相同的牌跳过
                                }
                                else if (hspai.type_id == item1.type_id - 1)
                                {
                                    a_arr.Add(item1);
                                    if (a_arr.Count == 3)
                                    {
                                        is_in = true;
                                    }
                                    else
                                    {
                                        hspai = item1;
                                    }
                                }
                                else
                                {
                                    flag = false;
                                    is_in = true;
                                }
                            }
                            else
                            {
                                flag = false;
                                is_in = true;
                            }
                        }
                        else
                        {
                            flag = false;
                            is_in = true;
                        }
                        inx++;
                    }
                } 
                //从数组中删除
                if (flag)
				{
                    Boolean is_remove = false;
                    Boolean has_yao_jiu = false;
					
					foreach(var item3 in a_arr)
					{
                        is_remove = true;
						for(var i = 0; i < arr.Count; i ++)
						{
							if(is_remove)
							{
							    item1 = arr[i];
								// A meld clears _is_yao_jiu unless a tile inspected while removing
								// its tiles has type_type 1 or 9; nothing here sets the flag back
								// to true.
								if(item1.type_type == 1 || item1.type_type == 9)
								{
                                    has_yao_jiu = true;
								}
							    if(item1.type_id == item3.type_id)
								{
									arr.RemoveAt(i);
									is_remove = false;
									break;
								}
							}
						}
					}
                    if (!has_yao_jiu)
                    {
                        _is_yao_jiu = false;
                    }
					return (arr != null);
				}
				else
				{
					return false;
				}
			}
		}
		else
		{
			return false;
		}
	}
	
    private List<int> get_zu(List<Vo_pai> arr)
	{
		// Returns the start index of each run of two or more equal type_ids; e.g. ids 2,2,2,5,7,7
		// give [0,4]. arr must be non-empty because arr[0] is read.
		List<int> re = new List<int>();
		int start_inx = 0;
        int item_type_id = arr[start_inx].type_id;
		var is_added = false; //标记是否已经检测到了存在相同的牌
		for(var i = 1; i < arr.Count; i ++)
		{
            var item = arr[i];
            var type_id = item.type_id;
			if(item_type_id == type_id)
			{
				if(!is_added)
				{
					is_added = true;
					re.Add(start_inx);
				}
			}
			else
			{
				start_inx = i;
				item_type_id = type_id;
				is_added = false;
			}
		}
		return re;
	}
	
	/// <summary>
	/// 检测是否是将将对
	/// 检测是否清一色
	/// </summary>
	/// <param name="arr"></param>
	private void is_te_shu(List<Vo_pai> arr)
	{
		// The flush flag needs every tile to share arr[0]'s suit, and _is_jiang_dui needs every
		// type_type to be 2, 5 or 8.
		_is_qing_yi_se = true;
		var hs = arr[0].hua_se;
		Vo_pai item = null;
		int same_cp = 0;
		int ding_zu = 0;
        Vo_pai item1 = null;
		
        _is_jiang_dui = true;
		
		for(var i = 0; i < arr.Count; i ++)
		{
			item = arr[i];
			if(_is_jiang_dui)
			{
				if(item.type_type != 2 && item.type_type != 5 && item.type_type != 8)
				{
					_is_jiang_dui = false;
				}
			}
			// ding_zu counts runs of two or more adjacent equal type_ids; four such runs set
			// _is_dui_zi.
			if (item1 != null)
			{
				if (item1.type_id == item.type_id)
				{
					same_cp ++;
				}
				else if (same_cp != 0)
				{
					same_cp = 0;
					ding_zu ++;
				}
                item1 = item;
			}
			else
			{
                item1 = arr[i];
			}
			
			if(_is_qing_yi_se)
			{
				if(hs != item.hua_se)
				{
					_is_qing_yi_se = false;
				}
			}
		}
		if(same_cp != 0)
		{
		    ding_zu ++;
		}
		if(ding_zu == 4)
		{
			_is_dui_zi = true;
		}
	}
	
	
	private void bet_pai_is_te_shu(List<Vo_pai> arr, List<List<Vo_pai>> bet_arr)
	{
        // The suit and 2-5-8 checks cover the concealed tiles before the split together with every
        // meld.
        List<Vo_pai> new_arr = new List<Vo_pai>(arr.ToArray());
        for (int i = 0; i < bet_arr.Count; i ++)
		{
            new_arr.AddRange(bet_arr[i].ToArray());
		}
		
		this.is_te_shu(new_arr);

        // The terminal bonus survives only if every meld's first tile has type_type 1 or 9.
        if (_is_yao_jiu)
        {
            foreach (List<Vo_pai> item in bet_arr)
            {
                if (item[0].type_type != 1 && item[0].type_type != 9)
                {
                    _is_yao_jiu = false;
                }
            }
        }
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
