/*
 * Plain data that pairs an id with an energy_time value.
 */
namespace BralaVio.FightCorpse.VO.Player
{
    public class CareerVO
    {
        public int id;
        public int energy_time;
    }
}
