/*
 * Prints a debug dump of this object's mesh whenever it is enabled: the vertex count, then every
 * uv and uv2 coordinate with its index to four decimals. It needs a MeshFilter on the same object
 * and stops after the name line if that filter has no shared mesh.
 */
using UnityEngine;
using System.Text;

namespace RALNEZO
{
	public class MeshView : MonoBehaviour
	{
		void OnEnable()
		{
			print(gameObject.name + " [ Mesh Info ] " + "\n");
			
			MeshFilter filter = base.GetComponent<MeshFilter>();
			if (filter.sharedMesh == null)
			{
				print("No Mesh.. \n");
				return;
			}
			print("VertexCount : " + filter.sharedMesh.vertexCount + "\n");

			//uv1
			StringBuilder builder = new StringBuilder(1024);
			Vector2[] uv1 = filter.sharedMesh.uv;
			if (uv1 != null && uv1.Length > 0)
			{
				int count1 = 0;
				foreach (Vector2 vector in uv1)
				{
					// AppendLine plus the trailing newline leaves a blank line between entries.
					builder.AppendLine(string.Format("uv1 [{2}] {0:F4}  {1:F4}\n", vector.x, vector.y, count1++));
				}
			}
			else
			{
				print("uv1 is empty\n");
			}

			print( builder.ToString() );

			//uv2
			builder = new StringBuilder(1024);
			Vector2[] uv2 = filter.sharedMesh.uv2;
			if(uv2 != null && uv2.Length > 0)
			{
				int count2 = 0;
				foreach (Vector2 vector in uv2)
				{
					builder.AppendLine(string.Format("uv2 [{2}] {0:F4}  {1:F4}\n", vector.x, vector.y, count2++));
				}
			}
			else
			{
				print("uv2 is empty\n");
			}
			
			print(builder.ToString());

			print("Finished..\n");
		}
	}
}
