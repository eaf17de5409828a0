// Stand-in for Unity's built-in components that the scripts touch (the engine can't be had here):
// renderers, colliders and particles keep what is set on them; nothing is drawn, simulated or
// played.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();

        /// <summary>
        /// Both names give the same instance here, while Unity's material hands this renderer its
        /// own copy of the shared material on first use.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class Material : Object
    {
        public int renderQueue { get; set; } = 3000;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// This always returns true here, while Unity returns false when there is no clip of that
        /// name.
        /// </summary>
        public bool Play(string animation) { return true; }
    }

    public class Animator : Behaviour { }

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

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve rate { get { return system.emissionRate; } set { system.emissionRate = value; } }
        }

        internal float shapeRadius = 1f, shapeLength = 5f;
        internal MinMaxCurve emissionRate = 10f;

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public ShapeModule shape { get { return new ShapeModule(this); } }

        public void Play() { }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }

        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
    }

    public enum FontStyle { Normal = 0 }
}
