// Stand-in for Unity's Terrain and TerrainData (UnityEngine): a real heights array of normalized values over the terrain's size.
using System;

namespace UnityEngine
{
    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
    }

    /// <summary>Heights are 0..1 of size.y, indexed [y, x] as Unity does.</summary>
    public class TerrainData : Object
    {
        private float[,] _heights = new float[33, 33];

        public Vector3 size { get; set; } = new Vector3(1000f, 600f, 1000f);

        /// <summary>Setting it makes a new, flat heightmap of that many samples per side.</summary>
        public int heightmapResolution
        {
            get { return _heights.GetLength(0); }
            set { _heights = new float[value, value]; }
        }

        public int heightmapWidth
        {
            get { return _heights.GetLength(1); }
        }

        public int heightmapHeight
        {
            get { return _heights.GetLength(0); }
        }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            CheckRange(xBase, yBase, width, height);
            var block = new float[height, width];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    block[y, x] = _heights[yBase + y, xBase + x];
                }
            }
            return block;
        }

        public void SetHeights(int xBase, int yBase, float[,] heights)
        {
            CheckRange(xBase, yBase, heights.GetLength(1), heights.GetLength(0));
            for (int y = 0; y < heights.GetLength(0); y++)
            {
                for (int x = 0; x < heights.GetLength(1); x++)
                {
                    _heights[yBase + y, xBase + x] = Mathf.Clamp01(heights[y, x]);
                }
            }
        }

        /// <summary>The height of one sample in world units.</summary>
        public float GetHeight(int x, int y)
        {
            x = Mathf.Clamp(x, 0, heightmapWidth - 1);
            y = Mathf.Clamp(y, 0, heightmapHeight - 1);
            return _heights[y, x] * size.y;
        }

        private void CheckRange(int xBase, int yBase, int width, int height)
        {
            if (xBase < 0 || yBase < 0 || width < 0 || height < 0 || xBase + width > heightmapWidth || yBase + height > heightmapHeight)
            {
                throw new ArgumentException("Trying to access out-of-bounds terrain height information.");
            }
        }
    }
}
