/*
 * Declares a void callback that receives an NPCVo instance.
 */
using BrateLix.Scene.VO;

public delegate void AddNPCDelegateEvent(NPCVo npcVo);
