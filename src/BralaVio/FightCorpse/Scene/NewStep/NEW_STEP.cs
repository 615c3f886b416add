/*
 * Holds the tutorial step table, read by InitData from a protobuf file into a string-keyed
 * dictionary, and decides which step window to show. CheckNewStep tells whether a key is still
 * pending (status 0) and shows it only when asked. ShowNewStep replaces any open step window and
 * records the key as the current step. ShowNextStep moves to the key that follows CurStep.
 * UpdateNewStep marks keys as done, after which checks and shows for them return false, and
 * SendNewStep only reports a step to the server.
 */
using System.Collections.Generic;
using BrateLix.Scene;
using BrateLix.Scene.VO;
using BrateLix.Scene.Characters;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.VO.Funciton;
using BralaVio.FightCorpse.Scene;
using System.IO;
using ProtoBuf;
using BrateLix.LocalData;
using BralaVio.FightCorpse.Utils;
using UnityEngine;
using BralaVio.FightCorpse.VO.drop;
using BralaVio.FightCorpse.Audio;
using BrateLix.Net.Command;
using BrateLix.Local;
using BrateLix.Scene.CameraControll;

namespace BralaVio.FightCorpse.Scene.NewStep
{
	/// <summary>
	/// Step keys used to look up the string-keyed step table.
	/// </summary>
	public class NEW_STEP
	{
		//开始新场景指引
		public const string NEW_STEP_SCENE_START = "1";
		//升級偷偷學武器指引
		public const string NEW_STEP_BASE = "2";
		//结束新场景指引
		public const string NEW_STEP_SCENE_END = "20";
		//试用武器指引
		public const string TRY_WEAPON = "50";
		//试用技能指引
		public const string TRY_SKILL = "61";
	}
	public class NewStepManager :BaseManager
	{
		/// <summary>
		/// Window of the step now shown; ShowNewStep destroys the previous one before creating
		/// another, and scene code sets its OnCloseEvent to chain the next stage.
		/// </summary>
		public BralaVio.FightCorpse.HUD.Windows.NewStepWindow newStepWindow;
		private static NewStepManager _instance;

		public static int NEWSTEP_FIRST_TASK = 9;
		public static int NEWSTEP_BEGIN_BET = 14;
		public static int NEWSTEP_DECOMPOSE_EQUIP = 36;
		/// <summary>
		/// Created on first access with no locking; all other members reach the shared step table
		/// through this one instance.
		/// </summary>
		public static NewStepManager Instance
		{
			get
			{
				if (_instance == null) {
					_instance = new NewStepManager ();
				}
				return _instance;
			}
		}
		/// <summary>
		/// NewStepScene sets this on load to the scene manager's list object itself, not a copy.
		/// </summary>
		public List<TDropVO> overDropList = new List<TDropVO> ();
		private string _curStep = string.Empty;
		public string CurStep
		{
			set{
				_curStep = value;
			}

			get{
				return _curStep;
			}
		}
		/// <summary>
		/// Empty until InitData runs, so before then every check and show returns false.
		/// </summary>
		private Dictionary<string, NewStepVO> _dictNewStepVO = new Dictionary<string, NewStepVO> ();
		public ClickButtonDelegateEvent OnClickButtonDelegateEvent;

		public void InitData () 
		{
			using(Stream stream = LocalDataManager.Instance.LoadProtoBufFile ( "newstep.txt"))
			{
				// The loaded dictionary replaces the field whole, dropping any statuses set
				// earlier by UpdateNewStep.
				_dictNewStepVO = Serializer.Deserialize<Dictionary<string, NewStepVO>> (stream);
				stream.Close();
				stream.Dispose();
			}
		}

		public void ShowNextStep()
		{
			// The next step is the key after CurStep in the table's order. If CurStep is unknown
			// or is the last key, this lookup returns null and no step follows.
			NewStepVO newStepVO = Instance.GetNextStepVO(Instance.CurStep);
			if (newStepVO == null)
			{
				return;
			}
			Instance.CurStep = newStepVO.key;
			ShowNewStep (newStepVO.key);
		}

		/// <summary>
		/// Tries keys in array order and shows only the first pending one; later keys are not
		/// checked once one matches, and an empty array gives false.
		/// </summary>
		public bool CheckNewStep(string[] keyList)
		{
			foreach (string key in keyList) {
				bool isCheck = CheckNewStep (key, true);
				if(isCheck) return isCheck;
			}
			return false;
		}

		public bool CheckNewStep(string key)
		{
			return CheckNewStep (key, false);	
		}

		/// <summary>
		/// Returns true when the key exists with status 0, whether or not it was shown; key "43" is
		/// refused below role level 2 before the table is consulted.
		/// </summary>
		public bool CheckNewStep(string key,bool isShow)
		{
			if (key == "43" ) {
				if(RoleManager.Instance.roleBaseInfo.level < 2)
					return false;
			}

			if( _dictNewStepVO.ContainsKey(key)){
				if(_dictNewStepVO[key].status != 0)
				{
					return false;
				}else{
					if(isShow)
					{
						// The result is ignored; ShowNewStep repeats the same existence and status
						// checks, which pass here.
						ShowNewStep(key);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unknown or finished keys return false and leave the current window alone; otherwise the
		/// old window is destroyed, CurStep becomes key, and a new NewStepWindow gets the step's
		/// data.
		/// </summary>
		public bool ShowNewStep(string key)
		{
			if (_dictNewStepVO.ContainsKey (key)) {
				if (_dictNewStepVO [key].status != 0) {
					return false;
				}

				if (newStepWindow != null && newStepWindow.transform != null) {
					GameObject.Destroy (newStepWindow.gameObject);
				}
				_curStep = key;
				if (_dictNewStepVO.ContainsKey (_curStep)) {
					newStepWindow = SceneManager.Instance.CurrentSence
							.ShowWindow ("NewStepWindow").GetComponent<BralaVio.FightCorpse.HUD.Windows.NewStepWindow> ();
					newStepWindow.CurNewStepVO = _dictNewStepVO[_curStep];
				}
			} else {
				Debug.Log("NO STEP:"+key);
				return false;
			}

			return true;
		}

		public bool IsNewStep()
		{
			return false;
		}

		/// <summary>
		/// Returns the entry after the matching key in enumeration order; e.g. keys "1","2","20"
		/// with key "2" give the "20" entry, while "20" or an unknown key gives null.
		/// </summary>
		public NewStepVO GetNextStepVO(string key){
			if( _dictNewStepVO.ContainsKey(key)){
				bool isNext = false;
				foreach (string thisKey in _dictNewStepVO.Keys) {
					if(isNext)
					{
						return _dictNewStepVO[thisKey];
					}
					if(thisKey == key){
						isNext = true;
					}
				}
			}
			return null;
		}
		//送包
		public void SendNewStep(string step){
			// Sends the step string in a CMD_30001 command; the local status is not changed here.
			CCMD30001 cmd = new CCMD30001();
			cmd.step = step;
			SendDataToServer((ushort)ProtocolCommand.CMD_30001, cmd);
		}
		//更改状态
		public void UpdateNewStep(List<string> list){
			// Only sets status to 1; keys missing from the table are ignored and no open window is
			// closed.
			foreach (string key in list) {
				if(_dictNewStepVO.ContainsKey(key))
				{
					_dictNewStepVO[key].status = 1;
				}
			}
		}
	}
}
