// Stand-ins for UnityEngine's Animator, AudioSource, AudioClip, Sprite, SpriteRenderer and TextAsset: they remember what they are told; audio plays for its clip's length.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public string playing { get; private set; }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            // The trigger stays true until it is overwritten, because nothing here consumes it the
            // way Unity's state machine does.
            parameters[name] = true;
        }

        public void Play(string stateName)
        {
            playing = stateName;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        private float endsAt;

        public AudioClip clip;

        public bool isPlaying => clip != null && Time.realtimeSinceStartup < endsAt;

        public void Play()
        {
            if (clip != null)
                endsAt = Time.realtimeSinceStartup + clip.length;
        }

        /// <summary>
        /// The body is empty, so nothing plays and isPlaying is unchanged, whereas Unity plays the
        /// clip and reports it as playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
