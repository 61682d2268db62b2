/*
 * Loads a clip by name from the Audio/ resource folder and writes its name to the log.
 */
using BDFramework.ResourceMgr;
using UnityEngine;

namespace Game.GameCore
{
    /// <summary>
    /// 音乐和音效
    /// </summary>
    public class AudioManager
    {
        /// <summary>
        /// One shared instance, created the first time the class is used.
        /// </summary>
        public static AudioManager Instance = new AudioManager();

        public void playMusic(string name, bool isLoop)
        {
            AudioClip music = BResources.Load<AudioClip>("Audio/" + name);
            Debug.Log("play music " + music.name);
        }

        public void playAudio(string name)
        {
            Debug.Log("play audio " + BResources.Load<AudioClip>("Audio/" + name).name);
        }
    }
}
