/*
 * Six character categories, from PLAYER through NPC, with default numbering from 0.
 */
namespace BrateLix.Scene.Characters
{
    public enum CharacterType
    {
        PLAYER,
        FRIEND_PLAYER,
        MONSTER,
        OTHER_ELEMENT,
        PROPS,
        NPC
    }
}
