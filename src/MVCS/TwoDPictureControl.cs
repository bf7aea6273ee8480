/*
 * Drives the 2D picture panel: imported images are recorded in the SQLite table and shown as list
 * entries, a slider zooms the background, and the framed region is captured from the screen as a
 * sprite and a file. Every view operation has two layouts chosen by PublicAttribute.changeScope,
 * with the ver-prefixed controls used when it is true. Import takes two steps:
 * SetBackground(string) stores a new path in nowpath, then LoadShowpicture loads it and adds a
 * list entry. Saving runs OnSavePictureClick for a file name, then ShotScreenCoroutine with that
 * name, which returns the sprite through its callback. ShowPanel holds the callback that
 * ReturnPanelShowBG invokes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS
{
	public class TwoDPictureControl
	{
		ControllerManager controller;

		//设置步值
		public const float stepValue = 0.5f;
		//当前图片项
		public PictureItem selectPictureItem;
		//回调函数
		Action<Sprite, string> callback;

		//设置上一次的大小
		private float lastValue;

		//上一张图片的地址
		string nowpath;

		/// <summary>
		/// Zoom range enforced by CheckValue; SetStatus also puts the slider at minSize.
		/// </summary>
		private float minSize = 0.1f;
		private float maxSize = 5f;

		/// <summary>
		/// List content transform searched by FindSameItem. It is set through GetTrans and is
		/// static, so all instances share it.
		/// </summary>
		public static Transform t1;

		//图片物体
		private GameObject pictureItemGo;

		public TwoDPictureControl() {
			controller = Singleton<ControllerManager>.Instance;
		}


		//打开导入界面的按钮
		public void openImportPanelCallback() {
			Debug.Log("打开导入面板回调");
			ToolUtils.OpenImageFile(SetBackground);
		}

	

		//通过滚轮或者键盘大小变动
		public void OnSizeChange(Slider slider_Size, float offset, Image img_Background, Image verimg_Background_0, PictureDrag2Size pictureDrag, PictureDrag2Size verpictureDrag)
		{
			// Each layout needs a sprite on its own background image before it can be zoomed.
			if ((!(PublicAttribute.changeScope)) && (!img_Background.sprite)) {
				UnityEngine.Debug.Log("can not select picture");
				return;
			}

			if ((PublicAttribute.changeScope) && (!(verimg_Background_0.sprite))) {
				UnityEngine.Debug.Log("can not select picture");
				return;
			}
			if (!PublicAttribute.changeScope) {
				// 获取当前值
				float size = pictureDrag.GetSize();
				// Only the slider is written here; clamping to the 0.1–5 range happens in
				// CheckValue inside SetBGSize.
				size += offset;

				slider_Size.value = size;
			}
			if (PublicAttribute.changeScope) {
				UnityEngine.Debug.Log("放大缩小");
				// The ver layout zooms in fifth-size steps, e.g. an offset of 0.5 becomes 0.1, so
				// a size of 1 goes to 1.1.
				offset = offset / 5;
				// 获取当前值
				float size = verpictureDrag.GetSize();
				size += offset;
				
				slider_Size.value = size;
			}
		}

		// 设置背景大小
		public void SetBGSize(float value ,PictureDrag2Size pictureDrag, PictureDrag2Size verpictureDrag, Transform mLimitHolder, Transform ver_mLimitHolder)
		{
			if (!PublicAttribute.changeScope) {
				// Clamps the value, e.g. 7 becomes 5 and 0.05 becomes 0.1.
				CheckValue(ref value);

				// 设置放大缩小
				pictureDrag.SetSize(value);
				// 向上滚轮会调用两次
				if (value < lastValue)
				{
					// ZoomOut runs only when the clamped value drops below the previous one.
					// lastValue is shared by both layouts.
					pictureDrag.ZoomOut(value);
				}

				//设置背景大小
				mLimitHolder.localScale = Vector3.one * value;
				lastValue = value;
			}
			if (PublicAttribute.changeScope) {
				CheckValue(ref value);
				// 设置放大缩小
				verpictureDrag.SetSize(value);
				// 向上滚轮会调用两次
				if (value < lastValue)
				{
					verpictureDrag.ZoomOut(value);
				}

				//设置背景大小
				ver_mLimitHolder.localScale = Vector3.one * value;
				lastValue = value;
			}
		}

		//重置原画缩放大小
		public void OnResetClick(Slider slider_Size, PictureDrag2Size pictureDrag, PictureDrag2Size verpictureDrag, Transform mLimitHolder, Transform ver_mLimitHolder)
		{
			if (!PublicAttribute.changeScope) {
				slider_Size.value = 1;
				
				pictureDrag.ResetPosition();
				
				mLimitHolder.localPosition = Vector3.zero;
			}
			if (PublicAttribute.changeScope) {
				slider_Size.value = 1;
				
				verpictureDrag.ResetPosition();
				
				ver_mLimitHolder.localPosition = Vector3.zero;
			}
		}

		//设置背景
		public void SetBackground(string picturePath)
		{
			try {
				// nowpath is set only for a new path, so LoadShowpicture skips a cancelled or repeated pick.
				nowpath = null;
				if (string.IsNullOrEmpty(picturePath)) {
					Debug.Log("picture path is empty");
					return;
				}
				
				//开启2D场景
				GameObjectExpansion.Show(controller.view.twoDPicturePanel.gameObject);
				
				// 判断该地址原画是否已存在
				if (IsSamePath(picturePath)) {
					Debug.Log("图片相同");
					// 将相同项放至最上面 调度背景
					var pictureItem = FindSameItem(picturePath);
					// FindSameItem returns null when the path is in the database but no list entry
					// matches. The resulting exception is swallowed by the empty catch, leaving
					// nowpath null.
					pictureItem.publicOnClick();
					
					return;
				}
				
				// 插入数据库数据
				controller.sqliteHelper.InsertPictureData(picturePath);
				// Set only after the insert, so LoadShowpicture looks up the newly stored row.
				nowpath = picturePath;
            }
            catch (Exception ) {
			}

		}

		public Transform GetTrans(Transform mContentTrans) {
			// Must run before FindSameItem, which reads t1.
			t1 = mContentTrans;
			return t1;
		}

		// 加载导入图片
		public void LoadShowpicture(TwoDPicturePanel twoDPicturePanel, Image img_Background, Image verimg_Background_0, Slider slider_Size,PictureDrag2Size pictureDrag, PictureDrag2Size verpictureDrag, Transform mLimitHolder, Transform ver_mLimitHolder, Image img_Picture, Image verimg_Picture, Image img_Holder , Transform mContentTrans, GameObject pictureItemGo)
		{
			Debug.Log("导入图片"+ nowpath);
            // A null nowpath means no new pick has been made since the last SetBackground call.
            if (nowpath == null)
            {
				return;
            }
			// The delegate passed to the image loader resets the view, adds a list entry and fills
			// it from the last database row for nowpath.
			controller.imageLoader.LoadImage(nowpath, img_Background, verimg_Background_0,
				delegate
				{
					onSelectCallback(slider_Size, pictureDrag, verpictureDrag, mLimitHolder, ver_mLimitHolder, img_Picture, verimg_Picture, img_Holder, img_Background, verimg_Background_0);
					PictureItem pictureItem = GeneratePictureItem(mContentTrans, pictureItemGo);
					selectPictureItem = pictureItem;
					//将刚创建的字节点设置为第一个节点
					pictureItem.transform.SetSiblingIndex(1);
					
					// Only source_path is set before the lookup, which receives the record by ref.
					DB_UserDataPicture pictureData = new DB_UserDataPicture();
					pictureData.source_path = nowpath;

					controller.sqliteHelper.SelectLastPictureData(ref pictureData);
					pictureItem.LoadPicture(pictureData);
                    Debug.Log("111"+img_Background.sprite);
					// The entry shows the sprite the loader placed in img_Background.
					pictureItem.SetSprite(img_Background.sprite);
					// Set after SetStatus moved the slider to minSize, so the view ends at scale
					// 1.
					slider_Size.value = 1;
				}, true);
        }

		//通过源地址查找相同的
		public PictureItem FindSameItem(string desPath)
		{
			// Linear search of t1's children, each of which is expected to carry a PictureItem.
			// Returns the first match, or null if none matches.
			for (int i = 0; i < t1.childCount; i++) {
				var pictureItem = t1.GetChild(i).GetComponent<PictureItem>();
				var sourcepath = pictureItem.GetSourcePath();
				if (sourcepath == desPath) {
					return pictureItem;
				}
			}
			return null;
		}

		//设置背景
		public void SetBackground(PictureItem pictureItem, Sprite sprite, Image img_Background, Image verimg_Background_0, Image verimg_Background_01,Slider slider_Size,PictureDrag2Size pictureDrag, PictureDrag2Size verpictureDrag, Transform mLimitHolder, Transform ver_mLimitHolder, Image img_Picture, Image verimg_Picture, Image img_Holder)
		{
			//记录当前的pictureitem
			selectPictureItem = pictureItem;

			//开启
			onSelectCallback(slider_Size, pictureDrag, verpictureDrag, mLimitHolder, ver_mLimitHolder, img_Picture, verimg_Picture, img_Holder, img_Background, verimg_Background_0);

			//设置图片
			img_Background.sprite = sprite;

			//还原大小
			slider_Size.value = 1;
		}

		//选择器回调
		public void onSelectCallback(Slider slider_Size, PictureDrag2Size pictureDrag, PictureDrag2Size verpictureDrag, Transform mLimitHolder, Transform ver_mLimitHolder, Image img_Picture, Image verimg_Picture, Image img_Holder, Image img_Background, Image verimg_Background_0)
		{
			// Resets zoom and position first, then switches to the loaded-picture display.
			OnResetClick(slider_Size, pictureDrag, verpictureDrag, mLimitHolder, ver_mLimitHolder);
			SetStatus(true, Color.white, slider_Size, img_Picture, verimg_Picture, img_Holder, img_Background, verimg_Background_0);
		}


		//设置编辑器状态
		public void SetStatus(bool status, Color color, Slider slider_Size, Image img_Picture, Image verimg_Picture, Image img_Holder, Image img_Background_0, Image verimg_Background_0)
		{
			// Puts the slider at the lowest zoom; callers set it back to 1 afterwards.
			slider_Size.value = minSize;
			// Background images follow status and the picture images take the opposite, so true
			// shows both backgrounds and hides img_Picture and verimg_Picture.
			verimg_Background_0.enabled = status;
			img_Background_0.enabled = status;
			img_Picture.enabled = !status;
			//显示编辑的拖拽状态
			verimg_Picture.enabled = !status;
			//显示完整原画
			img_Holder.enabled = status;
			//显示背景
			img_Holder.color = color;
		}

		// 范围检查
		public void CheckValue(ref float value)
		{
			if (value > maxSize) {
				value = maxSize;
			}
			else if (value < minSize) {
				value = minSize;
			}
		}

		// 获取用户相关的所有信息
		//图片列表，背景
		public void GetUserData(Transform mContentTrans, GameObject pictureItemGo)
		{
			Debug.Log("加载历史数据");
			// One list entry is created per row, in the order the query returns them.
			List<DB_UserDataPicture> list = new List<DB_UserDataPicture>();
			
			// 从表里查询相关数据
			controller.sqliteHelper.SelectFullPictureData(list);
			//通过pictureDataItem创建可点击的图片
			list.ForEach(delegate(DB_UserDataPicture pictureData)
			{
				PictureItem pictureItem = GeneratePictureItem(mContentTrans, pictureItemGo);
				pictureItem.LoadPicture(pictureData);
			});
		}

		// 创建picture控制器
		public  PictureItem GeneratePictureItem(Transform mContentTrans, GameObject pictureItemGo)
		{
			// Clones the template. SetParent with false keeps its local layout values under the
			// list content.
			GameObject pictureGo = UnityEngine.Object.Instantiate(pictureItemGo);
			GameObjectExpansion.Show(pictureGo);
			pictureGo.transform.SetParent(mContentTrans, false);
			PictureItem pictureItem = pictureGo.GetComponent<PictureItem>();
			// Adds PictureItem when the template lacks it, so the return value is never null.
			if (!pictureItem) {
				pictureItem = pictureGo.gameObject.AddComponent<PictureItem>();
			}
			pictureItem.InitData(controller.view.twoDPicturePanel);
			return pictureItem;
		}

		//判断当前的图片源地址是否已重复
		public bool IsSamePath(string picturePath)
		{
			Debug.Log(picturePath);
			
			// Any stored row with this source path counts as a duplicate.
			return !(controller.sqliteHelper.GetSourcePathCount(picturePath) == 0);
		}

		 /// <summary>
		 /// 保存数据
		 /// </summary>
		 /// <returns></returns>
		 public string OnSavePictureClick(Image img_Background, Image verimg_Background_0, Image img_Picture1, Action<Sprite, string> callback)
		 {
			if (!PublicAttribute.changeScope)
			{
				
				// With no background sprite there is nothing to capture, and the empty name makes
				// ShotScreenCoroutine pass null to its callback.
				if (!img_Background.sprite)
				 {
					 Debug.Log("img_Background.sprite:" + img_Background.sprite);
					 Debug.Log("selectPictureItem:" + selectPictureItem);
					 
					 return string.Empty;
				 }
				 //如果用户没有插入新的图片信息
				 //1.插入数据库
				 //2.缓存
				 //3.回退纳入管理
				 //如果用户已选取数据库的图片信息
				 //直接调度
				 //判断用户是否点击调度按钮
				 if (!selectPictureItem)
				 {
					 Debug.Log("直接通过背景调度");
					 // Without a selected list entry, only a name of the form
					 // source_2d_path_<timestamp>.jpg is made and no database row changes.
					 return "source_2d_path_" + TimeStamp.GetTimeStame() + ".jpg";
				 }

				 Debug.Log("callback" + callback);
				 //序列化
				 string imgName = "source_2d_path_" + TimeStamp.GetTimeStame() + ".jpg";
				 // 设置图片地址
				 selectPictureItem.setPathName(imgName);
				 // 更新数据库
				 selectPictureItem.UpdateData();

				 return imgName;
			}
			if (PublicAttribute.changeScope)
            {

				// Same steps as the other layout, checked against the ver background.
				if (!verimg_Background_0.sprite)
				{
					Debug.Log("img_Background.sprite:" + verimg_Background_0.sprite);
					Debug.Log("selectPictureItem:" + selectPictureItem);

					return string.Empty;
				}
				//如果用户没有插入新的图片信息
				//1.插入数据库
				//2.缓存
				//3.回退纳入管理
				//如果用户已选取数据库的图片信息
				//直接调度
				//判断用户是否点击调度按钮
				if (!selectPictureItem)
				{
					Debug.Log("直接通过背景调度");
					return "source_2d_path_" + TimeStamp.GetTimeStame() + ".jpg";
				}

				Debug.Log("callback" + callback);
				//序列化
				string imgName = "source_2d_path_" + TimeStamp.GetTimeStame() + ".jpg";
				// 设置图片地址
				selectPictureItem.setPathName(imgName);
				// 更新数据库
				selectPictureItem.UpdateData();

				return imgName;
			}
			 return string.Empty;
		}

		// 关闭面板
		 public void closePanel()
		 {
			// Dropping the callback means ReturnPanelShowBG needs ShowPanel to run again first.
			if (callback != null)
            {
				callback = null;
            }
			 //关闭场景
			 GameObjectExpansion.Hide(controller.view.twoDPicturePanel.gameObject);
		 }


		// 启动调度背景面板
		 public void ShowPanel(Action<Sprite, string> callback)
		 {
			 //启动2D系统
			GameObjectExpansion.Show(controller.view.twoDPicturePanel.gameObject);
			 // Replaces any earlier callback, so only the latest caller is served.
			 if (this.callback != null)
             {
				 this.callback = null;
             }
			this.callback = callback;
		 }


		 //调度背景显示
		 public void ReturnPanelShowBG(Sprite sprite, string name)
         {
			// Needs a callback set by ShowPanel, since closePanel sets it back to null.
			callback(sprite, name);
         }

		//背景大小
		public IEnumerator ShotScreenCoroutine(RectTransform cameraParent, RectTransform rectTransform, string fileName , Action<Sprite> callback)
        {
            // An empty name skips the capture and reports null to the callback.
            if (!PublicAttribute.changeScope)
            {
				if (fileName.Equals(string.Empty))
				{
					Debug.Log("空");
					if (callback != null)
						callback(null);
					yield return new WaitForEndOfFrame();
				}
				else
				{
					// 相机的专属区域
					Transform LeftBottomTrans = cameraParent.Find("LeftBottom");
					// 左下角坐标
					Transform rightTopTrans = cameraParent.Find("RightTop");
					// 右上角坐标
					int width = (int)Mathf.Abs(rightTopTrans.position.x - LeftBottomTrans.position.x);
					// Marker distances in screen units, truncated, e.g. x of 100.7 and 400.2 give
					// width 299, and y of 50.2 and 350.9 give height 300.
					int height = (int)Mathf.Abs(rightTopTrans.position.y - LeftBottomTrans.position.y);
					// Screen pixels are complete only at the end of the frame, so ReadPixels waits
					// for it.
					yield return new WaitForEndOfFrame();
					//读取像素
					Texture2D texture =
						new Texture2D(width, height,  TextureFormat.RGB24, true);
					// 创建 Texture2D
					texture.ReadPixels(
						new Rect(LeftBottomTrans.position.x, LeftBottomTrans.position.y, width, height),
						0, 0, false);
					// 读取屏幕像素信息并存储为纹理数据，
					// 参数1：两个点定位一个矩形，
					texture.Apply();
					
					// Centre-pivot sprite covering the whole captured texture.
					Sprite sprite = CreateSprite(texture);
					sprite.name = fileName;


					byte[] bytes = texture.EncodeToJPG();
					var filePath = "";
					if (PublicAttribute.isShotAES)
					{
						// Encrypted path: the JPEG bytes go to QuickPictureAes as Base64 and are
						// saved with a .tds extension.
						string base64Str = Convert.ToBase64String(bytes);
						// Drops everything from the first dot onwards, e.g. source_2d_path_123.jpg
						// becomes source_2d_path_123.
						string newFileName = fileName.Split('.')[0];
						filePath =
							Constant.CATCHPATH_CAPTURE + newFileName + ".tds";
						if (!FileUtils.IsFolderExist(Constant.CATCHPATH_CAPTURE))
						{
							FileUtils.CreateFolder(Constant.CATCHPATH_CAPTURE);
						}

						// 采用加密的方式
						QuickPictureAes.ShotPicAESEncrypts(base64Str, filePath, null);
						Debug.Log("写入成功");
					}
					else
					{
						string newFileName = fileName.Split('.')[0];
						filePath =
							Constant.CATCHPATH_CAPTURE + newFileName + ".jpg";
						// Plain path writes the JPEG directly; the file is written whether or not
						// a callback is given.
						FileUtils.CreateFolder(Constant.CATCHPATH_CAPTURE);
						File.WriteAllBytes(filePath, bytes);
						Debug.Log("写入成功");
					}

					Debug.Log("不为空" + callback);
					// 调度回调
					if (callback != null)
					{
						Debug.Log("callback不为空" + sprite.name + "大小：" + sprite.texture.width);
						// Static fields keep the last captured background and its name on
						// TwoDBGControl.
						TwoDBGControl.nowSprite = sprite;
						TwoDBGControl.spritePath = fileName;
						controller.twoDBGControl.SaveBgPanelCache(TwoDBGControl.spritePath);
						callback(sprite);
					}
				}
			}
            if(PublicAttribute.changeScope)
            {
				if (fileName.Equals(string.Empty))
				{
					Debug.Log("空");
					if (callback != null)
						callback(null);
					yield return new WaitForEndOfFrame();
				}
				else
				{
					// Called before the end-of-frame wait, so its change is part of the captured
					// pixels.
					controller.view.twoDPicturePanel.SetImgColor();
					// 相机的专属区域
					Transform LeftBottomTrans = rectTransform.parent.Find("LimitLeftTopPoint");
					// 左下角坐标
					Transform rightTopTrans = rectTransform.parent.Find("LimitRightBottomPoint");
					// 右上角坐标
					int width = (int)Mathf.Abs(rightTopTrans.position.x - LeftBottomTrans.position.x);
					int height = (int)Mathf.Abs(rightTopTrans.position.y - LeftBottomTrans.position.y);
					// These markers are top-left and bottom-right, so ReadPixels below takes the
					// smaller x and y as the rectangle's lower-left corner.
					yield return new WaitForEndOfFrame();
					//读取像素
					Texture2D texture =
						new Texture2D(width, height, TextureFormat.RGB24, true);
					// 创建 Texture2D
					texture.ReadPixels(
						new Rect(Mathf.Min(LeftBottomTrans.position.x, rightTopTrans.position.x), Mathf.Min(LeftBottomTrans.position.y, rightTopTrans.position.y), width, height),
						0, 0, false);
					// 读取屏幕像素信息并存储为纹理数据，
					// 参数1：两个点定位一个矩形，
					texture.Apply();

					Sprite sprite = CreateSprite(texture);
					sprite.name = fileName;


					byte[] bytes = texture.EncodeToJPG();
					var filePath = "";
					if (PublicAttribute.isShotAES)
					{
						string base64Str = Convert.ToBase64String(bytes);
						string newFileName = fileName.Split('.')[0];
						filePath =
							Constant.CATCHPATH_CAPTURE + newFileName + ".tds";
						if (!FileUtils.IsFolderExist(Constant.CATCHPATH_CAPTURE))
						{
							FileUtils.CreateFolder(Constant.CATCHPATH_CAPTURE);
						}

						// 采用加密的方式
						QuickPictureAes.ShotPicAESEncrypts(base64Str, filePath, null);
					}
					else
					{
						string newFileName = fileName.Split('.')[0];
						filePath =
							Constant.CATCHPATH_CAPTURE + newFileName + ".jpg";
						FileUtils.CreateFolder(Constant.CATCHPATH_CAPTURE);
						File.WriteAllBytes(filePath, bytes);
					}

					Debug.Log("不为空" + callback);
					// 调度回调
					if (callback != null)
					{
						Debug.Log("callback不为空" + sprite.name + "大小：" + sprite.texture.width);
						TwoDBGControl.nowSprite = sprite;
						TwoDBGControl.spritePath = fileName;
						controller.twoDBGControl.SaveBgPanelCache(TwoDBGControl.spritePath);
						callback(sprite);
					}
				}
			}
         }

		/// <summary>
		/// 创建一个Sprite
		/// </summary>
		/// <param name="texture"></param>
		/// <returns></returns>
		public static Sprite CreateSprite(Texture2D texture)
		{
			// A null texture yields null instead of a sprite.
			return texture ? Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f)) : null;
		}
	}
}
