// Stand-ins for Unity's renderers, Material, ParticleSystem and AudioSource (Unity engine, not
// available here): they keep their state (values set on a material, playing or not); nothing is
// drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, float> mFloats = new Dictionary<string, float>();
        private Dictionary<string, Color> mColors = new Dictionary<string, Color>();
        private Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();

        public void SetFloat(string propertyName, float value)
        {
            mFloats[propertyName] = value;
        }

        public void SetColor(string propertyName, Color color)
        {
            mColors[propertyName] = color;
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            mTextures[propertyName] = texture;
        }

        internal Material Copy()
        {
            Material copy = (Material)MemberwiseClone();
            copy.mFloats = new Dictionary<string, float>(mFloats);
            copy.mColors = new Dictionary<string, Color>(mColors);
            copy.mTextures = new Dictionary<string, Texture>(mTextures);
            return copy;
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
        /// <summary>
        /// Play only sets this flag and nothing clears it, whereas Unity turns it false once the
        /// system stops or a non-looping one ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Clear()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        /// <summary>
        /// The delay is ignored, and isPlaying never goes back to false here, while in Unity it
        /// does when the clip ends.
        /// </summary>
        public void PlayDelayed(float delay)
        {
            isPlaying = true;
        }
    }
}
