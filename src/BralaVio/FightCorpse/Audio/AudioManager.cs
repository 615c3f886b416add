/*
 * Plays and stops sounds on a GameObject's own AudioSource, taking the clip name and loop flag
 * from an AudioVo.
 */
using UnityEngine;

namespace BralaVio.FightCorpse.Audio
{
    public class AudioManager
    {
        private static readonly AudioManager _instance = new AudioManager();

        public static AudioManager Instance
        {
            get
            {
                return AudioManager._instance;
            }
        }

        public void PlaySound(AudioVo vo, GameObject go)
        {
            // A null vo returns before the GameObject is touched, so nothing plays and no source
            // is added.
            if (vo == null)
            {
                return;
            }
            // Reuses the object's existing AudioSource and adds one only on the first play, so
            // repeated calls replace the clip instead of stacking sources.
            AudioSource source = go.GetComponent<AudioSource>();
            if (source == null)
            {
                source = go.AddComponent<AudioSource>();
            }
            // The clip is loaded by name from the Resources folder Sounds: a name of hit loads
            // Sounds/hit.
            source.clip = Resources.Load<AudioClip>("Sounds/" + vo.name);
            source.loop = vo.loop;
            source.Play();
        }

        public void StopSound(GameObject go)
        {
            AudioSource source = go.GetComponent<AudioSource>();
            // Objects that never played a sound have no source, so stopping them does nothing.
            if (source != null)
            {
                source.Stop();
            }
        }
    }
}
