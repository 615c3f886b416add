/*
 * A scene's id, resId and type; LoadSence loads the level named by resId, or by id when resId is
 * null.
 */
namespace BrateLix.Scene.VO
{
    public class SceneInfoVo
    {
        public int id;
        public string resId;
        public int type;
    }
}
