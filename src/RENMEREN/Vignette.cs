/*
 * Camera image effect that draws a vignette and can composite it with a blurred,
 * chromatic-aberration copy of the frame. Materials are built from four hidden shaders looked up
 * by name. Intermediate render textures are cached between frames and rebuilt only when blur,
 * camera pixel size, downSample or HDR changes, or after DestroyAll sets recreate. With blur on,
 * each frame OnRenderImage runs an optional downsample into ds, an aberration pass into ca,
 * horizontal and vertical blurs into blurX and blurY, and a composite into dest; with blur off it
 * does a single pass-0 blit. OnDisable, OnDestroy and quitting tear everything down, and OnEnable
 * rebuilds the materials.
 */
using System;
using UnityEngine;

namespace RENMEREN
{
    /// <summary>
    /// Runs in edit mode too, so the effect shows in the editor without entering play mode.
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    [RequireComponent(typeof(ImageEffect))]
    [AddComponentMenu("RENMEREN/Shaders/Image Effects/Image Effect Pack/Vignette")]
    public class Vignette : MonoBehaviour
    {
        #region Variables
        #region public variables
        //Vignette variables
        [Range(0, 0.999f)]
        public float size = 0.3f;
        [Range(0, 10)]
        public float amount = 4f;
        public Color vignetteColor = Color.black;
        /// <summary>
        /// Sent to the shader as an int through _BlendMode.
        /// </summary>
        public BlendModeVignette blendMode = BlendModeVignette.Multiply;
        [Range(0, 0.999f)]
        public float blurSize = 0.15f;

        //Chromatic Aberration
        [Range(0, 1)]
        public float chromaticAberration;

        //Blur
        [Space(10)]
        public bool blur;
        /// <summary>
        /// In the shader model 3 path the blur step is blurRadius / blurIterations pixels in UV
        /// units; with width 1920, radius 8 and 4 iterations that is 8 / 4 / 1920 ≈ 0.00104 per
        /// tap.
        /// </summary>
        public float blurRadius = 8f;
        /// <summary>
        /// Passed to the shader as a float in the shader model 3 path, and used as the loop count
        /// of horizontal-then-vertical blit pairs in the fallback path.
        /// </summary>
        [Range(1, 64)]
        public int blurIterations = 4;
        /// <summary>
        /// Working textures are the camera size divided by downSample + 1, so 1920x1080 with 1
        /// gives 960x540; 0 skips the ds texture entirely.
        /// </summary>
        [Range(0, 3)]
        public int downSample = 1;
        #endregion      

        #region Private variables
        /// <summary>
        /// Set true only once all three materials exist; while false, OnRenderImage disables the
        /// component.
        /// </summary>
        bool supported;

        [HideInInspector]
        Camera cam;
        [HideInInspector]
        bool hdr;
        /// <summary>
        /// The *Old fields hold last frame's settings, and OnRenderImage compares against them to
        /// decide whether to rebuild the textures.
        /// </summary>
        [HideInInspector]
        bool hdrOld;
        [HideInInspector]
        RenderTexture ds;
        [HideInInspector]
        RenderTexture ca;
        [HideInInspector]
        RenderTexture blurX;
        [HideInInspector]
        RenderTexture blurY;

        //Shaders
        [HideInInspector]
        public Shader shader;
        [HideInInspector]
        public Shader shaderBlur;
        /// <summary>
        /// Used for matBlur when graphicsShaderLevel is 30 or lower.
        /// </summary>
        [HideInInspector]
        public Shader shaderBlurDX9;
        [HideInInspector]
        public Shader shaderDS;

        //Materials
        [HideInInspector]
        Material mat;
        [HideInInspector]
        Material matBlur;
        [HideInInspector]
        Material matDS;

        //Screen size
        [HideInInspector]
        Vector2 screenSize;
        [HideInInspector]
        Vector2 screenSizeOld;
        [HideInInspector]
        Vector2 sizeS;
        [HideInInspector]
        int downSampleOld;

        //Shader
        [HideInInspector]
        int shdOld;
        /// <summary>
        /// Set by DestroyAll to force a texture rebuild on the next render; it is cleared only in
        /// the blur branch.
        /// </summary>
        [HideInInspector]
        bool recreate;
        [HideInInspector]
        bool blurOld;
        #endregion
        #endregion

