// A plain stand-in for the Unity engine, not the engine: sound, animation, textures and the
// editor's drawing.
using System;

namespace UnityEngine
{
    /// <summary>
    /// The speaker's stand-in: playing prints the name of the sound's object.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("sound: " + gameObject.name);
        }
    }

    /// <summary>
    /// Keeps the last trigger set, so the host can show it.
    /// </summary>
    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    public class Texture : Object
    {
    }

    /// <summary>
    /// The editor's drawing: there is nothing to draw here.
    /// </summary>
    public struct Color
    {
        public static Color red
        {
            get { return new Color(); }
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
