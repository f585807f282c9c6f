/*
 * Wraps Renderer and UITexture material access so that material instances Unity creates on read or
 * assignment are handed to Allocator, and the renderer is passed to DestroyMaterial. Gets and Get
 * read materials and instance them where needed. The renderer overloads of Sets and Set replace
 * materials and release the previous runtime-created ones unless dontRelease is set. The Create
 * overloads delegate allocation to Allocator. Throughout, a negative instance ID is taken to mean
 * a material created at runtime, and only such materials are released or flagged
 * DontUnloadUnusedAsset.
 */
using UnityEngine;

namespace RALNEZO
{
	// 함부로 사용 금지. Renderer.material 과 Renderer.sharedMaterial 의 차이점을 이해 하자.
	// 그 차이점을 이해 하고 쓰자.
	public class MaterialHelper
	{
		/// <summary>
		/// Reads sharedMaterials, so counting creates no instances; renderer must not be null.
		/// </summary>
		public static int Count( Renderer renderer )
		{
            return renderer.sharedMaterials.Length;
		}

		public static string Name(Renderer renderer)
        {
            return renderer.sharedMaterial.name;
        }
        
        public static Material Create( Material source )
		{
			return Allocator.Material( source );
		}

		public static Material Create( Shader shader )
		{
			return Allocator.Material( shader );
		}

		public static Material Create( string content )
		{
			return Allocator.Material( content );
		}
		
		public static Material[] Gets( Renderer renderer, string tag = "" )
		{
			// When the renderer has no shared material, reading renderer.material is still handed
			// to Allocator with the tag; if sharedMaterial is null afterwards, an empty array is
			// returned.
			if( null != renderer && null == renderer.sharedMaterial )
			{
				Allocator.Add( renderer.material, tag );
				DestroyMaterial.Add( renderer, tag );
			}

			if( null == renderer || null == renderer.sharedMaterial )
			{
				return new Material[0];
			}

			Material[] materialsA = renderer.sharedMaterials;
            Material[] materialsB = renderer.materials;
            
            // Reading renderer.materials clones shared materials. A first element that differs
            // shows that clones were just made and must be tracked.
            if (materialsA[0] != materialsB[0])
            {
                DestroyMaterial.Add(renderer, tag);

                // Old shared materials are released only when the first of them has a negative
                // instance ID, meaning it was created at runtime.
                if (materialsA[0].GetInstanceID() < 0)
                {
                    for (int i = 0, count = materialsA.Length; i < count; ++i)
                    {
                        Material materialA = materialsA[i];
                        Allocator.Release(materialA);
                    }
                }

                foreach (var material in materialsB)
                {
                    if (null != material && material.GetInstanceID() < 0)
                    {
                        // Keeps Resources.UnloadUnusedAssets from unloading the runtime instance.
                        material.hideFlags |= HideFlags.DontUnloadUnusedAsset;
                    }

                    Allocator.Add(material, tag);
                }
            }
            
            return materialsB;
        }

		public static Material Get( Renderer renderer, string tag = "" )
        {
            // material 같은 경우 항상 sharedMaterial 로 초기화 된다.
            // sharedMaterial 를 사용 하기로 한다.
            Material[] materials = Gets(renderer, tag);
            if ( 0 == materials.Length )
			{
				return null;
			}

			return materials[0];
        }

		/// <summary>
		/// materials must hold at least one element when the renderer already has materials,
		/// because its first entry is compared. The old set is released only if its first entry
		/// differs, was created at runtime and dontRelease is false.
		/// </summary>
		public static void Sets( Renderer renderer, Material[] materials, bool dontRelease = false )
		{
			if( null == renderer )
			{
				return;
			}

			Material[] oldMaterials = renderer.sharedMaterials;
			{
				if
				(
					null != oldMaterials &&
					0 != oldMaterials.Length &&
					null != oldMaterials[0] &&
					oldMaterials[0] != materials[0] &&
					oldMaterials[0].GetInstanceID() < 0 &&
					false == dontRelease
				)
				{
					foreach( Material oldMaterial in oldMaterials )
					{
						Allocator.Release( oldMaterial );
					}
				}
            }

            foreach( var material in materials )
            {
                if (null != material && material.GetInstanceID() < 0)
                {
                    material.hideFlags |= HideFlags.DontUnloadUnusedAsset;
                }
            }

            renderer.materials = materials;
			DestroyMaterial.Add( renderer, string.Empty );
		}

		public static void Set( Renderer renderer, Material material, bool dontRelease = false )
		{
			// [주의] material 이 null 일 가능성도 있다. material 이 null 일 때, skinnedMeshRenderer 를 살리기 위한 메소드가 아니다.
			if( null == renderer )
			{
				return;
			}

			Material oldMaterial = renderer.sharedMaterial;		
			{
				// Same release rule as Sets, applied to the single shared material; a null
				// material may still be assigned.
				if
				(
					null != oldMaterial &&
					material != oldMaterial &&
					oldMaterial.GetInstanceID() < 0 &&
					false == dontRelease
				)
				{
					Allocator.Release( oldMaterial );
				}
            }

            if ( null != material && material.GetInstanceID() < 0 )
            {
                material.hideFlags |= HideFlags.DontUnloadUnusedAsset;
            }

            renderer.material = material;
			DestroyMaterial.Add( renderer, string.Empty );
		}
        // uiTexture.shader = Shader.Find("Unlit/Transparent Colored"); x
        // uiTexture.material = material; O
        // 라이팅 쉐이더를 사용하여도 Null Tetxure 현상을 발생시키지 않는다.
        public static void Set(UITexture uiTexture, Material material)
        {
            if(null == uiTexture)
            {
                return;
            }

            // The previous material is released unconditionally, without the runtime-instance
            // check used for renderers.
            Allocator.Release(uiTexture.material);
            uiTexture.material = material;
            DestroyMaterial.Add(uiTexture, string.Empty);
        }
    }
}
