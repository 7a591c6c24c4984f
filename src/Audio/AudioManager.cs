/*
 * Plays one looping background clip and any number of sound effects. All of them are AudioSource
 * components on the single GameObject made by the private constructor of Instance. Sound sources
 * are reused once they stop playing. Each play hands out a new, increasing id, and StopSound maps
 * that id back to the source currently holding it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Audio
{
    /// <summary>
    /// 声音管理器：背景音乐与音效
    /// </summary>
    public class AudioManager
    {
        public static readonly AudioManager Instance = new AudioManager();

        private AudioSource mMusicSource;
        /// <summary>
        /// This list runs parallel to mSoundIds: index i of one matches index i of the other, and
        /// the two lists only grow together.
        /// </summary>
        private List<AudioSource> mSoundSources = new List<AudioSource>();
        // 各音效声源当前音效的Id
        private List<int> mSoundIds = new List<int>();
        private int mLastSoundId;

        private AudioManager()
        {
            mMusicSource = new GameObject("AudioManager").AddComponent<AudioSource>();
            mMusicSource.loop = true;
        }

        /// <summary>
        /// 循环播放背景音乐
        /// </summary>
        public void PlayBackgoundMusic(string path)
        {
            mMusicSource.clip = Resources.Load<AudioClip>(path);
            mMusicSource.Play();
        }

        public void StopBackgroundMusic()
        {
            mMusicSource.Stop();
        }

        /// <summary>
        /// 用空闲声源播放音效，返回音效Id（大于0）
        /// </summary>
        public int PlaySound(string path, bool loop = false)
        {
            // A stopped or finished source is reused first; a new source is added only when every
            // existing one is still playing.
            int index = mSoundSources.FindIndex(source => !source.isPlaying);
            if (index < 0)
            {
                index = mSoundSources.Count;
                mSoundSources.Add(mMusicSource.gameObject.AddComponent<AudioSource>());
                mSoundIds.Add(0);
            }
            AudioSource soundSource = mSoundSources[index];
            soundSource.clip = Resources.Load<AudioClip>(path);
            soundSource.loop = loop;
            soundSource.Play();
            // Ids start at 1 and only increase, and reusing a source overwrites its old id. For
            // example, sound 1 ends and its source then plays sound 2; StopSound(1) now finds no
            // index and leaves sound 2 playing.
            mSoundIds[index] = ++mLastSoundId;
            return mLastSoundId;
        }

        public void StopSound(int id)
        {
            int index = mSoundIds.IndexOf(id);
            if (index >= 0)
            {
                mSoundSources[index].Stop();
            }
        }
    }
}
