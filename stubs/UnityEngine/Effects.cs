// Stand-ins for Unity's renderers, Material, ParticleSystem and AudioSource (Unity engine, not
// available here): nothing is drawn or heard, and nothing reads back what is set on a material or
// whether a sound or particle system plays, so they keep no such state.
namespace UnityEngine
{
    public class Material : Object
    {
        public void SetFloat(string propertyName, float value)
        {
        }

        public void SetColor(string propertyName, Color color)
        {
        }

        public void SetTexture(string propertyName, Texture texture)
        {
        }

        internal Material Copy()
        {
            return (Material)MemberwiseClone();
        }
    }

    public class Renderer : Component
    {
        private Material mMaterial;

        /// <summary>The renderer's own material, made on first use as Unity does.</summary>
        public Material material
        {
            get
            {
                if (mMaterial == null)
                {
                    mMaterial = new Material { name = name + " (Instance)" };
                }
                return mMaterial;
            }
        }

        internal override void CopiedTo(GameObject go)
        {
            base.CopiedTo(go);
            if (mMaterial != null)
            {
                mMaterial = mMaterial.Copy();
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Clear()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
        }

        public void PlayDelayed(float delay)
        {
        }
    }
}
