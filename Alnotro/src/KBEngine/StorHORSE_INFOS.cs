/*
 * Orders HORSE_INFOS by an effective time string: buy_time when it is not empty, otherwise
 * createtime. For example, a horse with an empty buy_time is ranked by its createtime against the
 * other horse's buy_time.
 */
namespace KBEngine
{
	public class StorHORSE_INFOS : System.Collections.Generic.IComparer<HORSE_INFOS>
	{
		public StorHORSE_INFOS()
		{
		}

		public int Compare(HORSE_INFOS hero1,HORSE_INFOS hero2)
		{
            // Uses culture-sensitive string comparison, so the times are compared as text, not
            // parsed.
            if (hero1.buy_time!=string.Empty && hero2.buy_time!=string.Empty)
                return string.Compare(hero1.buy_time,hero2.buy_time);
            if (hero1.buy_time != string.Empty && hero2.buy_time == string.Empty)
                return string.Compare(hero1.buy_time,hero2.createtime);
            if (hero1.buy_time == string.Empty && hero2.buy_time != string.Empty)
                return string.Compare(hero1.createtime, hero2.buy_time);

            //buy_time都为string.Empty
            return string.Compare(hero1.createtime, hero2.createtime);
        }
	}
}
