// Stand-in for Unity's built-in components that the scripts touch (the engine can't be had here):
// renderers, colliders, animations and particles keep what is set on them; nothing is drawn,
// simulated or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public Material material { get; set; } = new Material();

        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public int renderQueue { get; set; } = 3000;

        public Color color { get; set; } = Color.white;

        public Texture mainTexture { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;
    }

    public class Animation : Behaviour
    {
        readonly HashSet<string> playing = new HashSet<string>();

        public bool playAutomatically { get; set; } = true;

        public bool isPlaying { get { return playing.Count > 0; } }

        public bool Play() { return Play(name); }

        public bool Play(string animation)
        {
            playing.Clear();
            playing.Add(animation ?? "");
            return true;
        }

        public bool IsPlaying(string animation) { return playing.Contains(animation); }

        public void Stop() { playing.Clear(); }

        public void Stop(string animation) { playing.Remove(animation); }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;

        public string currentState { get; private set; }

        public void Play(string stateName) { currentState = stateName; }

        public void Play(string stateName, int layer) { currentState = stateName; }

        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }

        public void SetTrigger(string name) { parameters[name] = true; }

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }

        public void SetInteger(string name, int value) { parameters[name] = value; }

        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant) { this.constant = constant; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem system;

            internal ShapeModule(ParticleSystem system) { this.system = system; }

            public float radius { get { return system.shapeRadius; } set { system.shapeRadius = value; } }

            public float length { get { return system.shapeLength; } set { system.shapeLength = value; } }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve startSize { get { return system.mainStartSize; } set { system.mainStartSize = value; } }

            public MinMaxCurve startSpeed { get { return system.mainStartSpeed; } set { system.mainStartSpeed = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve rate { get { return system.emissionRate; } set { system.emissionRate = value; } }

            public MinMaxCurve rateOverTime { get { return system.emissionRate; } set { system.emissionRate = value; } }
        }

        internal float shapeRadius = 1f, shapeLength = 5f;
        internal MinMaxCurve mainStartSize = 1f, mainStartSpeed = 5f, emissionRate = 10f;

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public ShapeModule shape { get { return new ShapeModule(this); } }

        public MainModule main { get { return new MainModule(this); } }

        public bool isPlaying { get; private set; }

        public float startSize { get { return mainStartSize.constant; } set { mainStartSize = value; } }

        public float startSpeed { get { return mainStartSpeed.constant; } set { mainStartSpeed = value; } }

        public void Play() { isPlaying = true; }

        public void Play(bool withChildren) { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void Stop(bool withChildren) { isPlaying = false; }

        public void Clear() { }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 2;

        public int height { get; set; } = 2;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
}
