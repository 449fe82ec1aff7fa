/*
 * Static wrappers around Debug.DrawLine that build debug shapes out of world-space line segments.
 * Every drawing method returns without drawing while the shared active flag is false, and On and
 * Off flip that flag for all callers at once.
 */
using UnityEngine;

namespace Framework.Debugging
{
	/*
	 * Classes
	 */
	[System.Serializable]
	public class Draw
	{
        /// <summary>
        /// Shared by every caller; Off silences all Draw output until On is called again.
        /// </summary>
        public static bool active = true;
		public static bool textsActive = true;

		public static void On()
		{
			active = true;
		}

		public static void Off()
		{
			active = false;
		}

		public static void TextOn()
		{
			textsActive = true;
		}

		public static void TextOff()
		{
			textsActive = false;
		}

		public static void Line(Vector3 origin, Vector3 target, Color color)
		{
			if(active){
				Debug.DrawLine(origin, target, color);
			}
		}

		public static void Cube(Vector3 position, float size, Color color)
		{
			Cube(position, new Quaternion(0, 0, 0, 0), size, color);
		}

		/// <summary>
		/// position is a corner, not the centre: the cube extends by size along the rotated +x, +y
		/// and +z axes, so size 1 at the origin spans 0 to 1 on each axis with identity rotation.
		/// </summary>
		public static void Cube(Vector3 position, Quaternion rotation, float size, Color color)
		{
			if(active){
				// Each index encodes its corner: bit 0 selects x, bit 1 selects z and bit 2
				// selects y. The twelve calls below draw four bottom edges, four verticals and
				// four top edges.
				Vector3[] vertices = new Vector3[8];
				// Bottom
				vertices[0] = position + rotation * new Vector3(0,0,0);
				vertices[1] = position + rotation * new Vector3(size,0,0);
				vertices[2] = position + rotation * new Vector3(0,0,size);
				vertices[3] = position + rotation * new Vector3(size,0,size);
				// Top
				vertices[4] = position + rotation * new Vector3(0,size,0);
				vertices[5] = position + rotation * new Vector3(size,size,0);
				vertices[6] = position + rotation * new Vector3(0,size,size);
				vertices[7] = position + rotation * new Vector3(size,size,size);
				// Lines
				Line(vertices[0], vertices[1], color);
				Line(vertices[0], vertices[2], color);
				Line(vertices[2], vertices[3], color);
				Line(vertices[1], vertices[3], color);
				Line(vertices[0], vertices[4], color);
				Line(vertices[1], vertices[5], color);
				Line(vertices[2], vertices[6], color);
				Line(vertices[3], vertices[7], color);
				Line(vertices[4], vertices[5], color);
				Line(vertices[4], vertices[6], color);
				Line(vertices[6], vertices[7], color);
				Line(vertices[5], vertices[7], color);
			}
		}

		/// <summary>
		/// Corners are min plus the rotated components of max, so max acts as an extent from min:
		/// min (1,0,0) with max (2,1,1) and identity rotation spans x from 1 to 3.
		/// </summary>
		public static void Cuboid(Vector3 min, Vector3 max, Quaternion rotation, Color color)
		{
			if(active){
				Vector3[] vertices = new Vector3[8];
				// Bottom
				vertices[0] = min + rotation * new Vector3(0,0,0);
				vertices[1] = min + rotation * new Vector3(max.x,0,0);
				vertices[2] = min + rotation * new Vector3(0,0,max.z);
				vertices[3] = min + rotation * new Vector3(max.x,0,max.z);
				// Top
				vertices[4] = min + rotation * new Vector3(0,max.y,0);
				vertices[5] = min + rotation * new Vector3(max.x,max.y,0);
				vertices[6] = min + rotation * new Vector3(0,max.y,max.z);
				vertices[7] = min + rotation * max;
				// Lines
				Line(vertices[0], vertices[1], color);
				Line(vertices[0], vertices[2], color);
				Line(vertices[2], vertices[3], color);
				Line(vertices[1], vertices[3], color);
				Line(vertices[0], vertices[4], color);
				Line(vertices[1], vertices[5], color);
				Line(vertices[2], vertices[6], color);
				Line(vertices[3], vertices[7], color);
				Line(vertices[4], vertices[5], color);
				Line(vertices[4], vertices[6], color);
				Line(vertices[6], vertices[7], color);
				Line(vertices[5], vertices[7], color);
			}
		}

		public static void Text(Vector3 position, string str)
		{
			if(active){
                int i = FindTextsIndex(str);
				if(i == -1){
				}
			}
		}

