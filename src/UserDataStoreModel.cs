/*
 * Turns one JSON record of stored user data into typed fields, parsing the nested JSON held in its
 * data string to get the item name.
 */
using UnityEngine;
using LitJson;

public class UserDataStoreModel {

	public string cover;

	public long cdt;

	public string data;

	public string name;

	public int id;

	public int type;

	public string modelName;

	/// <summary>
	/// Every value is parsed into locals before any field is assigned, so a missing key or a bad
	/// number leaves all fields at their defaults (null and zero) rather than half filled. The
	/// error is logged, not thrown.
	/// </summary>
	public UserDataStoreModel(JsonData jsonData) {
		try {
			string strCover = jsonData["cover"].ToString();

			long longCdt = long.Parse(jsonData["cdt"].ToString());

			string strData = jsonData["data"].ToString();

			string strName = jsonData["name"].ToString();

			int intId = int.Parse(jsonData["id"].ToString());

			int intType = int.Parse(jsonData["type"].ToString());

			// The data value is itself JSON text, so it is parsed a second time to read itemName
			// into modelName.
			JsonData dataJson = JsonMapper.ToObject(strData);

			string strItemName = dataJson["itemName"].ToString();

			cover = strCover;

			cdt = longCdt;

			data = strData;

			this.name = strName;

			id = intId;

			type = intType;

			modelName = strItemName;

		} catch (System.Exception error) {
			Debug.LogError("User Data Store Model Parse Json Error:" + error);
		}
	}
	
}
