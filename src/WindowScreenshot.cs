/*
 * Saves PNG thumbnails under a CatchFile folder next to the project's data folder. On Start it
 * shows one animator and steps an integer parameter through a range, taking one screenshot per
 * value. Other methods take a screenshot of each item prefab in turn, recapture the active items
 * when D is pressed, show saved pictures, and move this transform in front of a target. Each step
 * is scheduled from the previous one through coroutine delays.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.IO;

public class WindowScreenshot : MonoBehaviour 
{	
	
	public bool isNan;
	public bool isFace;
	public Animator nv;
	public Animator nan;

	public bool isMotion = false;
	private string path;
	private Transform screenshot;
	public Image image;
	private List<string> pathList = new List<string>();
	public int maxNumber = 30;
	public int minNumber = 1;

	void Start () 
	{
		MotionScreenshot ();
	}

	private void MotionScreenshot()
	{
		path = Application.dataPath + "/../CatchFile/AB_Package/MotinPicture/";
		if (!Directory.Exists (path)) 
		{
			Directory.CreateDirectory (path);
		}

		// isNan selects the nan animator with positive values. Otherwise nv is used with negated
		// values, and the sign later decides which animator receives each value.
		if (isNan) 
		{
			nv.gameObject.SetActive (false);
			nan.gameObject.SetActive (true);
			MotionScreenshot (minNumber);
			
		} 
		else 
		{
			nan.gameObject.SetActive (false);
			nv.gameObject.SetActive (true);
			MotionScreenshot (minNumber*-1);
		}
	}

	/// <summary>
	/// Sets "face" or "status", depending on isFace, then waits 1 s and saves "&lt;value&gt;.png".
	/// After another 0.5 s it steps one further from zero and repeats while |value| &lt; maxNumber.
	/// With minNumber 1 and maxNumber 30 this writes 1.png to 29.png, or -1.png to -29.png.
	/// </summary>
	private void MotionScreenshot(int value)
	{
		Debug.Log (value);
		if (isFace) 
		{
			if (value < 0) 
			{
				nv.SetInteger ("face", value);
			} 
			else
			{
				nan.SetInteger ("face", value);
			}
		} 
		else 
		{
			if (value < 0) 
			{
				nv.SetInteger ("status", value);
			} 
			else
			{
				nan.SetInteger ("status", value);
			}
		}

        

        DelayedTime (1f, () => 
		{
			Application.CaptureScreenshot (path + value + ".png");
			DelayedTime (0.5f, () => 
			{
				if(value<0)
				{
					value --;
					if(value>(maxNumber*-1)) 
					{
						MotionScreenshot (value);
					} 
				}
				else 
				{
					value ++;
					if(value<maxNumber) 
					{
						MotionScreenshot (value);
					} 
				}

			});
					
		});

	}


	private void GetScreenshot()
	{
		path = Application.dataPath + "/../CatchFile/AB_Package/Picture/";
		string[] tempsStrings = Directory.GetFiles (path);
		foreach (string item in tempsStrings) 
		{
			Image tempImage = Instantiate<Image> (image);
			// Assigning parent directly keeps the clone's world position.
			tempImage.transform.parent = image.transform.parent;
			tempImage.gameObject.SetActive (true);
			AsyncImageLoader.shareInstance().loadImageCached(this, "file:///" + item , tempImage,null,null);
		}

	}

	private void Screenshot()
	{
		screenshot = GameObject.Find ("WindowScreenshot").transform;
		path = Application.dataPath + "/../CatchFile/AB_Package/Picture/";
		if (!Directory.Exists (path)) 
		{
			Directory.CreateDirectory (path);
		}
		// Collects every .prefab file here so that each one can be loaded by name through
		// Resources.
		string dirPath = Application.dataPath+"/Resources/Prefabs/Item/";
		string[] tempsStrings = Directory.GetFiles (dirPath);
		foreach (string item in tempsStrings) 
		{
			if (Path.GetExtension (item) == ".prefab") 
			{
				pathList.Add (item);
			}
		}
		if (isMotion) 
		{
			DelayedTime (1f, () => 
			{
				Screenshot (0);
			});
		}
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.D)) 
		{
			HandScreenshot ();
		}
	}

	private void HandScreenshot()
	{
		if (screenshot == null) 
		{
			return;
		}
		for (int i = 0; i < screenshot.childCount;i++) 
		{
			if (screenshot.GetChild (i).gameObject.activeInHierarchy) 
			{
				// Names are cut at the first '(', so "Chair(Clone)" saves as Chair.png and
				// replaces any earlier file with that name.
				string name = screenshot.GetChild (i).name.Split ('(')[0];
				Debug.Log (name);
				string temp = path + name +".png";
				if (File.Exists (temp)) 
				{
					File.Delete (temp);
				}
				Application.CaptureScreenshot (temp);
			}
		}
	}

	/// <summary>
	/// Loads the prefab at index value, where ".../Chair.prefab" gives "Chair", and takes a
	/// screenshot. After 1 s it hides that instance, without destroying it, and moves on to the
	/// next index.
	/// </summary>
	private void Screenshot(int value)
	{
		string itemPath = pathList [value];
		string name = null;
		name = itemPath.Split ('/') [itemPath.Split ('/').Length - 1].Split ('.') [0];
		GameObject go = Instantiate (Resources.Load ("Prefabs/Item/" + name)) as GameObject;
		go.SetActive (true);
		go.transform.position = new Vector3 (0, 0, 0);
		go.transform.parent = screenshot;
		Application.CaptureScreenshot (path + name + ".png");
		DelayedTime (1f, () => 
		{
			value ++;
			if(value<pathList.Count)
			{
				Screenshot(value);
			}
			go.SetActive(false);
		});
	}

	public void Focusing(GameObject targetGo)
	{
		if (!targetGo)
			return;
		// Puts this transform 3 units along the target's forward axis and 1.6 units higher, facing
		// back toward the target. The 0.01 s tween makes the move almost instant.
		transform.localRotation = Quaternion.LookRotation (-targetGo.transform.forward);
		Vector3 newPosition = targetGo.transform.position;
		newPosition += targetGo.transform.forward * 3;
		newPosition.y += 1.6f;
		transform.DOMove(newPosition, 0.01f).SetAutoKill (true);
	}

	//延时器
	private void DelayedTime(float time, Action action)
	{
		StartCoroutine (Delayed (time, action));
	}

	/// <summary>
	/// Waits the given time and then runs the action, skipping it when it is null.
	/// </summary>
	IEnumerator Delayed(float time,Action action)
	{
		yield return new WaitForSeconds (time);
		if (action != null) 
		{
			action ();
		}
	}
}
