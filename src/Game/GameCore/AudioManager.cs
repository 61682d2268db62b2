using BDFramework.ResourceMgr;
using UnityEngine;

namespace Game.GameCore
{
    /// <summary>
    /// 音乐和音效
    /// </summary>
    public class AudioManager
    {
        public static AudioManager Instance { get; } = new AudioManager();

        //正在播放的背景音乐
        public AudioClip music;

        public void playMusic(string name, bool isLoop)
        {
            music = BResources.Load<AudioClip>("Audio/" + name);
            Debug.Log("play music " + music.name);
        }

        public void playAudio(string name)
        {
            Debug.Log("play audio " + BResources.Load<AudioClip>("Audio/" + name).name);
        }
    }
}
