using UnityEngine;

namespace RALNEZO
{
	public class MeshHelper
	{
		/// <summary>
		/// Returns true only when the filter or its mesh is missing. A missing shared mesh is
		/// replaced by an instance from filter.mesh, which is then tracked.
		/// </summary>
		public static bool IsNull( MeshFilter filter )
		{
			if( null == filter )
			{
				return true;
			}

			if( null == filter.sharedMesh )
			{
				Mesh mesh = filter.mesh;
				if( null == mesh )
				{
					return true;
				}

				Allocator.Add( mesh );				
				DestroyMesh.Add( filter );
				return false;
            }

            return false;
        }

		/// <summary>
		/// Returns the filter's own mesh instance. Reading filter.mesh clones the shared mesh when
		/// the two differ, so the clone is tracked by Allocator and a runtime old shared mesh is
		/// released.
		/// </summary>
		public static Mesh Get( MeshFilter filter )
		{
			if( null == filter )
			{
				return null;
			}

			if( null == filter.sharedMesh )
			{
				Mesh mesh = filter.mesh;
				if( null == mesh )
				{
					return mesh;
				}

				Allocator.Add( mesh );				
				DestroyMesh.Add( filter );
				return mesh;
			}

			Mesh meshA = filter.sharedMesh;
			Mesh meshB = filter.mesh;
			{	
				if( meshA != meshB )
				{
					// Only runtime meshes (negative ID) are released; asset meshes are left alone.
					if( meshA.GetInstanceID() < 0 )
					{
						Allocator.Release( meshA );
					}

					Allocator.Add( meshB );
				}									
			}

			DestroyMesh.Add( filter );
			return meshB;
		}

		public static void Set( MeshFilter filter, Mesh mesh )
		{
			if( null == filter )
			{
				return;
			}

			Mesh meshA = filter.sharedMesh;
			
			// A previous runtime mesh is released before the new one replaces it, so the same mesh
			// passed again is released while still assigned.
			if( null != meshA && meshA.GetInstanceID() < 0 )
			{
				Allocator.Release( meshA );
			}

			filter.mesh = mesh;
			DestroyMesh.Add( filter );
		}
	}
}
