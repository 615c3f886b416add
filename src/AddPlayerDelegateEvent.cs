/*
 * Declares a void callback that receives a PlayerBaseVo as playerVo.
 */
using BrateLix.Scene.VO.Player;

public delegate void AddPlayerDelegateEvent(PlayerBaseVo playerVo);
