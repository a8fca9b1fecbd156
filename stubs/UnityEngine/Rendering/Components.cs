// Stand-in for Unity's scene components and assets: TextMesh, Light, Animator (plays its first clip's events, no curves), clips, audio, AssetBundle, NavMeshAgent, RectTransformUtility (plain data).
using System;
using System.IO;

namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text;
    }

    public class Light : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        float clipTime;
        bool playing;

        public void Rebind() { clipTime = 0; }

        // Each frame while on: the controller's first clip (the default state) runs once in game time and its
        // events reached call their functions as SendMessage does; turning on again starts it from 0.
        internal void Tick(float dt)
        {
            AnimationClip clip = runtimeAnimatorController?.animationClips.Length > 0 ? runtimeAnimatorController.animationClips[0] : null;
            if (!isActiveAndEnabled || clip == null) { playing = false; return; }
            if (!playing) { playing = true; clipTime = 0; }
            float from = clipTime;
            if (from > clip.length) return;
            clipTime += dt;
            foreach (AnimationEvent e in clip.events)
                if (e.time >= from && e.time < clipTime) gameObject.SendMessage(e.functionName);
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];

        public void AddEvent(AnimationEvent evt)
        {
            Array.Resize(ref events, events.Length + 1);
            events[events.Length - 1] = evt;
        }
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AudioClip : Object
    {
        internal AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { }

        // As Unity, a "One shot audio" object playing the clip; kept, as clips here have no length.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            AudioSource source = new GameObject("One shot audio").AddComponent<AudioSource>();
            source.transform.position = position;
            source.clip = clip;
            source.Play();
        }
    }

    public class AssetBundle : Object
    {
        AssetBundle() { }

        // A bundle for an existing file, else null (Unity logs an error then).
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public static void UnloadAllAssetBundles(bool unloadAllObjects) { }
    }

    public static class RectTransformUtility
    {
        // For an unrotated, unscaled rect: the point relative to the rect's position, inside rect.
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            Vector3 p = rect.position;
            return rect.rect.Contains(new Vector2(screenPoint.x - p.x, screenPoint.y - p.y));
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
