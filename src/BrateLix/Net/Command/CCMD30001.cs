/*
 * Carries the step text PlayerModel appends to the player's step record.
 */
namespace BrateLix.Net.Command
{
    public class CCMD30001 : BaseCommand
    {
        public string step;
    }
}
