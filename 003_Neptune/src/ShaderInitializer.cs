/*
 * On Start, visits every eShader value, finds the Unity shader named by its alias, assigns it to
 * this object's renderer material and adds it to the Shaders list.
 */
using System.Collections.Generic;
using UnityEngine;


// シェーダーの事前初期化を行うクラス
[RequireComponent(typeof(Renderer))]
[DisallowMultipleComponent]
public class ShaderInitializer : MonoBehaviour
{
	//--------------------------------------------------------------------------
	//	宣言定義
	//--------------------------------------------------------------------------
	//	シェーダー
	public enum eShader
	{
		[RsEnumAlias("Mobile/Particles/Additive")]					Additive,
		[RsEnumAlias("Mobile/Particles/Additive Always")]			Additive_Always,
		[RsEnumAlias("Mobile/Particles/Additive Culled")]			Additive_Culled,
		[RsEnumAlias("Mobile/Particles/Additive Glow")]				Additive_Glow,
		[RsEnumAlias("Mobile/Particles/Additive Overlay")]			Additive_Overlay,
		[RsEnumAlias("Mobile/Particles/Alpha Blended")]				Alpha_Blended,
		[RsEnumAlias("Mobile/Particles/Multiply")]					Multiply,
		[RsEnumAlias("Mobile/Particles/Multiply Culled")]			Multiply_Culled,
		[RsEnumAlias("Mobile/Particles/VertexLit Blended")]			VertexLit_Blended,
		[RsEnumAlias("Effects/GlowAdditiveSimple")]					Effects_GlowAdditiveSimple,
		[RsEnumAlias("Sprites/Default")]							Default,
		MAX
	}
	[SerializeField] private List<Shader> Shaders;	// シェーダーの事前ロードリスト

	//--------------------------------------------------------------------------
	//	関数定義
	//--------------------------------------------------------------------------

	// Use this for initialization
	private void Start()
	{
		Renderer renderer = GetComponent<Renderer>();
		if(renderer)
		{
			// MAX is the loop bound, so all 11 entries before it are visited, and any new shader
			// must be added before MAX with an alias. Each pass overwrites the material's shader,
			// which leaves Sprites/Default at the end. Shaders must already be a list, because Add
			// on null throws.
			for( int i = 0; i < (int)eShader.MAX; ++i )
			{
				Shader shader = Shader.Find( ((eShader)i).GetAlias() );
				renderer.material.shader = shader;
				Shaders.Add(shader);
			}
		}
	}
}
