/*
 * Tracks which game functions are unlocked by role level, using a table loaded from a protobuf
 * file. The first CheckNewFunctionOpen sets isOpen for each entry straight from the current level,
 * and later calls only queue entries newly reached. ShowFunctionOpenEffect then plays that queue
 * one entry per call in the home scene, first marking the previously played entry open. It stops
 * through UnLockHome when the queue is empty, another window is active or the head entry has
 * showeffect set.
 */
using System;
using System.Collections.Generic;
using BralaVio.FightCorpse.VO.Funciton;
using ProtoBuf;
using BrateLix.LocalData;
using System.IO;
using BrateLix.Scene.Characters;
using BrateLix.Scene.VO;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.Role;
using BrateLix.Scene;
using BrateLix.Local;
using BralaVio.FightCorpse.HUD.Windows;
using UnityEngine;

namespace BralaVio.FightCorpse.Scene.OpenFunction
{
	/// <summary>
	/// OPENFUNCTIONMANAGER
	/// </summary>
	public class OpenFunctionManager : BaseManager
	{
		private static OpenFunctionManager _instance;

		public static OpenFunctionManager Instance
		{
			get
			{
				if (_instance == null) {
					_instance = new OpenFunctionManager ();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Keyed by function id; replaced whole by InitData.
		/// </summary>
		private Dictionary<int, FuncitonLockVO> _dictFuncitonLockVO = new Dictionary<int,FuncitonLockVO> ();
		//新功能开启
		public List<FuncitonLockVO> newOpenFunciton = new List<FuncitonLockVO>();
		/// <summary>
		/// True until the first CheckNewFunctionOpen, which sets open states directly instead of
		/// queueing, so functions reachable at login get no effect.
		/// </summary>
		public bool isLogin = true;
		public void InitData ()
		{
			using(Stream stream = LocalDataManager.Instance.LoadProtoBufFile ( "functionlock.txt"))
			{
				_dictFuncitonLockVO = Serializer.Deserialize<Dictionary<int,FuncitonLockVO>> (stream);
				stream.Close();
				stream.Dispose();
			}
		}

		public FuncitonLockVO GetFuncitonLockVO ( int id )
		{
			if ( _dictFuncitonLockVO.ContainsKey ( id ) ) {
				return _dictFuncitonLockVO[id];
			}

			return null;
		}

		public Dictionary<int, FuncitonLockVO> FuncitonLockVODic
		{
			get {
				return _dictFuncitonLockVO;
			}
		}

		//检查新开功能
		public void CheckNewFunctionOpen(){
			if (isLogin) {
				//第一次登录判断所以开启功能等级
				foreach(FuncitonLockVO funcitonLockVO in _dictFuncitonLockVO.Values){
					funcitonLockVO.isOpen = false;
				}
				int level = RoleManager.Instance.roleBaseInfo.level;
				foreach(FuncitonLockVO funcitonLockVO in _dictFuncitonLockVO.Values){
					// Example: at level 5 an entry needing level 5 opens and one needing level 6
					// stays closed.
					if(level >= funcitonLockVO.level){
						funcitonLockVO.isOpen = true;
					}
				}
				isLogin = false;
			} else {
				//非第一次登陆检查是否有未开的功能
				int level = RoleManager.Instance.roleBaseInfo.level;
				foreach(FuncitonLockVO funcitonLockVO in _dictFuncitonLockVO.Values){
					// Queued once its level is reached while still closed; playing sets it open,
					// so it is not queued again.
					if(level >= funcitonLockVO.level && !funcitonLockVO.isOpen &&!newOpenFunciton.Contains(funcitonLockVO)){
						newOpenFunciton.Add(funcitonLockVO);
					}
				}
			}
		}
		/// <summary>
		/// Entry whose effect is playing; the next ShowFunctionOpenEffect call marks it open in the
		/// table, and UnLockHome clears it.
		/// </summary>
		private FuncitonLockVO funcitonLockVOEffect = null;
		//开始按顺序播放
		public bool ShowFunctionOpenEffect(){
			if (funcitonLockVOEffect != null) {
				_dictFuncitonLockVO [funcitonLockVOEffect.id].isOpen = true;
			}

			if (newOpenFunciton.Count > 0) {
				// The cast requires the current scene to be a HomeScene, as UnLockHome does too.
				HomeScene homeScene = (HomeScene)SceneManager.Instance.CurrentSence;
				GameObject window = null;
				foreach(string key in homeScene.WinDic.Keys){
					window = homeScene.WinDic [key];
					if (window != null && window.transform != null) {
						// Any active window other than these four ends this call with the queue
						// kept for a later one.
						if(window.activeInHierarchy&&key != "MainInfoWindow" && key != "HomeInfoWnd" && key != "LockHomeWindow" && key != "NewStepWindow"){
							UnLockHome();
							return false;
						}
					}
				}
				// A nonzero showeffect ends playback without removing the head, so later entries
				// wait behind it.
				if (newOpenFunciton[0].showeffect != 0) {
					UnLockHome();
					return false;
				}

				funcitonLockVOEffect = newOpenFunciton [0];
				funcitonLockVOEffect.isOpen = true;
				newOpenFunciton.Remove ( funcitonLockVOEffect );
				// Created once and reused for later entries until UnLockHome closes it.
				if (lockHomeWindow == null) {
					lockHomeWindow = homeScene.ShowWindow ( "LockHomeWindow" ).GetComponent<BralaVio.FightCorpse.HUD.Windows.LockHomeWindow>();
				}
				HomeInfoWnd homeInfoWin = (HomeInfoWnd) GameObject.FindObjectOfType(typeof(HomeInfoWnd));
				homeInfoWin.OpenNewFunction( funcitonLockVOEffect.id );
				return true;
			} else {
				UnLockHome();
				return false;
			}
		}

		private LockHomeWindow lockHomeWindow;

		//播放结束后复位
		public void UnLockHome(){
			HomeScene homeScene = (HomeScene)SceneManager.Instance.CurrentSence;
			funcitonLockVOEffect = null;
			if (lockHomeWindow != null) {
				lockHomeWindow.Close();
				lockHomeWindow = null;
			}
			homeScene.OnFunctionOpenEffectEnd();
		}

		//编辑器使用
		public bool CheckFunctionOpen(int id){
			FuncitonLockVO funcitonLockVO = GetFuncitonLockVO(id);
			if (funcitonLockVO.level <= RoleManager.Instance.roleBaseInfo.level) {
				funcitonLockVO.isOpen = true;
				return true;
			} else {
				funcitonLockVO.isOpen = false;
				return false;
			}
		}

		/// <summary>
		/// Orders by ascending order field; equal orders give 1.
		/// </summary>
		private static int SortCompare(FuncitonLockVO funcitonLockVO1, FuncitonLockVO funcitonLockVO2)
		{
			int result = 1;
			if(funcitonLockVO1.order < funcitonLockVO2.order)
			{
				result = -1;
			}

			return result;
		}
		
	}
}
