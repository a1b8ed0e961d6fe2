// Stand-in for Unity's assets and visual components (Sprite, Material, Image, TMP_Text, ParticleSystem,
// TrailRenderer): they hold their state for the host to read; nothing is rendered.
namespace UnityEngine
{
    /// <summary>A blank named placeholder for an art asset.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>A blank named placeholder for a material asset.</summary>
    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public Color startColor
            {
                get => _system.startColor;
                set => _system.startColor = value;
            }
        }
    }

    public class TrailRenderer : Component
    {
        public bool enabled = true;
        public int clearCount;

        public void Clear() => clearCount++;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
        public UnityEngine.Color color = UnityEngine.Color.white;
    }
}
