/*
 * Callback signature that receives the clicked button's GameObject and returns nothing.
 */
namespace BralaVio.FightCorpse.Scene.NewStep
{
    public delegate void ClickButtonDelegateEvent(UnityEngine.GameObject btn);
}
