namespace Pathfinding.Voxels {
	/// <summary>Denotes a mesh for a tile.</summary>
	public struct VoxelMesh {
		/// <summary>
		/// Vertices of the mesh.
		/// They are specified in Int3 format to avoid floating point precision issues.
		/// </summary>
		public Int3[] verts;

		/// <summary>Triangle indices I.e array indices into the verts array</summary>
		public int[] tris;
	}

	/// <summary>Contour in a voxel field.</summary>
	public struct VoxelContour {
		/// <summary>Number of vertices in the <see cref="verts"/> array</summary>
		public int nverts;

		/// <summary>Simplified vertices.</summary>
		public int[] verts;

		/// <summary>Non-simplified vertices.</summary>
		public int[] rverts;

		/// <summary>Region which the contour encloses.</summary>
		public int reg;

		/// <summary>Area ID.</summary>
		public int area;
	}
}
