/*
 * Runs the opening tutorial scene as a chain of window close events. On load it hides the joystick
 * and control panel and creates a transparent black overlay, then after a delay shows either
 * reward drop windows or the first tutorial step directly. The drop windows lead to step
 * NEW_STEP_SCENE_START, whose close restores the controls and shows step NEW_STEP_BASE, whose
 * close runs base.InitInfo and resumes AI. A type-1 monster is held back as the boss and only
 * advances the tutorial; ShowBoss later adds it, locks input and installs MoveToBoss as a camera
 * callback that pans to the boss and drives its scripted attacks.
 */
using UnityEngine;
using BrateLix.Scene;
using BrateLix.Scene.VO;
using BralaVio.FightCorpse.HUD.Windows;
using BralaVio.FightCorpse.Scene.NewStep;
using BrateLix.Scene.Characters;
using BrateLix.Scene.CameraControll;
using System.Security.Cryptography;
using BrateLix.LocalData;
using System.Collections.Generic;
using BralaVio.FightCorpse.HUD;
using BralaVio.FightCorpse.Main;
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.VO.Role;
using LitJson;
using BralaVio.FightCorpse.VO.drop;
using BralaVio.FightCorpse.Scene.OpenFunction;
using BralaVio.FightCorpse.Utils;
using BrateLix.Local;
using BrateLix.Net.Command;
using UnityEngine.UI;
namespace BralaVio.FightCorpse.Scene
{
	public class NewStepScene : NGameSence
	{
		private int curMonsterNum = 0;
		public override void OnSceneLoaded()
		{
			base.OnSceneLoaded();
			LocalDataManager.Instance.SaveFirstBet (0);
			
			Player.LookTo (new Vector3 (34, 0, 48));
			cameraFollow = Camera.main.GetComponent<CameraFollow> ();
			maskDark = new GameObject ("MaskDark");
			maskDark.transform.position = new Vector3 (0.5f, 0.5f, iTween.Defaults.cameraFadeDepth);
			maskDark.AddComponent<GUITexture> ();
			maskDark.GetComponent<GUITexture> ().texture = iTween.CameraTexture (Color.black);
			maskDark.GetComponent<GUITexture> ().color = new Color (0.5f, 0.5f, 0.5f, 0);
			_sceneType = 5;

			SceneManager.Instance.isBack = false;

			// Duration 0 makes both controls invisible at once; ShowControlPanel fades them back
			// to alpha 1 over 0.5 s.
			TweenAlpha.Begin (mJoystick.gameObject, 0, 0);
			TweenAlpha.Begin (mControlPanelWindow.gameObject, 0, 0);

			// The delegate is set before DelayCall so the delayed call runs ShowWelleome; the
			// delay is 0 when the reward windows will show and 1 second otherwise.
			MainManager.Instance.OnDelayCallDelegateEvent = ShowWelleome;
			GameMain main = (GameMain)MainManager.Instance;
			if (main.GetShowXSHuoDong ()) {
				MainManager.Instance.DelayCall (0);
			} else {
				MainManager.Instance.DelayCall (1f);
			}

            // 先入永久奖励
            NewStepManager.Instance.overDropList = SceneManager.Instance.overDropList;
		}
		
		/// <summary>
		/// Does nothing here; the base setup runs only from BeginShowMonster, after both tutorial
		/// step windows have closed.
		/// </summary>
		public override void InitInfo()
		{
		}

		private void ShowWelleome()
		{
			GameMain main = (GameMain)MainManager.Instance;
			if (main.GetShowXSHuoDong ()) {
				SDK.UMeng.AnalysisManager.Instance.Event ( "showshop" );
				ShowLBWindow ();
			} else {
				ShowNewStep ();
			}
		}

		/// <summary>
		/// Shows drop 10002, registers it as a local drop built from its item ids and stores the
		/// returned key in serverKey before showing. Closing it leads to the second drop window
		/// when IsDropGiftD is true, otherwise to the first tutorial step. Returns null when the
		/// window's transform is null.
		/// </summary>
		public DropBoxWindow ShowLBWindow ()
		{
			//拆分成图文奖励
			int tj0Id = 10002;
			Transform tj0Transform = ShowWindow( "DropJinXi").transform;
			if (tj0Transform != null) {
				DropVO vo1 = DropUtils.GetDropVO ( tj0Id );


				DropBoxWindow win1 = tj0Transform.GetComponent<DropBoxWindow>();
				List<int> itemidList = new List<int> ();
				foreach (ItemVO vo in vo1.items) {
					itemidList.Add (vo.id);
				}
				vo1.serverKey = LocalManager.Instance.MakeLocalDrop ( tj0Id, itemidList ).ToString ();
				win1.isFromHome = false;
				if (SDK.Reference.GiftManager.Instance.IsDropGiftD ()) {
					win1.OnCloseEvent = ShowLBWindowTwice;
				} else {
					win1.OnCloseEvent = ShowNewStep;
				}
				win1.Show (vo1);
				return win1;
			}
			return null;
		}

		/// <summary>
		/// Shows drop 10003 without the local-drop registration done for the first window; closing
		/// it goes on to the first tutorial step.
		/// </summary>
		void ShowLBWindowTwice ()
		{
			var temp = SceneManager.Instance.CurrentSence.ShowWindow("DropHaoHua");
			DropVO vo = DropUtils.GetDropVO ( 10003 );
			DropBoxWindow win = temp.GetComponent<DropBoxWindow>();
			win.OnCloseEvent = ShowNewStep;
			win.Show (vo);
		}