        #region Functions
        #region Create Materials
        /// <summary>
        /// Returns null when the shader is missing or unsupported. HideAndDontSave keeps the
        /// material out of the hierarchy and out of saved scenes.
        /// </summary>
        private static Material CreateMaterial(Shader shader)
        {
            if (shader && shader.isSupported)
            {
                return new Material(shader)
                {
                    hideFlags = HideFlags.HideAndDontSave,
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Unity's overloaded bool test treats a destroyed material as false, so the !mat checks in
        /// AllMaterialCreate rebuild it later.
        /// </summary>
        private static void DestroyMaterial(Material mat)
        {
            if (mat)
            {
                DestroyImmediate(mat);
                mat = null;
            }
        }
        #endregion

        #region MonoBehaviour Functions
        void Start()
        {
            // Setting enabled to false also triggers OnDisable, which runs DestroyAll.
            if (!SystemInfo.supportsImageEffects || !SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth))
            {
                supported = false;
                enabled = false;
                return;
            }
            GetShader();
            mat = CreateMaterial(shader);
            matBlur = CreateMaterial(shaderBlur);
            matDS = CreateMaterial(shaderDS);
        }

        void OnEnable()
        {
            GetShader();
            AllMaterialCreate();
        }

        void OnDisable()
        {
            DestroyAll();
        }

        void OnApplicationQuit()
        {
            DestroyAll();
        }

        private void OnDestroy()
        {
            DestroyAll();
        }
        #endregion

        #region Functions
        /// <summary>
        /// Shader.Find returns null for a shader that is not available; CreateMaterial then yields
        /// null, and AllMaterialCreate does not set supported.
        /// </summary>
        void GetShader()
        {
            shader = Shader.Find("Hidden/BRIRITOR/Vignette Shader");
            shaderBlur = Shader.Find("Hidden/BRIRITOR/Blur Shader");
            shaderBlurDX9 = Shader.Find("Hidden/BRIRITOR/Blur Shader DX9");
            shaderDS = Shader.Find("Hidden/BRIRITOR/Downsample Shader");
        }

        /// <summary>
        /// Creates only the materials that are absent or destroyed, so calling it every frame costs
        /// nothing once all three exist.
        /// </summary>
        void AllMaterialCreate()
        {
            if (!mat)
            {
                mat = CreateMaterial(shader);
            }
            if (!matBlur)
            {
                // A shader level above 30 (shader model 3.0) gets the full blur shader; anything
                // lower gets the DX9 variant.
                if (SystemInfo.graphicsShaderLevel > 30) matBlur = CreateMaterial(shaderBlur);
                else matBlur = CreateMaterial(shaderBlurDX9);
            }
            if (!matDS)
            {
                matDS = CreateMaterial(shaderDS);
            }

            if (mat && matBlur && matDS)
            {
                supported = true;
            }
        }

        /// <summary>
        /// Frees materials and textures, then sets recreate so the next OnRenderImage allocates
        /// fresh textures.
        /// </summary>
        void DestroyAll()
        {
            //Materials
            DestroyMaterial(mat);
            DestroyMaterial(matBlur);
            DestroyMaterial(matDS);

            //RenderTextures
            DestroyAllRenderTexture();

            recreate = true;

            Resources.UnloadUnusedAssets();
        }

        #region On Render Image (main)
        /// <summary>
        /// Unity calls this after the camera renders: source holds the camera image, and whatever
        /// is blitted to dest is shown.
        /// </summary>
        void OnRenderImage(RenderTexture source, RenderTexture dest)
        {
            AllMaterialCreate();

            if (!supported)
            {
                enabled = false;
                return;
            }

            if (!cam)
            {
                cam = GetComponent<Camera>();
            }

            // Uses the camera's pixel viewport size, which triggers a rebuild when the window or
            // viewport is resized.
            screenSize = new Vector2(cam.pixelWidth, cam.pixelHeight);
            hdr = cam.hdr;

            //Check if render texture needed to be changed
            if (blurOld != blur || screenSizeOld != screenSize || downSampleOld != downSample || hdrOld != hdr || recreate)
            {
                //Destroy render textures
                DestroyAllRenderTexture();

                // Without blur, sizeS stays at full size and no intermediate textures are
                // allocated, because pass 0 blits straight from source to dest.
                sizeS = screenSize;
                if (blur)
                {
                    sizeS = screenSize / (downSample + 1);

                    //Create render textures
                    RenderTextureFormat rtf = RenderTextureFormat.ARGB32;
                    // Half-float textures keep HDR values above 1 that ARGB32 would clamp.
                    if (hdr) rtf = RenderTextureFormat.ARGBHalf;
                    blurX = CreateRenderTexture(sizeS, rtf, "BlurX", FilterMode.Bilinear);
                    blurY = CreateRenderTexture(sizeS, rtf, "BlurY", FilterMode.Bilinear);

                    //Downsample
                    if (downSample != 0) ds = CreateRenderTexture(sizeS, rtf, "Downsample", FilterMode.Bilinear);

                    //Chromatic Aberration
                    ca = CreateRenderTexture(sizeS, rtf, "ChromaticAberration", FilterMode.Bilinear);

                    recreate = false;
                }

                //Update old values 
                screenSizeOld = screenSize;
                downSampleOld = downSample;
                blurOld = blur;
                hdrOld = hdr;
            }

            bool sdl1 = SystemInfo.graphicsShaderLevel > 30;
            bool sdl0 = SystemInfo.graphicsShaderLevel <= 30;
            // Swaps matBlur's shader at runtime if the reported shader level crosses 30, and
            // updates shdOld to match.
            if (shdOld == 1 && sdl1) //Blur shader
            {
                matBlur.shader = shaderBlur;
                shdOld = 0;
            }
            if (shdOld == 0 && sdl0) //DX9 Blur shader
            {
                matBlur.shader = shaderBlurDX9;
                shdOld = 1;
            }

            //Vignette properties
            mat.SetFloat("_Size", size);
            mat.SetFloat("_BlurSize", blurSize);
            mat.SetFloat("_Amount", amount);
            mat.SetFloat("_ChromaticAberration", chromaticAberration);
            mat.SetColor("_VignetteColor", vignetteColor);
            mat.SetInt("_BlendMode", (int)blendMode);

            if (blur)
            {
                //Downsample
                if (downSample != 0) Graphics.Blit(source, ds, matDS, 0);

                //Chromatic Aberration
                if (downSample != 0)
                {
                    // Pass 1 of the vignette material writes the chromatic aberration image into
                    // ca, reading the downsampled copy when there is one.
                    Graphics.Blit(ds, ca, mat, 1);
                }
                else
                {
                    Graphics.Blit(source, ca, mat, 1);
                }

                if (sdl1)
                {
                    //Shader Model 3.0 - Blur for Full Shader (guaranteed at least SM3.0)
                    matBlur.SetFloat("_BlurIterations", blurIterations);
                    // Shader model 3 path: one horizontal blit into blurX and one vertical blit
                    // into blurY, with the iteration count handled inside the shader.
                    matBlur.SetVector("_InvResolution", new Vector4(((1f / screenSize.x) * blurRadius / blurIterations), 0, 0, 0));
                    Graphics.Blit(ca, blurX, matBlur, 0);

                    matBlur.SetVector("_InvResolution", new Vector4(0, ((1f / screenSize.y) * blurRadius / blurIterations), 0, 0));
                    Graphics.Blit(blurX, blurY, matBlur, 0);
                }
                else
                {
                    //Shader Model 2.0 - Blur for Desktop Only DX9 SM2.0
                    for (int i = 0; i < blurIterations; i++)
                    {
                        matBlur.SetVector("_InvResolution", new Vector4(((1f / screenSize.x) * blurRadius / 4), 0, 0, 0));
                        if (i == 0)
                        {
                            Graphics.Blit(ca, blurX, matBlur, 0);
                        }
                        else
                        {
                            Graphics.Blit(blurY, blurX, matBlur, 0);
                        }

                        matBlur.SetVector("_InvResolution", new Vector4(0, ((1f / screenSize.y) * blurRadius / 4), 0, 0));
                        Graphics.Blit(blurX, blurY, matBlur, 0);
                    }
                }

                //Composite
                mat.SetTexture("_BlurTex", blurY);
                Graphics.Blit(source, dest, mat, 2);
            }
            else //No Blur
            {
                Graphics.Blit(source, dest, mat, 0);
            }
        }
        #endregion

        #region Create & Destroy Render Textures
        /// <summary>
        /// Truncates the size to whole pixels. Setting RenderTexture.active is a side effect the
        /// caller inherits, and DontSave keeps the texture out of saved scenes.
        /// </summary>
        RenderTexture CreateRenderTexture(Vector2 size, int depth, RenderTextureFormat rtf, string name, FilterMode fm)
        {
            RenderTexture rt = new RenderTexture((int)size.x, (int)size.y, depth, rtf);
            rt.name = name;
            RenderTexture.active = rt;
            rt.filterMode = fm;
            rt.hideFlags = HideFlags.DontSave;
            return rt;
        }

        RenderTexture CreateRenderTexture(Vector2 size, RenderTextureFormat rtf, string name, FilterMode fm)
        {
            return CreateRenderTexture(size, 0, rtf, name, fm);
        }

        /// <summary>
        /// Takes the field by ref so the caller's field is nulled. DestroyImmediate is used in the
        /// editor because Destroy cannot run in edit mode.
        /// </summary>
        void DestroyRenderTexture(ref RenderTexture rt)
        {
            if (rt)
            {
                rt.DiscardContents();
                if (Application.isEditor)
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

        void DestroyAllRenderTexture()
        { 
            DestroyRenderTexture(ref ca);
            DestroyRenderTexture(ref ds);
            DestroyRenderTexture(ref blurX);
            DestroyRenderTexture(ref blurY);
        }
        #endregion
        #endregion
        #endregion
    }
}
