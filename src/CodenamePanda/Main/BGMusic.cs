/*
 * Background music is a singleton that survives scene loads and plays either a menu clip or a game
 * clip. The on or off state is read once from PlayerPrefs in Awake. After that, the state only
 * changes through StartMusic and StopMusic, and the clip setters reapply it. When GameScene is
 * loaded, the object follows the Player tag's transform each frame; otherwise it stays where it
 * is.
 */
using CodenamePanda.Api;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CodenamePanda.Main
{
    public class BGMusic : MonoBehaviour
    {
        public float speed = 0.01f;
        public AudioClip musicMenu;
        public AudioClip musicGame;
        AudioSource audioSrc;
        bool musicOn;

        private static BGMusic instance = null;
        public static BGMusic Instance
        {
            get { return instance; }
        }

        Transform target;

        void Awake()
        {
            // A later copy destroys its own object and returns before touching audio, so the first
            // instance keeps playing across loads.
            if (instance != null && instance != this)
            {
                Destroy(this.gameObject);
                return;
            }
            else
            {
                instance = this;
            }

            audioSrc = GetComponent<AudioSource>();

            // The default is 1, so music is on unless the stored value is exactly 0.
            musicOn = PlayerPrefs.GetInt("musicOn", 1) == 0 ? false : true;
            if (musicOn)
            {
                StartMusic();
            }
            else
            {
                StopMusic();
            }

            DontDestroyOnLoad(this.gameObject);
        }

        public void StartMusic()
        {
            audioSrc.Play();
            musicOn = true;
        }

        public void StopMusic()
        {
            audioSrc.Stop();
            musicOn = false;
        }

        public void SetMusicToGame()
        {
            // The clip is swapped first, so StartMusic calls Play on the new clip and restarts it
            // from the beginning.
            audioSrc.clip = musicGame;
            audioSrc.volume = 0.5f;
            if (musicOn)
            {
                StartMusic();
            }
            else
            {
                StopMusic();
            }
        }

        public void SetMusicToMenu()
        {
            audioSrc.clip = musicMenu;
            audioSrc.volume = 0.5f;
            if (musicOn)
            {
                StartMusic();
            }
            else
            {
                StopMusic();
            }
        }

        void OnLevelWasLoaded(int level)
        {
            // FindGameObjectWithTag returns null when nothing has the tag, so reading .transform
            // throws, and the exception is only logged; target then keeps its previous value.
            if (SceneManager.GetSceneByName("GameScene").IsValid())
            {
                try
                {
                    target = GameObject.FindGameObjectWithTag("Player").transform;
                    transform.position = target.position;
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                }
            }
            else
            {
                target = null;
            }
        }

        public bool isPlaying()
        {
            return audioSrc.isPlaying;
        }

        /// <summary>
        /// While a target exists, the object is snapped to it every frame, so the music source
        /// moves with the player.
        /// </summary>
        void Update()
        {
            if (target != null)
            {
                transform.position = target.position;
            }
        }


    }
}
