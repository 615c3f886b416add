/*
 * Lets the player pick one item from a fixed set, highlighting one at a time, and moves the home
 * scene camera while the window is open. OnAwake preselects the item that matches the player's
 * career. OnStart takes the camera's start and end points from the home scene, and Update then
 * steps the camera toward the end point every frame. OnClose fetches the reverse path, slides the
 * window off screen, and waits half a second before the base close.
 */
using System.Collections;
using UnityEngine;
using BrateLix.Scene.Characters;
using BrateLix.Scene;
using BrateLix.HUD.Windows;
using Hoty.GameBase.SDK;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class ChangeAvatarWindow : BaseWindow
    {
        private BralaVio.FightCorpse.Scene.HomeScene _homeScene;
        private Vector3 _from = Vector3.one;
        private Vector3 _to = Vector3.one;
        /// <summary>
        /// Set to true once the camera has reached _to. This stops further stepping, and OnClose
        /// clears it so the return move can run.
        /// </summary>
        private bool _isMoving = false;

        public GameObject[] items;

        private GameObject curSelItem = null;

        #region NGUI Methods

        public override void OnAwake()
        {
            base.OnAwake();

            foreach (GameObject item in items)
            {
                item.transform.FindChild("selbg").gameObject.SetActive(false);
                item.GetComponent<UIEventListener>().onClick = OnSelRole;
            }
            
            // Careers are 1-based, so career 1 selects items[0]. A career outside 1 to the length
            // of items would index out of range.
            OnSelRole(items[(RoleManager.Instance.roleBaseInfo.career - 1)]);
        }

        public override void OnStart()
        {
            _homeScene = SceneManager.Instance.CurrentSence as BralaVio.FightCorpse.Scene.HomeScene;
            _homeScene.GetChangeCamera(out _from, out _to, false);


            base.OnStart();
        }

        private void OnSelRole(GameObject button)
        {
            // Clicking the current item does nothing. Otherwise the old highlight is switched off,
            // so only one item is ever marked.
            if (curSelItem == button) return;

            if (curSelItem != null)
                curSelItem.transform.FindChild("selbg").gameObject.SetActive(false);

            curSelItem = button;

            curSelItem.transform.FindChild("selbg").gameObject.SetActive(true);
        }

        #endregion

        #region Command Methods

        public override void OnClose(GameObject button)
        {
            if (_homeScene != null)
            {
                _homeScene.PlayPosition(false);
                // Passing true here asks for the camera path back. Clearing _isMoving lets Update
                // step the camera again along that path.
                _homeScene.GetChangeCamera(out _from, out _to, true);
                _isMoving = false;

                // Moves the window 1000 units to the right over 0.35 s. Release waits 0.5 s, so
                // the tween has finished before the base close runs.
                TweenPosition.Begin(gameObject, .35f, new Vector3(1000f, 0, 0));
            }

            StartCoroutine(Release(button));
        }

        IEnumerator Release(GameObject button)
        {
            yield return new WaitForSeconds(.5f);
            base.OnClose(button);
        }

        /// <summary>
        /// Each call moves the camera by one eighth of (_from - _to) toward _to. For example, going
        /// from z 10 to z 2 moves z down by 1 per frame, so the camera arrives after eight frames
        /// if it started at _from. Arrival is detected with Unity's Vector3 ==, which compares
        /// approximately, not exactly.
        /// </summary>
        private void UpdateCameraPosition()
        {
            if (_isMoving) return;

            if (_homeScene.GetCamera.localPosition == _to)
            {
                _isMoving = true;
                return;
            }

            float x = _from.x - _to.x;
            float y = _from.y - _to.y;
            float z = _from.z - _to.z;

            x = _homeScene.GetCamera.localPosition.x - x / 8;
            y = _homeScene.GetCamera.localPosition.y - y / 8;
            z = _homeScene.GetCamera.localPosition.z - z / 8;

            if (_homeScene != null)
            {
                _homeScene.GetCamera.localPosition = new Vector3(x, y, z);
            }
        }

        private void Update()
        {
            UpdateCameraPosition();
        }
        #endregion
    }
}