        static int FindTextsIndex(string str)
        {
            return -1;
        }

		/// <summary>
		/// triangles is read in groups of three vertex indices, and integer division drops any
		/// trailing one or two indices. Each edge is drawn in blue at position + vertex * scale.
		/// </summary>
		public static void Mesh(Vector3[] vertices, int[] triangles, Vector3 position, float scale)
		{
			if(active){
				for (int i = 0; i < triangles.Length / 3; i++) 
				{
					int ii = i * 3;

                    Debug.DrawLine(position + (vertices[triangles[ii]]) * scale, position + (vertices[triangles[ii + 1]]) * scale, Color.blue);
                    Debug.DrawLine(position + (vertices[triangles[ii + 1]]) * scale, position + (vertices[triangles[ii + 2]]) * scale, Color.blue);
                    Debug.DrawLine(position + (vertices[triangles[ii + 2]]) * scale, position + (vertices[triangles[ii]]) * scale, Color.blue);

                    // Each arrow runs from a corner three quarters of the way to the next corner
                    // of the same triangle, so the arrow directions show the winding order.
                    Draw.Arrow(position + (vertices[triangles[ii]]) * scale, Vector3.Lerp(position + (vertices[triangles[ii]]) * scale, position + (vertices[triangles[ii+1]]) * scale, 0.75f), Color.blue);
                    Draw.Arrow(position + (vertices[triangles[ii+1]]) * scale, Vector3.Lerp(position + (vertices[triangles[ii + 1]]) * scale, position + (vertices[triangles[ii+2]]) * scale, 0.75f), Color.blue);
                    Draw.Arrow(position + (vertices[triangles[ii+2]]) * scale, Vector3.Lerp(position + (vertices[triangles[ii + 2]]) * scale, position + (vertices[triangles[ii]]) * scale, 0.75f), Color.blue);
				}
				// Each vertex is then passed to Text with the label "V" followed by its index.
				for (int i = 0; i < vertices.Length; i++) 
				{
					Draw.Text(position + vertices[i] * scale, "V" + i);
				}
			}
		}

		/// <summary>
		/// The head is one segment from target back toward origin, rotated 30 degrees about world x
		/// and 20 percent of the shaft's length, so a 10-unit arrow gets a 2-unit head. When origin
		/// equals target the head collapses to a point.
		/// </summary>
		public static void Arrow(Vector3 origin, Vector3 target, Color color)
		{
			if (active) {
				Debug.DrawLine (origin, target, color);
                Debug.DrawLine (target, target + Quaternion.Euler(30,0,0) * Vector3.Normalize(origin - target) * Vector3.Distance(origin, target) * 0.2f, color);
			}
		}

		/// <summary>
		/// Draws 0.25-unit world-axis markers in Unity's usual colours: blue forward, green up, red
		/// right. The overload below uses one colour for all three.
		/// </summary>
		public static void Axis(Vector3 position)
		{
			if(active){
				Debug.DrawLine (position, position + Vector3.forward * 0.25f, Color.blue);
				Debug.DrawLine (position, position + Vector3.up * 0.25f, Color.green);
				Debug.DrawLine (position, position + Vector3.right * 0.25f, Color.red);
			}
		}
		
		public static void Axis(Vector3 position, Color color)
		{
			if(active){
				Debug.DrawLine (position, position + Vector3.forward * 0.25f, color);
				Debug.DrawLine (position, position + Vector3.up * 0.25f, color);
				Debug.DrawLine (position, position + Vector3.right * 0.25f, color);
			}
		}

		/// <summary>
		/// The 0.2 square sits above and to the left of position, which is its bottom-right corner.
		/// When state is true, a diagonal runs from it to topLeft.
		/// </summary>
		public static void CheckBox(Vector3 position, bool state, Color color)
		{
			// The square is built on world right and up, so it lies in the world XY plane whatever
			// the camera's view.
			if(active){
				Vector3 right = Vector3.right;
				Vector3 topRight = position + Vector3.up * 0.2f;
				Vector3 bottomRight = position;
				Vector3 topLeft = position + Vector3.up * 0.2f - right * 0.2f;
				Vector3 left = position - right * 0.2f;
				Debug.DrawLine (topRight, topLeft, color);
				Debug.DrawLine (bottomRight, topRight, color);
				Debug.DrawLine (bottomRight, left, color);
				Debug.DrawLine (left, topLeft, color);
				if(state){
					Debug.DrawLine (bottomRight, topLeft, color);
				}
			}
		}
	}
}
