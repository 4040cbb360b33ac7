/*
 * Holds a mesh's data arrays (triangles, vertices, normals, tangents, UVs and 32-bit colours) in
 * one value type.
 */
using UnityEngine;

namespace LostPolygon.DynamicWaterSystem
{
	struct MeshStruct
	{
		public int[] Triangles;
		public Vector3[] Vertices;
		public Vector3[] Normals;
		public Vector4[] Tangents;
		public Vector2[] UV;
		public Color32[] Colors32;
	}
}
