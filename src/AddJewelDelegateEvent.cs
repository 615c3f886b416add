/*
 * Declares a void callback that receives a JewelVo instance.
 */
using BrateLix.Scene.VO;

public delegate void AddJewelDelegateEvent(JewelVo jewelVo);
