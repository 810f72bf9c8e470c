// Stand-in for XNA Framework 3.1: sound effects and their instances, written from what the game
// calls. No sound is made; an instance keeps its volume, pitch and state.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Audio
{
    public enum SoundState { Playing, Paused, Stopped }

    public class SoundEffect
    {
        /// <summary>
        /// The looping instances played so far, newest last: the music a stand-in mixer would hear.
        /// </summary>
        internal static readonly List<SoundEffectInstance> Loops = new List<SoundEffectInstance>();

        internal SoundEffect() { }

        public SoundEffectInstance Play()
        {
            return Play(1, 0, 0, false);
        }

        public SoundEffectInstance Play(float volume, float pitch, float pan, bool loop)
        {
            SoundEffectInstance instance = new SoundEffectInstance { Volume = volume, Pitch = pitch };
            instance.Play();
            if (loop)
                Loops.Add(instance);
            return instance;
        }
    }

    public class SoundEffectInstance
    {
        internal SoundEffectInstance() { State = SoundState.Stopped; }

        float volume;

        /// <summary>
        /// As in XNA, a volume outside 0 to 1 is refused.
        /// </summary>
        public float Volume
        {
            get { return volume; }
            set
            {
                if (value < 0 || value > 1)
                    throw new ArgumentOutOfRangeException("value");
                volume = value;
            }
        }
        public float Pitch { get; set; }
        public SoundState State { get; private set; }

        public void Play() { State = SoundState.Playing; }

        public void Pause()
        {
            if (State == SoundState.Playing)
                State = SoundState.Paused;
        }

        public void Resume()
        {
            if (State == SoundState.Paused)
                State = SoundState.Playing;
        }

        public void Stop() { State = SoundState.Stopped; }
    }
}
