/*
 * Parameterless void callback type declared in the BrateLix.Scene namespace.
 */
namespace BrateLix.Scene
{
    public delegate void UpdateEquipEvent();
}
