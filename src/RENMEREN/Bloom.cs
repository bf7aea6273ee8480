/*
 * Adds a bloom image effect to the attached camera: each frame is optionally downsampled, blurred
 * horizontally then vertically into two render textures, and the blurred result is handed with
 * intensity, threshold and blend mode to a main shader that composites it over the source.
 * Materials are built from shaders looked up by name; missing ones are rebuilt at the start of
 * each OnRenderImage and all are destroyed on disable, quit or destroy, which also flags the
 * render textures for rebuild. Render textures are reallocated whenever screen size, downSample or
 * HDR changes. The graphics shader level picks one of two blur paths.
 */
using UnityEngine;
namespace RENMEREN
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    [RequireComponent(typeof(ImageEffect))]
    [AddComponentMenu("RENMEREN/Shaders/Image Effects/Image Effect Pack/Bloom")]
    public class Bloom : MonoBehaviour
    {
        [Range(0.0f, 10.0f)]
        public float intensity = 1.0f;
        [Range(1.0f, 8.0f)]
        public float threshold = 4.0f;
        /// <summary>
        /// Spread of the blur; it is divided by the screen size in pixels and by blurIterations (or
        /// a fixed 4 on the low shader-level path) to get the per-sample offset.
        /// </summary>
        public float blurRadius = 16.0f;
        [Range(1, 64)]
        public int blurIterations = 4;
        [Range(0, 3)]
        public int downSample = 1;
        public BlendModeBloom blendMode;

        // non-visible data
        bool supported;
        [HideInInspector]
        Camera cam;
        [HideInInspector]
        bool hdr, hdrOld;
        [HideInInspector]
        RenderTexture ds, blurX, blurY;
        [HideInInspector]
        public Shader shader;
        [HideInInspector]
        public Shader shaderBlur;
        [HideInInspector]
        public Shader shaderBlurDX9;
        [HideInInspector]
        public Shader shaderDS;
        [HideInInspector]
        Material mat;
        [HideInInspector]
        Material matBlur;
        [HideInInspector]
        Material matDS;
        /// <summary>
        /// The Old fields hold the values from the last allocation; OnRenderImage compares them
        /// with the current values to decide when to rebuild the render textures.
        /// </summary>
        [HideInInspector]
        Vector2 screenSize, screenSizeOld;
        [HideInInspector]
        int downSampleOld;
        /// <summary>
        /// 0 means matBlur holds shaderBlur and 1 means it holds the DX9 variant; the field starts
        /// at 0.
        /// </summary>
        [HideInInspector]
        int shdOld;
        /// <summary>
        /// Set by DestroyAll so that the next frame reallocates render textures even when size,
        /// downSample and HDR are unchanged.
        /// </summary>
        [HideInInspector]
        bool recreate;

        // create material using the Shader
        static Material CreateMaterial(Shader shader)
        {
            // A missing or unsupported shader yields null, and AllMaterialCreate then leaves
            // supported unset.
            if (shader && shader.isSupported)
            {
                Material m = new Material(shader);
                // HideAndDontSave keeps the material out of the hierarchy and out of saved scenes,
                // so it has to be destroyed explicitly, as DestroyAll does.
                m.hideFlags = HideFlags.HideAndDontSave;
                return m;
            }
            else
            {
                return null;
            }

        }

        // destroy material
        static void DestroyMaterial(Material mat)
        {
            if (mat)
            {
                DestroyImmediate(mat);
                mat = null;
            }
        }

        void Start()
        {
            // The component disables itself when the platform lacks image effects or the depth
            // render texture format.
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
            // OnDisable destroyed the materials, so shaders are looked up again and any missing
            // materials are recreated.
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

        void OnDestroy()
        {
            DestroyAll();
        }

        void GetShader()
        {
            shader = Shader.Find("Hidden/BRIRITOR/Bloom Shader");
            shaderBlur = Shader.Find("Hidden/BRIRITOR/Blur Shader");
            shaderBlurDX9 = Shader.Find("Hidden/BRIRITOR/Blur Shader DX9");
            shaderDS = Shader.Find("Hidden/BRIRITOR/Downsample Shader");
        }

        void AllMaterialCreate()
        {
            if (!mat)
            {
                mat = CreateMaterial(shader);
            }
            if (!matBlur)
            {
                // A shader level above 30 picks the main blur shader; otherwise the DX9 variant is
                // used.
                if (SystemInfo.graphicsShaderLevel > 30)
                {
                    matBlur = CreateMaterial(shaderBlur);
                }
                else
                {
                    matBlur = CreateMaterial(shaderBlurDX9);
                }
            }
            if (!matDS)
            {
                matDS = CreateMaterial(shaderDS);
            }
            // supported becomes true only when all three materials exist.
            if (mat && matBlur && matDS)
            {
                supported = true;
            }
        }

        void DestroyAll()
        {
            DestroyMaterial(mat);
            DestroyMaterial(matBlur);
            DestroyMaterial(matDS);
            DestroyAllRenderTexture();
            recreate = true;
            Resources.UnloadUnusedAssets();
        }

        void OnRenderImage(RenderTexture source, RenderTexture dest)
        {
            // Runs every frame, so materials destroyed by a disable/enable cycle are rebuilt here
            // before use.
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

            screenSize = new Vector2(cam.pixelWidth, cam.pixelHeight);

            /**
             *  再作成
             **/
            hdr = cam.hdr;
            // For example, with downSample 1 on a 1920x1080 camera the textures become 960x540;
            // HDR selects a half-float format so values above 1 survive the blur.
            if (screenSizeOld != screenSize || downSampleOld != downSample || hdrOld != hdr || recreate)
            {
                DestroyAllRenderTexture();
                Vector2 newSize = screenSize / (float)(downSample + 1);
                RenderTextureFormat rtf = RenderTextureFormat.ARGB32;
                if (hdr)
                    rtf = RenderTextureFormat.ARGBHalf;
                blurX = CreateRenderTexture(newSize, rtf, "BlurX", FilterMode.Bilinear);
                blurY = CreateRenderTexture(newSize, rtf, "BlurY", FilterMode.Bilinear);
                if (downSample != 0)
                {
                    ds = CreateRenderTexture(newSize, rtf, "Downsample", FilterMode.Bilinear);
                }
                screenSizeOld = screenSize;
                downSampleOld = downSample;
                hdrOld = hdr;
                recreate = false;
            }
            /**
             *  シェーダーを取り替える
             **/
            bool isShdDX11 = SystemInfo.graphicsShaderLevel > 30;
            bool isShdDX9 = SystemInfo.graphicsShaderLevel <= 30;
            // The swap happens only when the shader level falls on the other side of 30 from the
            // shader matBlur currently holds; starting from 0, a level at or below 30 switches to
            // the DX9 shader on the first frame.
            if (shdOld == 1 && isShdDX11)
            {
                matBlur.shader = shaderBlur;
                shdOld = 0;
            }
            if (shdOld == 0 && isShdDX9)
            {
                matBlur.shader = shaderBlurDX9;
                shdOld = 1;
            }
            /** 
             *  DownSacaleを実行
             **/
            if (downSample != 0)
            {
                Graphics.Blit(source, ds, matDS, 0);
            }
            /**
             * Blurを実行
             **/
            if (isShdDX11)
            {
                //水平方向
                matBlur.SetFloat("_BlurIterations", blurIterations);
                // With a width of 1920, radius 16 and 4 iterations, the step is 1/1920 * 16/4 ≈
                // 0.00208 in UV; it uses the full screen width even when the textures are
                // downsampled.
                matBlur.SetVector("_InvResolution", new Vector4(1f / screenSize.x * blurRadius / blurIterations, 0, 0, 0));
                if (downSample != 0)    //DownSacaleが1以上なら
                {
                    Graphics.Blit(ds, blurX, matBlur, 0);
                }
                else
                {
                    Graphics.Blit(source, blurX, matBlur, 0);
                }
                //垂直方向
                matBlur.SetVector("_InvResolution", new Vector4(0, 1f / screenSize.y * blurRadius / blurIterations,
                    0, 0));
                Graphics.Blit(blurX, blurY, matBlur, 0);
            }
            if (isShdDX9)
            {
                // Each iteration blurs into blurX and then back into blurY. The first pass reads
                // ds or source, and later passes read the previous blurY, so after the loop blurY
                // holds the accumulated result.
                for (int i = 0; i < blurIterations; i++)
                {
                    //水平方向
                    matBlur.SetVector("_InvResolution", new Vector4(1f / screenSize.x * blurRadius / 4, 0, 0, 0));
                    if (i == 0)
                    {
                        if (downSample != 0)    //DownSacaleが1以上なら
                        {
                            Graphics.Blit(ds, blurX, matBlur, 0);
                        }
                        else
                        {
                            Graphics.Blit(source, blurX, matBlur, 0);
                        }
                    }
                    else
                    {
                        Graphics.Blit(blurY, blurX, matBlur, 0);
                    }

                    //垂直方向
                    matBlur.SetVector("_InvResolution", new Vector4(0, 1f / screenSize.y * blurRadius / 4, 0, 0));
                    Graphics.Blit(blurX, blurY, matBlur, 0);
                }
            }
            /**
             *  メインシェーダーに送るデータ
             **/
            mat.SetTexture("_BlurTex", blurY);
            mat.SetFloat("_Intensity", intensity);
            mat.SetFloat("_Threshold", threshold);
            mat.SetInt("_BlendMode", (int)blendMode);

            /**
             *  まとめ
             **/
            Graphics.Blit(source, dest, mat, 0);
        }

        RenderTexture CreateRenderTexture(Vector2 size, int depth, RenderTextureFormat rtf, 
            string name, FilterMode fm)
        {
            RenderTexture rt = new RenderTexture((int)size.x, (int)size.y, depth, rtf);
            rt.name = name;
            // The new texture is left as the active render target.
            RenderTexture.active = rt;
            rt.filterMode = fm;
            rt.hideFlags = HideFlags.DontSave;
            return rt;
        }

        RenderTexture CreateRenderTexture(Vector2 size, RenderTextureFormat rtf, string name, FilterMode fm)
        {
            // Uses a depth buffer of 0 bits.
            return CreateRenderTexture(size, 0, rtf, name, fm);
        }

        void DestroyRenderTexture(ref RenderTexture rt)
        {
            if (rt)
            {
                rt.DiscardContents();
                // Deferred Destroy cannot be used in edit mode, so the editor destroys
                // immediately.
                if (Application.isEditor)
                {
                    DestroyImmediate(rt);
                }
                else
                {
                    Destroy(rt);
                }
                // rt is a ref parameter, so this clears the field itself and makes repeated
                // DestroyAllRenderTexture calls harmless.
                rt = null;
            }
        }

        void DestroyAllRenderTexture()
        {
            DestroyRenderTexture(ref blurX);
            DestroyRenderTexture(ref blurY);
            DestroyRenderTexture(ref ds);
        }
    }
}
