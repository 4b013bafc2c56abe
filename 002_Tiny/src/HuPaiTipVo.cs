/*
 * Pools hint value objects. CreateVO hands out a queued instance when one exists and otherwise
 * allocates a new one, and Reset clears pos and bvo and queues the instance again.
 */
using System.Collections.Generic;
public class HuPaiTipVo {

    public int pos;
    public  Bet_pai_vo bvo;

    private HuPaiTipVo() { }

    public void Reset()
    {
        pos = -1;
        bvo = null;
        hvoList.Enqueue(this);
    } 

    static Queue<HuPaiTipVo> hvoList = new Queue<HuPaiTipVo>();
    public static HuPaiTipVo CreateVO()
    {
        if (hvoList.Count > 0)
        {
            return hvoList.Dequeue();
        }
        return new HuPaiTipVo();
    }
}
