/*
 * Plays a pooled sound so that calls can overlap. The first Play registers this object as a
 * prototype in the general pool. After that, if this object is outside the pool and idle it plays
 * itself; otherwise it takes an instance of its prototype from the pool and plays that. A playing
 * instance stays enabled until Update sees its AudioSource stop, then tries to return to the pool
 * and disables itself.
 */
using FENRADEX.Core.Architecture.Pool;
using SL;
using UnityEngine;

namespace TELRANOR
{
    [RequireComponent(typeof(SoundEffectController), typeof(AudioSource))]
    public class MultiSoundFx : GeneralPoolMember
	{
        [SerializeField, HideInInspector]
        AudioSource audioSource;

        bool inited;

        public void Reset()
        {
            this.audioSource = GetComponent<AudioSource>();
            this.audioSource.playOnAwake = false;
        }

        public void Update()
        {
            if (this.audioSource.isPlaying == false)
            {
                this.TryReturnToPool();
                this.enabled = false;
            }
        }

        public void Play()
		{
            if (this.inited == false)
            {
                this.Init();
            }

            if (this.InPool == false && this.audioSource.isPlaying == false)
            {
                this.PlayAsInstance();
            }
            else
            {
                MultiSoundFx instance = this.Pool.TakeInstance(this.PrototypeId, true) as MultiSoundFx;
                instance.PlayAsInstance();
            }
		}

        void Init()
        {
            Entry.Instance.GeneralPool.PushPrototype(this);
            this.Pool = Entry.Instance.GeneralPool;
            this.inited = true;
        }

        void PlayAsInstance()
        {
            this.enabled = true;
            this.audioSource.Play();
        }
	}
}
