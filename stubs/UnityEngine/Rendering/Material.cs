// Stand-in for Unity's Material, Texture, Texture2D and Sprite (UnityEngine): materials hold named properties; Texture2D holds real pixels.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        private Dictionary<string, float> _floats = new Dictionary<string, float>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            _colors = new Dictionary<string, Color>(source._colors);
            _floats = new Dictionary<string, float>(source._floats);
            mainTextureOffset = source.mainTextureOffset;
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset { get; set; }

        public void SetColor(string propertyName, Color value)
        {
            _colors[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            Color value;
            return _colors.TryGetValue(propertyName, out value) ? value : default(Color);
        }

        public void SetFloat(string propertyName, float value)
        {
            _floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            float value;
            return _floats.TryGetValue(propertyName, out value) ? value : 0f;
        }

        internal override Object ShallowCopy()
        {
            return new Material(this);
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }

        public virtual int height { get; protected set; }
    }

    /// <summary>Pixels are stored row by row from the bottom-left, as Unity returns them; coordinates wrap (repeat).</summary>
    public class Texture2D : Texture
    {
        private Color[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public Color GetPixel(int x, int y)
        {
            // Coordinates always repeat here; Unity clamps them instead when the texture's wrap
            // mode is Clamp.
            return _pixels[Wrap(y, height) * width + Wrap(x, width)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            _pixels[Wrap(y, height) * width + Wrap(x, width)] = color;
        }

        public Color[] GetPixels()
        {
            return (Color[])_pixels.Clone();
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    block[j * blockWidth + i] = GetPixel(x + i, y + j);
                }
            }
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != _pixels.Length)
            {
                throw new System.ArgumentException("Array size must be at least width*height");
            }
            colors.CopyTo(_pixels, 0);
        }

        /// <summary>Changes the size; the pixels become blank until set again.</summary>
        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
            return true;
        }

        /// <summary>
        /// This does nothing, since pixels that were set are read back directly; Unity uploads them
        /// to the GPU here.
        /// </summary>
        public void Apply()
        {
        }

        private static int Wrap(int v, int size)
        {
            return ((v % size) + size) % size;
        }

        internal override Object ShallowCopy()
        {
            var copy = (Texture2D)base.ShallowCopy();
            copy._pixels = (Color[])_pixels.Clone();
            return copy;
        }
    }

    /// <summary>
    /// This class holds no texture, rect or pivot, unlike Unity's Sprite.
    /// </summary>
    public class Sprite : Object
    {
    }
}
