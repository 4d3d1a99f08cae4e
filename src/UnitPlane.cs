/*
 * In play mode and in the editor, fills an empty MeshFilter with a new one-unit square mesh. The
 * square lies flat in the XZ plane, centred on the origin. A missing filter, or one that already
 * has a mesh, is left alone.
 */
using UnityEngine;

/// <summary>
/// 标准尺寸为1*1的平板模型
/// 
/// 用于填充默认mesh问题
/// </summary>
[ExecuteInEditMode]
public class UnitPlane : MonoBehaviour
{
	void Awake()
	{
		MeshFilter mf = gameObject.GetComponent<MeshFilter>();
		
		if ( mf == null || mf.sharedMesh != null )
		{
			return;
		}
		
		Mesh inst = new Mesh();
		inst.name = "UnitPlane";
		
		float r = 0.5f;
		Vector3[] vertex = new Vector3[]{
			new Vector3( -r, 0, r ),
			new Vector3( r, 0, r ),
			new Vector3( r, 0, -r ),
			new Vector3( -r, 0, -r )
		};
		
		Vector2[] uv = new Vector2[]{ 
			new Vector2( 0, 0 ),
			new Vector2( 1, 0 ),
			new Vector2( 1, 1 ),
			new Vector2( 0, 1 ),
		};
		// Two triangles, 0-1-2 and 0-2-3, split the square along the diagonal from corner 0 to
		// corner 2.
		int[] triangle = new int[]{ 0, 1, 2, 0, 2, 3 };
		inst.vertices = vertex;
		inst.uv = uv;
		inst.triangles = triangle;
		
		mf.sharedMesh = inst;
	}
}
