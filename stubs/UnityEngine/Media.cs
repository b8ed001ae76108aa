// Stand-in for the Unity engine's sound, animation and particles: each prints one line saying what
// the player would hear or see.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("[Audio] " + name + " plays " + (clip ? clip.name : "nothing"));
        }
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
            Console.WriteLine("[Animator] " + this.name + ": " + name + " = " + value);
        }

        public void SetTrigger(string name)
        {
            Console.WriteLine("[Animator] " + this.name + ": trigger " + name);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            Console.WriteLine("[Animator] " + name + ": cross-fade to " + stateName);
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Console.WriteLine("[Particles] " + name + " play");
        }
    }
}
