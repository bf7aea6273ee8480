/*
 * Drags the object along the ground plane. The mouse is unprojected at the object's depth along
 * the camera's forward axis, and only x and z are applied.
 */
using UnityEngine;
public class ItemDrag : MonoBehaviour {
	void OnMouseDrag()
	{
		Vector3 zuobiao;
		Vector3 dir = this.transform.position - Camera.main.transform.position;//两点间的距离
		float result = Vector3.Dot(dir, Camera.main.transform.forward);//角度转换
		zuobiao=new Vector3(Input.mousePosition.x,Input.mousePosition.y,result);
		Vector3 posz=Camera.main.ScreenToWorldPoint(zuobiao);//世界坐标
		this.transform.position = new Vector3(posz.x, this.transform.position.y, posz.z);//设置为两点z值距离，y不变改变x,z的位置
		
	}
}
