using System;
using System.Collections.Generic;

/// <summary>
/// A hand scorer that Main_maJiang_ting_pai runs: reset, fed the concealed tiles, the melds and the
/// kong count, then asked whether the hand waits and for its discards with their winning tiles.
/// </summary>
public interface I_hu_pai
{
    void rest_data();

    void set_data(List<Vo_pai> vo_pai_arr, List<List<Vo_pai>> bet_arr = null, int gang = 0);

    Boolean get_is_ting_pai();

    List<Bet_pai_vo> get_waste_pai_arr();
}