		void ShowNewStep ()
		{
			NewStepManager.Instance.CheckNewStep (NEW_STEP.NEW_STEP_SCENE_START, true);
			// The handler goes on newStepWindow as it stands after the check, which sets that
			// window only when the step is still pending.
			NewStepManager.Instance.newStepWindow.OnCloseEvent = ShowControlPanel;
		}

		void ShowControlPanel ()
		{
			TweenAlpha.Begin (mJoystick.gameObject, 0.5f, 1);
			TweenAlpha.Begin (mControlPanelWindow.gameObject, 0.5f, 1);
			NewStepManager.Instance.CheckNewStep (NEW_STEP.NEW_STEP_BASE, true);
			NewStepManager.Instance.newStepWindow.OnCloseEvent = BeginShowMonster;
		}

		/// <summary>
		/// Last link of the chain: runs the deferred base setup and resumes AI.
		/// </summary>
		void BeginShowMonster ()
		{
			base.InitInfo ();
			StopAllAI (false);
		}

		protected override void SubmitFuben ()
		{
		}
		
		/// <summary>
		/// A type-1 monster is kept in bossVo instead of being added, and the tutorial moves to its
		/// next step; every other monster goes through the base add.
		/// </summary>
		public override void OnAddMonster(MonsterVo monsterVo)
		{
			if (monsterVo.type == 1) {
				bossVo = monsterVo;

				NewStepManager.Instance.ShowNextStep ();
				return;
			}
			base.OnAddMonster (monsterVo);
		}

		private Vector3 wantedPosition;
		private Vector3 targetPos;
		private CameraFollow cameraFollow;
		private GameObject maskDark;

		private GameObject weaponGo;

		private float detalTime;
		private int bossId;

		private MonsterVo bossVo;
		private Character bossCharacter;

		/// <summary>
		/// Stage of the boss script in MoveToBoss: 0 waits to show the next step, 1 waits to cast
		/// skill 50015, 2 waits for the first attack, 3 attacks on every call.
		/// </summary>
		private int step = 0;
		private Vector3 cameraVelocity = Vector3.zero;
		//开始演示
		public void ShowBoss ()
		{
            bossVo.type = 0;
            base.OnAddMonster(bossVo);
			
            bossId = bossVo.id;
            _player.LockPlayerInput(InputType.ALL);
            TweenAlpha.Begin(mControlPanelWindow.gameObject, 0.5f, 0);
            TweenAlpha.Begin(mJoystick.gameObject, 0.5f, 0);
            StopAllAI(true);
            AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(_curMapVO.bossAppear), mControlPanelWindow.gameObject);
			_monsterDic[bossId].transform.Rotate(Vector3.up, 45);
            cameraFollow.EffCameraDelegate = MoveToBoss;
            // Start time of the boss sequence; every stage in MoveToBoss is timed from it.
            detalTime = Time.time;

            bossCharacter = _monsterDic[bossId];
        }

		public override void OnRemoveMonster(int id)
		{
			base.OnRemoveMonster(id);
		}



		/// <summary>
		/// Keeps AI stopped on each call. After 0.3 s it eases the camera toward the boss. Counted
		/// from detalTime, it shows the next tutorial step after 1 s, casts skill 50015 after 2 s
		/// and attacks after 4 s, then attacks on every later call.
		/// </summary>
		private void MoveToBoss ()
		{
			StopAllAI (true);

			if (Time.time - detalTime > 0.3f) {
				// targetPos starts at zero, so the boss points are captured once and stay fixed;
				// height comes from Height, not the boss's y. Example: boss at (10,0,20) facing +z
				// with Height 2 gives targetPos (10,1.4,20) and wantedPosition (10,2.8,29).
				if (targetPos == Vector3.zero) {
					Transform t = _monsterDic [bossId].transform;
					targetPos.x = t.position.x;
					targetPos.y = _monsterDic [bossId].Height * 0.7f;
					targetPos.z = t.position.z;

					wantedPosition.x = targetPos.x + 9 * t.forward.x;
					wantedPosition.y = targetPos.y +  _monsterDic [bossId].Height * 0.7f;
					wantedPosition.z = targetPos.z + 9 * t.forward.z;
				}
	
				// cameraVelocity persists between calls so SmoothDamp, with a 1 s smoothing time,
				// can carry its damping across frames.
				cameraFollow.transform.position = Vector3.SmoothDamp (cameraFollow.transform.position, wantedPosition, ref cameraVelocity, 1);
		
				// Skips rotation when the camera sits exactly on the target, where the look
				// direction would be a zero vector.
				if (targetPos != cameraFollow.transform.position) {
					Quaternion targetRotation = Quaternion.LookRotation (targetPos - cameraFollow.transform.position, Vector3.up);
					cameraFollow.transform.rotation = Quaternion.Slerp (cameraFollow.transform.rotation, targetRotation, Time.deltaTime * 3f);
				}
	
			}
			
			if (Time.time - detalTime > 1&& step == 0) {
				NewStepManager.Instance.ShowNextStep ();

				step = 1;
			} else if (Time.time - detalTime > 2 && step == 1) {
				bossCharacter.UserSkill (50015, 1);
				step = 2;
			} else if (Time.time - detalTime > 4 && step == 2) {
				step = 3;
				bossCharacter.DoAttack ();
			}  else if (step == 3) {
				bossCharacter.DoAttack ();
			}
			
		}
	}

}
