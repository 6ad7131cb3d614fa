// Stand-in for the Unity engine: Animator, SpriteRenderer, Camera and audio. They keep what is set
// on them; nothing is animated, drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        // No clips here, so every state lasts 0 s.
        public float length;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        string state;

        public float speed { get; set; } = 1f;

        // A trigger stays set: there is no state machine to consume it.
        public void SetTrigger(string name)
        {
            parameters[name] = 1f;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value ? 1f : 0f;
        }

        public bool GetBool(string name)
        {
            return GetFloat(name) != 0f;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out float value) ? value : 0f;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        // A copy keeps its own parameters, so setting one on a clone leaves the others alone.
        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.parameters = new Dictionary<string, float>(parameters);
            return copy;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        // The first active camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        // Prints which clip played.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Console.WriteLine("Sound: " + (clip == null ? "(no clip)" : clip.name));
        }
    }
}
