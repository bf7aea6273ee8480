/*
 * Camera image effect that blurs the rendered frame in one of four modes (normal, bilateral,
 * radial, tilt-shift). Each mode is drawn as a chain of material passes through up to five private
 * render textures. Materials are built from shaders looked up by name, rebuilt in each
 * OnRenderImage if missing, and destroyed with the textures whenever the component is disabled or
 * destroyed. Textures are reallocated only when screen size, HDR, downsample level or the
 * bilateral choice changes. Above shader model 3.0 each mode runs four separable passes and hands
 * the iteration count to the shader; at or below it, normal, bilateral and tilt-shift loop X/Y
 * passes on the CPU.
 */
using UnityEngine;

namespace RENMEREN
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(Camera))]
	[RequireComponent(typeof(ImageEffect))]
	[AddComponentMenu("RENMEREN/Shaders/Image Effects/Image Effect Pack/Blur")]
	//*******************************************************************************
	//--------------------------Blur-----------------------------------------
	public class Blur : MonoBehaviour 
	{
		/// <summary>
		/// Selects which branch of OnRenderImage runs; Bilateral also keeps the work textures at
		/// full screen size instead of downsampling them.
		/// </summary>
		public BlurMode blurMode;

		/// <summary>
		/// 半径.
		/// </summary>
		public float blurRadius = 16f;

		/// <summary>
		/// 迭代次数，代表模糊次数.
		/// </summary>
		[Range(1, 64)]
		public int blurIterations = 4;

		/// <summary>
		/// 0 skips the downsample texture entirely; otherwise textures are sized screenSize /
		/// (downSample + 1), so 1 on a 1920x1080 camera gives 960x540 and 3 gives 480x270.
		/// </summary>
		[Range(0, 3)]
		public int downSample = 1;

		/// <summary>
		/// Passed to the radial passes as _FocusRadius.
		/// </summary>
		[Range(0f, 1f)]
		public float focusRadius;

		/// <summary>
		/// 锐利.
		/// </summary>
		public float sharpness = 30f;
		/// <summary>
		/// Chooses the bilateral shader pass: Simple uses pass 1, DepthNormal uses pass 2 or 3
		/// depending on the camera's actual rendering path.
		/// </summary>
		public BMode bMode;

		/// <summary>
		/// 位置.
		/// </summary>
		public Vector2 pos = Vector2.one * 0.5f;
		/// <summary>
		/// Linear drives tilt-shift from a start/end line through pos; any other value uses pos,
		/// Radius and the screen aspect instead.
		/// </summary>
		public TsMode tsMode;

		/// <summary>
		/// 角度.
		/// </summary>
		[Range(-90f, 90f)]
		public float angle;

		/// <summary>
		/// Tilt-shift gradient width, sent as _GradRadius in both tilt-shift layouts.
		/// </summary>
		[Range(0f, 2f)]
		public float gradRadius = 0.5f;
		/// <summary>
		/// Used only by the non-linear tilt-shift layout as _Radius.
		/// </summary>
		[Range(0f, 1f)]
		public float Radius = 0.3f;
		/// <summary>
		/// Inner and outer glow amounts are sent only in tilt-shift mode, together with inColor and
		/// outColor.
		/// </summary>
		[Range(0f, 50f)]
		public float inGlow;

		[Range(0f, 50f)]
		public float outGlow;
		public Color inColor = new Color(1, 0, 0, 0);
		public Color outColor = new Color(1, 0, 0, 0);
		/// <summary>
		/// Becomes true once both materials exist; OnRenderImage disables the component while it is
		/// false.
		/// </summary>
		private bool supported;
		[HideInInspector]
		public Shader shader;
		[HideInInspector]
		public Shader shaderDX9;
		[HideInInspector]
		public Shader shaderDS;

		[HideInInspector]
		private Camera cam;
		[HideInInspector]
		private bool hdr;
		[HideInInspector]
		private bool hdrOld;
		/// <summary>
		/// Set true at the start of each render, then false only when the depth-normal bilateral
		/// path finds the camera was not yet producing a DepthNormals texture.
		/// </summary>
		[HideInInspector]
		public bool dtm;
		[HideInInspector]
		private Material mat;
		[HideInInspector]
		private Material matDS;
		[HideInInspector]
		private Vector2 screenSize;
		[HideInInspector]
		private Vector2 screenSizeOld;
		[HideInInspector]
		private Vector2 size;
		[HideInInspector]
		private RenderTexture ds;
		[HideInInspector]
		private RenderTexture blurX;
		[HideInInspector]
		private RenderTexture blurY;
		[HideInInspector]
		private RenderTexture blurX2;
		[HideInInspector]
		private RenderTexture blurY2;
		/// <summary>
		/// The *Old fields cache the last values used to allocate textures so OnRenderImage can
		/// tell when they must be rebuilt.
		/// </summary>
		[HideInInspector]
		private int downSampleOld;
		[HideInInspector]
		private int blurModeOld;
		/// <summary>
		/// 0 while mat uses the full shader, 1 after it was switched to the DX9 variant; starts at
		/// 0.
		/// </summary>
		[HideInInspector]
		private int shdOld;
		/// <summary>
		/// Set by DestroyAll so the next render reallocates textures even if nothing else changed.
		/// </summary>
		[HideInInspector]
		private bool recreate;
		//--------------------------创建材质-----------------------------------------
		private static Material CreateMaterial(Shader shader)//创建材质
		{
			// Returns null for a missing or unsupported shader, which leaves supported false
			// further on. HideAndDontSave keeps the material out of the hierarchy and out of saved
			// scenes.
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
			// Disables the effect outright on hardware without image effects or depth render
			// textures.
			if(!SystemInfo.supportsImageEffects || !SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth))
			{
				supported = false;
				enabled = false;
				return;
			}
			GetShader();
			mat = CreateMaterial(shader);
			matDS = CreateMaterial(shaderDS);
		}

		//--------------------------启用-----------------------------------------
		private void OnEnable()
		{
			// Runs before the first render, so materials are ready; OnRenderImage repeats the
			// creation in case DestroyAll ran since.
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
			// Lookups are by shader name; a shader that is not found yields null and
			// CreateMaterial then returns null.
			shader = Shader.Find("Hidden/BRIRITOR/Blur Shader");
			shaderDX9 = Shader.Find("Hidden/BRIRITOR/Blur Shader DX9");
			shaderDS = Shader.Find("Hidden/BRIRITOR/Downsample Shader");
		}

		//--------------------------创建所有材质-----------------------------------------
		private void AllMaterialCreate()
		{
			if(!mat) 
			{
				// graphicsShaderLevel above 30 means shader model above 3.0, which gets the full
				// shader; older hardware gets the DX9 variant.
				if(SystemInfo.graphicsShaderLevel > 30) 
				{
					mat = CreateMaterial(shader);
				}
				else
				{
					mat = CreateMaterial(shaderDX9);
				}
			}
			if(!matDS)
			{
				matDS = CreateMaterial(shaderDS);
			}
			if(mat && matDS)
			{
				supported = true;
			}
		}

		//--------------------------销毁所有-----------------------------------------
		private void DestroyAll()
		{
			// Releases both materials and all five textures; the same routine serves disable, quit
			// and destroy.
			DestroyMaterial(mat);
			DestroyMaterial(matDS);
			DestroyAllRenderTexture();
			recreate = true;
			// Asks Unity to free assets that are no longer referenced.
			Resources.UnloadUnusedAssets();
		}


		//--------------------------渲染-----------------------------------------
		private void OnRenderImage(RenderTexture source, RenderTexture dest)
		{
			// Recreates materials destroyed by OnDisable, so toggling the component off and on
			// works without reloading shaders.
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
			// HDR cameras get half-float textures below, so a change in this flag forces
			// reallocation.
			hdr = cam.hdr;

			// Only a switch into or out of Bilateral matters here, because that is the only mode
			// change that alters the texture size.
			if(screenSizeOld != screenSize  || downSampleOld != downSample || hdrOld != hdr || recreate || 
			  (blurModeOld != (int)BlurMode.Bilateral && blurMode == BlurMode.Bilateral) ||
			  (blurModeOld == (int)BlurMode.Bilateral && blurMode != BlurMode.Bilateral))
			{
				DestroyAllRenderTexture();

				if(blurMode == BlurMode.Bilateral)
				{
					size = screenSize;
				}
				if(blurMode != BlurMode.Bilateral)
				{
					// Example: downSample 1 on 1920x1080 gives 960x540; the float divisor keeps
					// fractions until the int cast in CreateRenderTexture.
					size = screenSize / (downSample + 1.0f);
				}

				RenderTextureFormat fmt = RenderTextureFormat.ARGB32;

				if(hdr)
				{
					fmt = RenderTextureFormat.ARGBHalf;
				}

				blurX = CreateRenderTexture(size, fmt, "BlurX", FilterMode.Bilinear);
				blurY = CreateRenderTexture(size, fmt, "BlurY", FilterMode.Bilinear);

				blurX2 = CreateRenderTexture(size, fmt, "BlurX2", FilterMode.Bilinear);
				blurY2 = CreateRenderTexture(size, fmt, "BlurY2", FilterMode.Bilinear);

				// ds exists only when downsampling; every later read of ds is guarded by the same
				// downSample test.
				if(downSample != 0) 
				{ 
					ds = CreateRenderTexture(size, fmt, "Downsample", FilterMode.Trilinear); 
				}

				// Storing the current values stops reallocation on later frames until one of them
				// changes.
				screenSizeOld = screenSize;
				downSampleOld = downSample;
				blurModeOld = (int)blurMode;
				hdrOld = hdr;
				recreate = false;
			}
			bool hw40 = SystemInfo.graphicsShaderLevel > 30;
			bool hw30 = SystemInfo.graphicsShaderLevel <= 30;
			// Swaps mat's shader to match the current shader level, using shdOld so the assignment
			// happens only on a change.
			if(shdOld == 1 && hw40)
			{
				mat.shader = shader;
				shdOld = 0;
			}

			if(shdOld == 0 && hw30)
			{
				mat.shader = shaderDX9;
				shdOld = 1;
			}

			// Per-iteration step for the second pair of passes; blurRadius 16 with 4 iterations
			// gives 4.
			float radius = blurRadius / (float)blurIterations;
			int pass = 0;
			dtm = true;
			// Shrinks the frame into ds with the downsample material before any blur pass reads
			// it.
			if(downSample != 0) 
			{ 
				Graphics.Blit(source, ds, matDS, 0); 
			}

			if(blurMode == BlurMode.Normal)
			{
				pass = 0;
				if(hw40)
				{
					// Four fixed passes, horizontal then vertical twice; _InvResolution is the UV
					// step in one axis, e.g. 1/1920 * 16 / 4 ≈ 0.00208.
					mat.SetFloat("_BlurIterations", (float)blurIterations);
					mat.SetVector("_InvResolution", new Vector2(1f / screenSize.x * blurRadius / blurIterations, 0f));
					if(downSample != 0)
						Graphics.Blit(ds, blurX, mat, pass);
					else
						Graphics.Blit(source, blurX, mat, pass);
					mat.SetVector("_InvResolution", new Vector2(0f, 1f / screenSize.y * blurRadius /blurIterations));
					Graphics.Blit(blurX, blurY, mat, pass);
					// The second pair uses radius / blurIterations, here 4 / 4 = 1 pixel in UV,
					// for a finer smoothing after the wide first pair.
					mat.SetVector("_InvResolution", new Vector2(1f / screenSize.x * radius / blurIterations, 0f));
					Graphics.Blit(blurY, blurX2, mat, pass);
					mat.SetVector("_InvResolution", new Vector2(0f, 1f / screenSize.y * radius / blurIterations));
					Graphics.Blit(blurX2, blurY2, mat, pass);
					// Copies the last blurred texture to the output with a plain blit.
					Graphics.Blit(blurY2, dest);
				
				}
				if(hw30)
				{
					// On older hardware the blur is repeated blurIterations times with a fixed
					// step of blurRadius / 4, ping-ponging between blurX and blurY.
					for(int i = 0; i < blurIterations; i++) 
					{
						mat.SetVector("_InvResolution", new Vector2(1f / screenSize.x * blurRadius / 4f, 0f));
						if(i == 0) 
						{
							if(downSample != 0)
								Graphics.Blit(ds, blurX, mat, pass);
							else
								Graphics.Blit(source, blurX, mat, pass);
						} 
						else 
						{
							// After the first iteration each horizontal pass reads the previous
							// vertical result, so blurs accumulate.
							Graphics.Blit(blurY, blurX, mat, pass);
						}
						mat.SetVector("_InvResolution", new Vector2(0f, 1f / screenSize.y * blurRadius / 4f));
						Graphics.Blit(blurX, blurY, mat, pass);
					}
					Graphics.Blit(blurY, dest);
				}
			}
			//鲜艳的边缘，平滑模糊为简单模式（双边）.
			if(blurMode == BlurMode.Bilateral)
			{
				if(bMode == BMode.Simple) 
				{ 
					pass = 1; 
				}
				// If the rendering path is neither deferred nor forward or vertex-lit, pass keeps
				// its initial 0.
				if(bMode == BMode.DepthNormal)//深度正常.
				{
					if(BoolRP(RenderingPath.DeferredShading) || BoolRP(RenderingPath.DeferredLighting))
					{
						pass = 2; 
					}
					if(BoolRP(RenderingPath.VertexLit) || BoolRP(RenderingPath.Forward))
					{
						pass = 3;
						// Forward and vertex-lit paths need the camera to produce a depth-normals
						// texture; dtm records whether it already did before this frame.
						dtm = cam.depthTextureMode == DepthTextureMode.DepthNormals;
						if(cam.depthTextureMode != DepthTextureMode.DepthNormals)
						{
							cam.depthTextureMode = DepthTextureMode.DepthNormals;
						}
						// The depth-normal forward pass also receives the camera-to-world matrix.
						mat.SetMatrix("_CameraWorldMatrix", cam.cameraToWorldMatrix);
					}
				}
				// Negative sharpness is clamped to 0 and written back to the field, so the
				// inspector shows the clamped value.
				sharpness = Mathf.Max(sharpness, 0f);
				mat.SetFloat("_Sharpness", sharpness);
				if(hw40)
				{
					mat.SetFloat("_BlurIterations", (float)blurIterations);
					mat.SetVector("_InvResolution", new Vector2(1f / screenSize.x * blurRadius / blurIterations, 0f));
					// Bilateral always reads the full-resolution source, never ds, since its
					// textures are screen-sized.
					Graphics.Blit(source, blurX, mat, pass);
					mat.SetVector("_InvResolution", new Vector2(0f, 1f / screenSize.y * blurRadius / blurIterations));
					Graphics.Blit(blurX, blurY, mat, pass);
					mat.SetVector("_InvResolution", new Vector2(1f / screenSize.x * radius / blurIterations, 0f));
					Graphics.Blit(blurY, blurX2, mat, pass);
					mat.SetVector("_InvResolution", new Vector2(0f, 1f / screenSize.y * radius / blurIterations));
					Graphics.Blit(blurX2, blurY2, mat, pass);
					Graphics.Blit(blurY2, dest);
				}
				if(hw30)
				{
					for(int i = 0; i < blurIterations; i++)
					{
						mat.SetVector("_InvResolution", new Vector2(1f / screenSize.x * blurRadius / 4f, 0f));
						if(i == 0)
						{
							Graphics.Blit(source, blurX, mat, pass);
						}
						else 
						{
							Graphics.Blit(blurY, blurX, mat, pass);
						}
						mat.SetVector("_InvResolution", new Vector2(0f, 1f / screenSize.y * blurRadius / 4f));
						Graphics.Blit(blurX, blurY, mat, pass);
					}
					Graphics.Blit(blurY, dest);
				}
			}

			//Radial Blur 径向模糊.
			if(blurMode == BlurMode.Radial)
			{
				// Radial blur uses pass 4 for the blur steps and pass 5 for the final composite.
				pass = 4;
				mat.SetFloat("_BlurIterations", (float)blurIterations);
				mat.SetFloat("_FocusRadius", focusRadius);
				// Centre is clamped to 0..1 and written back into pos.
				pos = new Vector2(Mathf.Clamp01(pos.x), Mathf.Clamp01(pos.y));
				mat.SetVector("_Pos", pos);
				// Height over width, e.g. 1080 / 1920 = 0.5625.
				mat.SetFloat("_Aspect", screenSize.y / screenSize.x);
				if(hw40)
				{
					// Radial steps use both axes at once: rd for the first two passes, raa for the
					// last two.
					Vector2 rd = new Vector2(1f / screenSize.x * blurRadius / blurIterations, 1f / screenSize.y * blurRadius / blurIterations);
					Vector2 raa = new Vector2(1f / screenSize.x * radius / blurIterations, 1f / screenSize.y * radius / blurIterations);
					mat.SetVector("_Radius", rd);
					if(downSample != 0)
						Graphics.Blit(ds, blurX, mat, pass);
					else
						Graphics.Blit(source, blurX, mat, pass);
					mat.SetVector("_Radius", rd); 
					Graphics.Blit(blurX, blurY, mat, pass);
					mat.SetVector("_Radius", raa); 
					Graphics.Blit(blurY, blurX2, mat, pass);
					mat.SetVector("_Radius", raa); 
					Graphics.Blit(blurX2, blurY2, mat, pass);
					// The composite pass reads the blurred result through _BlurTex while the
					// unblurred source is the blit input.
					mat.SetTexture("_BlurTex", blurY2);
				}
				if(hw30)
				{
					// On older hardware one blur pair runs with a step of blurRadius / 8 in both
					// axes.
					Vector2 rd = new Vector2(1f / screenSize.x * blurRadius / 8f, 1f / screenSize.y * blurRadius / 8f);
					mat.SetVector("_Radius", rd);
					for(int i = 0; i < 1; i++)
					{
						if(i == 0) 
						{
							if(downSample != 0)
								Graphics.Blit(ds, blurX, mat, pass);
							else
								Graphics.Blit(source, blurX, mat, pass);
						} 
						else 
						{
							Graphics.Blit(blurY, blurX, mat, pass);
						}
						Graphics.Blit(blurX, blurY, mat, pass);
					}
					mat.SetTexture("_BlurTex", blurY);
				}
				// Combines source and _BlurTex into dest with the composite pass.
				Graphics.Blit(source, dest, mat, pass + 1);
			}

			//倾斜转换（移图）.
			if(blurMode == BlurMode.TiltShift)
			{
				// Base pass 6; mode adds 0 or 2, so linear uses passes 6 and 7 and the other
				// layout uses passes 8 and 9.
				pass = 6;
				mat.SetFloat("_BlurIterations", (float)blurIterations);
				// Direction of the focus line from angle in degrees; angle 30 gives (0.866, -0.5).
				Vector2 dir = new Vector2(Mathf.Cos(-angle * Mathf.PI / 180f), Mathf.Sin(-angle * Mathf.PI / 180f));
				// The wider -0.5..1.5 clamp lets the focus line sit partly off screen; the clamped
				// value is written back into pos.
				pos = new Vector2(Mathf.Clamp(pos.x, -0.5f, 1.5f), Mathf.Clamp(pos.y, -0.5f, 1.5f));

				int mode = (tsMode == TsMode.Linear) ? 0 : 2;
				if(mode == 0)
				{
					// With pos (0.5, 0.5) and angle 30 the line runs from (-0.366, 1.0) to (1.366,
					// 0.0).
					mat.SetVector("_Start", pos + dir * (-1f));
					mat.SetVector("_End", pos + dir * 1f);
				}
				else 
				{
					mat.SetVector("_Pos", pos);
					mat.SetFloat("_Aspect", screenSize.y / screenSize.x);
					mat.SetFloat("_Radius", Radius);
				}
				mat.SetFloat("_GradRadius", gradRadius);
				if(hw40)
				{
					mat.SetVector("_InvResolution", new Vector2(1f / screenSize.x * blurRadius / blurIterations, 0f));
					if(downSample != 0)
						Graphics.Blit(ds, blurX, mat, pass + mode);
					else
						Graphics.Blit(source, blurX, mat, pass + mode);
					mat.SetVector("_InvResolution", new Vector2(0f, 1f / screenSize.y * blurRadius / blurIterations));
					Graphics.Blit(blurX, blurY, mat, pass + mode);
					mat.SetVector("_InvResolution", new Vector2(1f / screenSize.x * radius / blurIterations, 0f));
					Graphics.Blit(blurY, blurX2, mat, pass + mode);
					mat.SetVector("_InvResolution", new Vector2(0f, 1f / screenSize.y * radius / blurIterations));
					Graphics.Blit(blurX2, blurY2, mat, pass + mode);
					// Blurred result is handed to the composite pass as _BlurTex.
					mat.SetTexture("_BlurTex", blurY2);
				}
				if(hw30)
				{
					for(int i = 0; i < blurIterations; i++)
					{
						mat.SetVector("_InvResolution", new Vector2(1f / screenSize.x * blurRadius / 4f, 0f));
						if(i == 0) 
						{
							if(downSample != 0)
								Graphics.Blit(ds, blurX, mat, pass + mode); 
							else
								Graphics.Blit(source, blurX, mat, pass + mode); 
						}
						else 
						{
							Graphics.Blit(blurY, blurX, mat, pass + mode);
						}
						mat.SetVector("_InvResolution", new Vector2(0f, 1f / screenSize.y * blurRadius / 4f));
						Graphics.Blit(blurX, blurY, mat, pass + mode);
					}
					mat.SetTexture("_BlurTex", blurY);
				}
				// Tells the composite whether the blur came from a downsampled texture: 1 if so, 0
				// if not.
				mat.SetInt("_ds", (downSample == 0 ? 0 : 1));
				mat.SetFloat("_InGlow", inGlow);
				mat.SetFloat("_OutGlow", outGlow);
				mat.SetColor("_InColor", inColor);
				mat.SetColor("_OutColor", outColor);
				// Final tilt-shift composite, pass 7 for linear or 9 otherwise.
				Graphics.Blit(source, dest, mat, pass + 1 + mode);
			}
		}

		//--------------------------编辑器修改值-----------------------------------------
		private void OnValidate()
		{
			// Lets an inspector change to depth-normal bilateral request the camera's
			// depth-normals texture before the next render.
			dn();
		}

		//--------------------------创建RenderTexture-----------------------------------------
		private RenderTexture CreateRenderTexture(Vector2 size, int depth, RenderTextureFormat rtf, string name, FilterMode fm)
		{
			// Size is truncated to whole pixels by the int casts.
			RenderTexture rt = new RenderTexture((int)size.x, (int)size.y, depth, rtf);
			rt.name = name;
			RenderTexture.active = rt;
			rt.filterMode = fm;
			// DontSave keeps the texture out of saved scenes; lifetime is managed by
			// DestroyRenderTexture.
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
				// Clearing the ref field lets the unity-null checks and reallocation see the slot
				// as empty.
				rt = null;
			}
		}

		//--------------------------销毁所有RenderTexture-----------------------------------------
		private void DestroyAllRenderTexture()
		{
			// Each call ignores textures that were never created, e.g. ds when downSample is 0.
			DestroyRenderTexture(ref ds);
			DestroyRenderTexture(ref blurX);
			DestroyRenderTexture(ref blurY);
			DestroyRenderTexture(ref blurX2);
			DestroyRenderTexture(ref blurY2);
		}

		//--------------------------布尔RenderPath判断-----------------------------------------
		private bool BoolRP(RenderingPath rp)
		{
			// Compares the camera's actual path, after Unity has resolved any fallback.
			return cam.actualRenderingPath == rp;
		}

		//--------------------------DepthNormal-----------------------------------------
		private void dn()
		{
			// May run from OnValidate before any render has cached the camera.
			if(!cam)
			{
				cam = GetComponent<Camera>();
			}
			if(blurMode == BlurMode.Bilateral)
			{
				if(bMode == BMode.DepthNormal)
				{
					if(BoolRP(RenderingPath.VertexLit) || BoolRP(RenderingPath.Forward))
					{
						// Same depth-normals request as in OnRenderImage, made ahead of rendering.
						dtm = cam.depthTextureMode == DepthTextureMode.DepthNormals;
						if(cam.depthTextureMode != DepthTextureMode.DepthNormals)
						{
							cam.depthTextureMode = DepthTextureMode.DepthNormals;
						}
					}
				}
			}
		}
	}
}
