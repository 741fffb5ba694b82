/*
 * Plays music and sounds on one object that survives scene loads, using a looping source for music
 * and a one-shot source for sounds. The on/off switches live in PlayerPrefs under MUSIC and SOUND,
 * where 1 means on. The Toolkit2D methods show a sprite by name for a switch's state, and the
 * Button ones flip the switch before showing it.
 */
using System;
using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// Plays sounds and music from Resources "Sounds/name", as the saved music and sound switches allow.
    /// </summary>
    public class SoundManager : SingletonGame<SoundManager>
    {
        private const string MUSIC = "MUSIC";
        private const string SOUND = "SOUND";

        private AudioSource musicSource;
        private AudioSource soundSource;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            musicSource = gameObject.AddComponent<AudioSource>();
            musicSource.loop = true;
            soundSource = gameObject.AddComponent<AudioSource>();
        }

        private bool IsMusicOn()
        {
            // An unset switch reads 0, so music and sound stay off until MusicOn or SoundOn stores
            // 1.
            return PlayerPrefs.GetInt(MUSIC) == 1;
        }

        private bool IsSoundOn()
        {
            return PlayerPrefs.GetInt(SOUND) == 1;
        }

        public void PlaySound(string name)
        {
            if (IsSoundOn())
            {
                soundSource.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + name));
            }
        }

        /// <summary>
        /// The callback runs after the delay whether sound is on or off.
        /// </summary>
        public void PlaySound(string name, float delay, Action callback)
        {
            PlaySound(name);
            // The delay runs on Run's coroutine, which survives scene loads.
            Run.After(delay, callback);
        }

        public void PlayMusic(string name)
        {
            // While music plays, a call with another name is ignored, so StopAllMusic must come
            // first to change the track.
            if (IsMusicOn() && !musicSource.isPlaying)
            {
                musicSource.clip = Resources.Load<AudioClip>("Sounds/" + name);
                musicSource.Play();
            }
        }

        public void StopAllMusic()
        {
            musicSource.Stop();
        }

        public void MusicOn()
        {
            PlayerPrefs.SetInt(MUSIC, 1);
        }

        public void SoundOn()
        {
            PlayerPrefs.SetInt(SOUND, 1);
        }

        public void StartMusic_ToolKit2D(tk2dSprite sprite, string onName, string offName)
        {
            sprite.SetSprite(IsMusicOn() ? onName : offName);
        }

        public void StartSound_Toolkit2D(tk2dSprite sprite, string onName, string offName)
        {
            sprite.SetSprite(IsSoundOn() ? onName : offName);
        }

        public void ButtonMusic_Toolkit2D(tk2dSprite sprite, string onName, string offName)
        {
            // Stores 0 when the switch is on and 1 otherwise, so an unset switch turns on; music
            // is stopped once the switch reads off.
            PlayerPrefs.SetInt(MUSIC, IsMusicOn() ? 0 : 1);
            StartMusic_ToolKit2D(sprite, onName, offName);
            if (!IsMusicOn())
            {
                StopAllMusic();
            }
        }

        public void ButtonSound_Toolkit2D(tk2dSprite sprite, string onName, string offName)
        {
            // Turning sound off only stops later sounds; one already playing goes on.
            PlayerPrefs.SetInt(SOUND, IsSoundOn() ? 0 : 1);
            StartSound_Toolkit2D(sprite, onName, offName);
        }
    }
}
