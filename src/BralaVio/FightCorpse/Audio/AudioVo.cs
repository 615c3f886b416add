/*
 * One entry of the sound table: its id, clip name and loop flag.
 */
namespace BralaVio.FightCorpse.Audio
{
    public class AudioVo
    {
        public int id;
        public string name;
        public bool loop;
    }
}
