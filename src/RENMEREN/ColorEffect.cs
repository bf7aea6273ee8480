/*
 * Camera image effect that recolours the frame with one of four modes (colour overlay, negative,
 * HSV shift or vibrance), each a pass of one material rendered into a screen-sized texture ef.
 * When a clip texture is set, a second material blends ef over the original source using that
 * mask; otherwise ef is copied to the output. Materials are created from shaders found by name,
 * recreated in each render if missing and destroyed on disable, quit or destroy. ef is reallocated
 * when the camera's pixel size changes or after DestroyAll set recreate.
 */
using System;
using UnityEngine;

namespace RENMEREN
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(Camera))]
	[RequireComponent(typeof(ImageEffect))]
	[AddComponentMenu("RENMEREN/Shaders/Image Effects/Image Effect Pack/Color Effect")]
	//*******************************************************************************
	//--------------------------颜色叠加-----------------------------------------
	public class ColorEffect : MonoBehaviour
	{
		//--------------------------颜色模式------------------------------
		public CkMode colorMode;
		//--------------------------颜色值------------------------------
		public Color color = Color.gray;
		//--------------------------颜色强度------------------------------
		public float intensity = 0.5f;
		//--------------------------贴图平铺和偏移------------------------------
		public Vector2 tiling = Vector2.one;
		/// <summary>
		/// Tiling and offset are packed into one vector, tiling in xy and offset in zw, as _TexST.
		/// </summary>
		public Vector2 offset = Vector2.zero;
		//--------------------------贴图------------------------------
		public Texture2D tex;
		/// <summary>
		/// Sent to the shader as an int, 1 when true and 0 when false.
		/// </summary>
		public bool alphaChannel;
		//--------------------------混合模式------------------------------
		public BlendModeColor blendMode = BlendModeColor.Add;
		/// <summary>
		/// Sent as _Hard with the colour-mode settings.
		/// </summary>
		public float hard = 1f;
		//--------------------------遮罩------------------------------
		public Texture2D clipTex;
		public Vector2 clipTiling = Vector2.one;
		/// <summary>
		/// Packed the same way as tiling and offset into _ClipTexST.
		/// </summary>
		public Vector2 clipOffset = Vector2.zero;
		//--------------------------反转------------------------------
		public bool Invert;
		//--------------------------通道-----------------------------
		public bool R = true;
		public bool G = true;
		public bool B = true;
		public bool A = true;
		//--------------------------饱和度-----------------------------
		[Range(-5f, 5f)]
		public float saturation = 1f;
		//--------------------------色度-----------------------------
		[Range(-180f, 180f)]
		public float hue;
		/// <summary>
		/// HSV value, sent as _Value with hue and saturation.
		/// </summary>
		[Range(0f, 2f)]
		public float value = 1f;
		/// <summary>
		/// Vibrance amount, used only by pass 3.
		/// </summary>
		[Range(-1f, 1f)]
		public float amount = 0.5f;
		/// <summary>
		/// Becomes true once both materials exist; while false OnRenderImage disables the
		/// component.
		/// </summary>
		private bool supported;
		[HideInInspector]
		public Shader shader;
		[HideInInspector]
		public Shader shaderTC;
		[HideInInspector]
		private Camera cam;
		/// <summary>
		/// Screen-sized intermediate holding the colour-mode result before clipping or copying.
		/// </summary>
		[HideInInspector]
		private RenderTexture ef;
		[HideInInspector]
		private Material mat;
		[HideInInspector]
		private Material matTC;
		[HideInInspector]
		private Vector2 screenSize;
		[HideInInspector]
		private Vector2 screenSizeOld;
		/// <summary>
		/// Set by DestroyAll so ef is rebuilt on the next render.
		/// </summary>
		[HideInInspector]
		private bool recreate;
		//--------------------------创建材质-----------------------------------------
		private static Material CreateMaterial(Shader shader)//创建材质
		{
			// Returns null for a missing or unsupported shader, which keeps supported false.
			if(!shader) 
				return null;
			if(shader.isSupported)
			{
				return new Material(shader) {hideFlags = HideFlags.HideAndDontSave};
			}
			return null;
		}

		//--------------------------销毁材质-----------------------------------------
		private static void DestroyMaterial(Material mat)//销毁材质
		{
			if(mat)
			{
				DestroyImmediate(mat);
				mat = null;
			}
		}

		//--------------------------初始-----------------------------------------
		private void Start()
		{
			// Disables the effect on hardware lacking image effects or depth render textures.
			if(!SystemInfo.supportsImageEffects || !SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth))
			{
				supported = false;
				enabled = false;
				return;
			}
			GetShader();
			mat = CreateMaterial(shader);
			matTC = CreateMaterial(shaderTC);
		}

		//--------------------------启用-----------------------------------------
		private void OnEnable()
		{
			// Materials are created here and again lazily in each render, so re-enabling after
			// DestroyAll restores them.
			GetShader();
			AllMaterialCreate();
		}

		//--------------------------禁用-----------------------------------------
		private void OnDisable()
		{
			DestroyAll();
		}

		//--------------------------程序退出-----------------------------------------
		private void OnApplicationQuit()
		{
			DestroyAll();
		}

		//--------------------------销毁-----------------------------------------
		private void OnDestroy()
		{
			DestroyAll();
		}

		//--------------------------获取shader-----------------------------------------
		private void GetShader()
		{
			// A shader not found by name yields null, and CreateMaterial then returns null.
			shader = Shader.Find("Hidden/BRIRITOR/Color Shader");
			shaderTC = Shader.Find("Hidden/BRIRITOR/TextureClip Shader");
		}

		//--------------------------创建所有材质-----------------------------------------
		private void AllMaterialCreate()
		{
			if(!mat) 
			{ 
				mat = CreateMaterial(shader); 
			}
			if(!matTC)
			{
				matTC = CreateMaterial(shaderTC);
			}
			if(mat && matTC)
			{
				supported = true;
			}
		}

		//--------------------------销毁所有-----------------------------------------
		private void DestroyAll()
		{
			// Materials and ef are released together on disable, quit and destroy.
			DestroyMaterial(mat);
			DestroyMaterial(matTC);
			DestroyAllRenderTexture();
			// Forces ef to be reallocated on the next render even if the screen size is unchanged.
			recreate = true;
			Resources.UnloadUnusedAssets();
		}

		//--------------------------渲染图像-----------------------------------------
		private void OnRenderImage(RenderTexture source, RenderTexture dest)
		{
			// Rebuilds materials freed by OnDisable before checking support.
			AllMaterialCreate();
			if(!supported)
			{
				enabled = false;
				return;
			}

			if(!cam)
			{
				cam = GetComponent<Camera>();
			}

			screenSize = new Vector2(cam.pixelWidth, cam.pixelHeight);

			// Reallocates ef only on a pixel-size change or after DestroyAll, not every frame.
			if(screenSizeOld != screenSize || recreate)
			{
				DestroyAllRenderTexture();
				ef = CreateRenderTexture(screenSize, RenderTextureFormat.ARGB32, "ef", FilterMode.Bilinear);

				screenSizeOld = screenSize;
				recreate = false;
			}

			// Exactly one flag can be true for a given colorMode; each selects its own material
			// pass, 0 to 3.
			bool ckC = colorMode == CkMode.Color;
			bool ckN = colorMode == CkMode.Negative;
			bool ckH = colorMode == CkMode.HSV;
			bool ckV = colorMode == CkMode.Vibrance;

			if(ckC)
			{
				mat.SetColor("_Color", color);
				mat.SetFloat("_Intensity", intensity);
				mat.SetTexture("_Tex", tex);
				mat.SetVector("_TexST", new Vector4(tiling.x, tiling.y, offset.x, offset.y));
				mat.SetInt("_AlphaChannel", alphaChannel ? 1 : 0);
				// Blend mode is sent as its integer enum value.
				mat.SetInt("_BlendMode", (int)blendMode);
				mat.SetFloat("_Hard", hard);
				Graphics.Blit(source, ef, mat, 0);//Color
			}
			if(ckN)
			{
				Graphics.Blit(source, ef, mat, 1);//Negative
			}
			if(ckH)
			{
				mat.SetFloat("_Hue", hue);
				mat.SetFloat("_Saturation", saturation);
				mat.SetFloat("_Value", value);
				Graphics.Blit(source, ef, mat, 2);//HSV
			}
			if(ckV)
			{
				mat.SetFloat("_Amount", amount);
				Graphics.Blit(source, ef, mat, 3);//Vibrance
			}
			// Runs only when colorMode is none of the four handled values.
			if(!ckC && !ckN && !ckH && !ckV)
			{
				Graphics.Blit(source, dest);
			}

			// With a clip texture, matTC receives the processed image as _Tex and blends it with
			// the source under the mask.
			if(clipTex != null)
			{
				matTC.SetTexture("_ClipTex", clipTex);
				matTC.SetVector("_ClipTexST", new Vector4(clipTiling.x, clipTiling.y, clipOffset.x, clipOffset.y));
				matTC.SetInt("_ClipInvert", Invert ? 1 : 0);
				matTC.SetVector("_ClipUse", new Vector4(R ? 1 : 0, G ? 1 : 0, B ? 1 : 0, A ? 1 : 0));
				matTC.SetTexture("_Tex", ef);
				// No pass index, so every pass of matTC runs.
				Graphics.Blit(source, dest, matTC);//TextureClip
			}
			else
				Graphics.Blit(ef, dest);
		}

		//--------------------------创建RenderTexture-----------------------------------------
		private RenderTexture CreateRenderTexture(Vector2 size, int depth, RenderTextureFormat rtf, string name, FilterMode fm)
		{
			// Size is truncated to whole pixels; ef is always created without a depth buffer.
			RenderTexture rt = new RenderTexture((int)size.x, (int)size.y, depth, rtf);
			rt.name = name;
			RenderTexture.active = rt;
			rt.filterMode = fm;
			rt.hideFlags = HideFlags.DontSave;
			return rt;
		}

		//--------------------------创建RenderTexture 增加深度.->调用上面函数-----------------------------------------
		private RenderTexture CreateRenderTexture(Vector2 size, RenderTextureFormat rtf, string name, FilterMode fm)
		{
			return CreateRenderTexture(size, 0, rtf, name, fm);
		}

		//--------------------------销毁RenderTexture-----------------------------------------
		private void DestroyRenderTexture(ref RenderTexture rt)
		{
			if(rt)
			{
				rt.DiscardContents();
				// Destroy cannot be used in edit mode, so the editor destroys immediately.
				if(Application.isEditor)
				{
					DestroyImmediate(rt);
				}
				else
				{
					Destroy(rt);
				}
				rt = null;
			}
		}

		//--------------------------销毁所有RenderTexture-----------------------------------------
		private void DestroyAllRenderTexture()
		{
			// Leaves ef null so the next render's checks see it as empty.
			DestroyRenderTexture(ref ef);
		}
	}
}
