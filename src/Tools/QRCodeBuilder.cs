using System.Collections.Generic;
using UnityEngine;
using ZXing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
using ZXing.Common;

using UnityEngine.UI;
/// <summary>
/// 二维码生成
/// </summary>
namespace Tools
{
    /// <summary>
    /// Fills the RawImage on the same object with a QR code of payUrl (the payment address it is
    /// given) on Start. That component must be present.
    /// </summary>
    public class QRCodeBuilder : MonoBehaviour
    {
        public string payUrl;
        private RawImage payRawImg;
        void Start()
        {
            payRawImg = GetComponent<RawImage>();
            GenerateQRCode(payUrl, 256, 256);
        }
        //生成二维码并显示到图片上
        void GenerateQRCode(string content, int width, int height)
        {
             
                 
            // The writer chooses the QR encoder from BarcodeFormat.QR_CODE in the encode call.
            var writer = new MultiFormatWriter();
            //这个方法是字符串转换为二维码中哪些参数的可选项
            System.Collections.Generic.Dictionary<EncodeHintType, object> hints
                = new System.Collections.Generic.Dictionary<EncodeHintType, object>();
            //这里是参数里面URL那些特殊定义
            hints.Add(EncodeHintType.CHARACTER_SET, "UTF-8");
            //设置二维码边的空度，非负数
            hints.Add(EncodeHintType.MARGIN, 1);
            //这里是纠错等级
            hints.Add(EncodeHintType.ERROR_CORRECTION, ErrorCorrectionLevel.M);
            //开始真正的字符串转换，转换结果为 位矩阵
            BitMatrix bm = writer.encode(content,
            BarcodeFormat.QR_CODE, width, height, hints);
            //宽度点数
            int w = bm.Width;
            //长度点数
            int h = bm.Height;
            //图形
            Texture2D tex = new Texture2D(w, h);

            //遍历位矩阵，进行颜色填充
            for (int x = 0; x < h; x++)
            {
                for (int y = 0; y < w; y++)
                {
                    //为真 画成红色
                    if (bm[x, y] == true)
                    {
                        tex.SetPixel(y, x, Color.red);
                    }
                    else
                    { //否则画成白色
                        tex.SetPixel(y, x, Color.white);
                    }
                }
            }
            // Apply uploads the SetPixel changes; without it the RawImage shows the unchanged
            // texture.
            tex.Apply();

            payRawImg.texture = tex;
        }
         
    }
}
