/*
 * Unity layer numbers for GUI objects and UI effects.
 */
namespace BralaVio.FightCorpse.Configs
{
    public static class LayerType
    {
        public const int LayerGUI = 8;
        public const int LayerUIEffect = 9;
    }
}
