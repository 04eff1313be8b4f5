// Stand-in for the Unity engine: things that only hold what is drawn (nothing is rendered).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary>
        /// Here visible only means enabled and active in the hierarchy, unlike Unity, which reports
        /// whether any camera sees the renderer.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // A blank placeholder for a picture.
    public class Sprite : Object
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Canvas : Behaviour
    {
    }

    public class Animator : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
            public float startSize;
            public Color startColor;
        }

        public Particle[] particles = new Particle[0];

        public void SetParticles(Particle[] particles, int size)
        {
            this.particles = (Particle[])particles.Clone();
            System.Array.Resize(ref this.particles, size);
        }
    }

    public class LineRenderer : Renderer
    {
        public Material material;
        public Color startColor, endColor;
        public float startWidth, endWidth;
        public Vector3[] positions = new Vector3[2];

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class Material : Object
    {
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Any name gives a new shader in this stub, unlike Unity, which gives null for a
            // shader it cannot find.
            return new Shader { name = name };
        }
    }
}
