/*
 * Wraps a QESqlit3Utils helper in a Unity component that creates, reads and writes the app's
 * SQLite tables. The helper is built from two connection strings: a master database and a user
 * database. Init must run before any data method, since it builds mSql and creates the tables.
 * Writes build SQL fragments as plain strings: where clauses such as "ID=12" and assignments such
 * as "'status'=1", with text values passed through EscapeSql first. Reads walk a SqliteDataReader,
 * turn each row into a bean and close the reader, and most hand the result to a callback before
 * returning. Per-user table names are built from Constant.USER_ID on first use and then cached in
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

/// <summary>
/// Being a MonoBehaviour, it sits on a GameObject, but nothing here opens a database or creates a
/// table until Init is called.
/// </summary>
public class QESQLite : MonoBehaviour
{
	/// <summary>
	/// Null until Init assigns it. OnCloseDb checks for null, but every data method calls it
	/// directly and so needs Init to have run.
	/// </summary>
	private QESqlit3Utils mSql;

	/// <summary>
	/// Cached table names start empty and are filled by their getters on first use. After that they
	/// stay fixed for this component's life, even if Constant.USER_ID changes later.
	/// </summary>
	private string sigPictureTable = string.Empty;

	private string projectTable = string.Empty;

	private string storyboardTable = string.Empty;

	private string userdataPicTable = string.Empty;

	/// <summary>
	/// Set by GetUserdataResourceName, whose first call also runs mSql.SetTableName().
	/// </summary>
	private string userdataResource = string.Empty;

	private string userdataPointsexport = string.Empty;

	public void Init()
	{
		// GetDbPath turns each file name into a "data source=" connection string. Resource rows
		// are later written through InsertMasterData and the per-user tables through
		// InsertUserData.
		mSql = new QESqlit3Utils(GetDbPath("master_v1.0.db"), GetDbPath("user_v1.0.db"));
		// Tables are created in this fixed order on every Init. CreateActionTable is not among
		// them, so the action selects rely on that table being made elsewhere.
		CreateProjectTable();
		CreateSigPictureTable();
		CreateStoryboardTable();
		CreateAnimatorCustom();
		CreateWallCustom();
		CreateTableUserPicture();
		ResourceDownloadTable();
		ResourcePointsexport();
	}

	public void CreateSigPictureTable()
	{
		// The helper returns a reader even for table creation, so it is closed at once.
		SqliteDataReader dataReader = mSql.CreateSigPictureTable(GetSigPictureTableName());
		dataReader.Close();
	}

	public void InsertDataToSigPicture(DB_SigPictrureBean sigPicture)
	{
		// The 20 names must line up by position with the values from sigPicture.GetData(). As
		// UpdateDataToSigPicture shows, reserved1 to reserved4 hold the filter path, amplitude,
		// mirror text and filter parameter.
		string[] field = new string[20]
		{
			"project_ID",
			"3d_shot_path",
			"3d_sence_path",
			"create_time",
			"create_user",
			"update_time",
			"status",
			"scene_ID",
			"scene_name",
			"weight",
			"islink",
			"dimension",
			"dispatch",
			"movement",
			"dialogue",
			"time",
			"reserved1",
			"reserved2",
			"reserved3",
			"reserved4"
		};
		SqliteDataReader dataReader = mSql.InsertUserData(GetSigPictureTableName(), field, sigPicture.GetData());
		// The new key is read back only when the insert reports affected rows. It is taken as the
		// table's largest ID, so the row just added must have received the highest ID.
		if (dataReader.RecordsAffected > 0)
		{
			dataReader = mSql.SelectMAXIDTableData(GetSigPictureTableName());
			while (dataReader.Read())
			{
				// Writes the key into the caller's bean, so callers such as CopyDataToSigPicture
				// see the stored row's ID afterwards.
				sigPicture.id = (long)dataReader["ID_MAX"];
			}
		}
		dataReader.Close();
	}

	public void UpdateDataToSigPicture(DB_SigPictrureBean sigPicture)
	{
		string[] wheres = new string[1]
		{
			"ID=" + sigPicture.id
		};
		// 18 assignments, so scene_name and dimension from the insert list keep their stored
		// values. project_ID, status and scene_ID go in as bare numbers, while weight and islink
		// are quoted. Text fields go through EscapeSql, and a null text becomes an empty ''
		// literal.
		string[] fields = new string[18]
		{
			"'project_ID'=" + sigPicture.project_id,
			"'3d_shot_path'='" + EscapeSql(sigPicture.shot_path_3d) + "'",
			"'3d_sence_path'='" + EscapeSql(sigPicture.scene_path_3d) + "'",
			"'create_time'='" + EscapeSql(sigPicture.create_time) + "'",
			"'create_user'='" + EscapeSql(sigPicture.create_user) + "'",
			"'update_time'='" + EscapeSql(sigPicture.update_time) + "'",
			"'status'=" + sigPicture.status,
			"'scene_ID'=" + sigPicture.scene_ID,
			"'weight'='" + sigPicture.weight + "'",
			"'islink'='" + sigPicture.isLink + "'",
			"'dispatch'='" + EscapeSql(sigPicture.dispatch) + "'",
			"'movement'='" + EscapeSql(sigPicture.movement) + "'",
			"'dialogue'='" + EscapeSql(sigPicture.dialogue) + "'",
			"'time'='" + EscapeSql(sigPicture.time) + "'",
			"'reserved1'='" + EscapeSql(sigPicture.filter_path_3d) + "'",
			"'reserved2'='" + EscapeSql(sigPicture.amplitude) + "'",
			"'reserved3'='" + EscapeSql(sigPicture.mirrorText) + "'",
			"'reserved4'='" + EscapeSql(sigPicture.fiterParameter) + "'"
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	public void CopyDataToSigPicture(long id, Action<DB_SigPictrureBean> callback)
	{
		// id must name an existing row. A missing one returns null and the property access on the
		// next line throws.
		DB_SigPictrureBean dB_SigPictrureBean = SelectDataFromSigPictureById(id);
		// The helper gets the project and the source's weight before the copy is stored. The copy
		// then takes weight + 1: a source at weight 3 yields a copy at weight 4.
		SqliteDataReader dataReader = mSql.IncreaseSigPictureWeight(GetSigPictureTableName(), dB_SigPictrureBean.project_id, dB_SigPictrureBean.weight);
		dataReader.Close();
		dB_SigPictrureBean.weight++;
		// The copy always starts with islink 0, whatever the source held.
		dB_SigPictrureBean.isLink = 0;
		// Stored as a new row. The insert overwrites the bean's id with the new key, so the
		// callback receives the copy, not the original.
		InsertDataToSigPicture(dB_SigPictrureBean);
		if (callback != null)
		{
			callback(dB_SigPictrureBean);
		}
	}

	public void DecreaseSigPictureWeight(long projectId, int weight)
	{
		mSql.DecreaseSigPictureWeight(GetSigPictureTableName(), projectId, weight);
	}

	/// <summary>
	/// Same delete as DeleteSigPictureData, but takes the key from a bean.
	/// </summary>
	public void DelectDataFromSigPicture(DB_SigPictrureBean sigPicture)
	{
		string[] wheres = new string[1]
		{
			"ID=" + sigPicture.id
		};
		mSql.DeleteData(GetSigPictureTableName(), wheres);
	}

	public DB_SigPictrureBean SelectDataFromSigPictureById(long id)
	{
		DB_SigPictrureBean result = null;
		// SelectData takes parallel arrays: the columns to return, then the filter's column names,
		// operators and values, matched by index.
		SqliteDataReader dataReader = mSql.SelectData(GetSigPictureTableName(), new string[1]
		{
			"*"
		}, new string[1]
		{
			"ID"
		}, new string[1]
		{
			"="
		}, new string[1]
		{
			id.ToString()
		});
		// ID is the key, so at most one row is expected. The method returns null when the id has
		// none.
		while (dataReader.Read())
		{
			result = new DB_SigPictrureBean(dataReader);
		}
		dataReader.Close();
		return result;
	}

	public void DeleteSigPictureData(long id)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		mSql.DeleteData(GetSigPictureTableName(), wheres);
	}

	public string SelectStoryboardDataFromSigPictureById(long id)
	{
		string result = string.Empty;
		// Reads only the storyboard_editor column. Returns an empty string when the id has no row,
		// and the last row's value if there are several.
		SqliteDataReader dataReader = mSql.SelectData(GetSigPictureTableName(), new string[1]
		{
			"storyboard_editor"
		}, new string[1]
		{
			"ID"
		}, new string[1]
		{
			"="
		}, new string[1]
		{
			id.ToString()
		});
		while (dataReader.Read())
		{
			result = dataReader[0].ToString();
		}
		dataReader.Close();
		return result;
	}

	/// <summary>
	/// Which rows come back, and in what order, is decided by the helper's query. This method only
	/// maps rows to beans and gives an empty list when none match.
	/// </summary>
	public void SelectDataFromSigPictureByProjectId(long projectId, Action<List<DB_SigPictrureBean>> callback)
	{
		List<DB_SigPictrureBean> list = new List<DB_SigPictrureBean>();
		SqliteDataReader dataReader = mSql.SelectDataFromSigPictureByProjectId(GetSigPictureTableName(), projectId);
		while (dataReader.Read())
		{
			DB_SigPictrureBean item = new DB_SigPictrureBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	/// <summary>
	/// Differs from the method above only in which helper query it runs. An empty result still
	/// reaches the callback as an empty list.
	/// </summary>
	public void SelectDataFromSigPictureByProjectId2(long projectId, Action<List<DB_SigPictrureBean>> callback)
	{
		List<DB_SigPictrureBean> list = new List<DB_SigPictrureBean>();
		SqliteDataReader dataReader = mSql.SelectDataFromSigPictureByProjectId2(GetSigPictureTableName(), projectId);
		while (dataReader.Read())
		{
			DB_SigPictrureBean item = new DB_SigPictrureBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	/// <summary>
	/// Filters on scene_ID alone, so matching rows from every project in this user's table are
	/// returned.
	/// </summary>
	public void SelectDataFromSigPictureBySceneID(int sceneID, Action<List<DB_SigPictrureBean>> callback)
	{
		List<DB_SigPictrureBean> list = new List<DB_SigPictrureBean>();
		SqliteDataReader dataReader = mSql.SelectData(GetSigPictureTableName(), new string[1]
		{
			"*"
		}, new string[1]
		{
			"scene_ID"
		}, new string[1]
		{
			"="
		}, new string[1]
		{
			sceneID.ToString()
		});
		while (dataReader.Read())
		{
			DB_SigPictrureBean item = new DB_SigPictrureBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectDataFromSigPictureBySceneIDAndProjectID(long projectId, int sceneId, Action<List<DB_SigPictrureBean>> callback)
	{
		List<DB_SigPictrureBean> list = new List<DB_SigPictrureBean>();
		// Values follow the column order, scene first and then project, which is the reverse of
		// the parameter order.
		SqliteDataReader dataReader = mSql.SelectData(GetSigPictureTableName(), new string[1]
		{
			"*"
		}, new string[2]
		{
			"scene_ID",
			"project_ID"
		}, new string[2]
		{
			"=",
			"="
		}, new string[2]
		{
			sceneId.ToString(),
			projectId.ToString()
		});
		while (dataReader.Read())
		{
			DB_SigPictrureBean item = new DB_SigPictrureBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	/// <summary>
	/// projectId is an int here, unlike the long used by the other project queries.
	/// </summary>
	public void SelectDataFromSigPictureByProjectIDAndStatus(int projectId, int status, Action<List<DB_SigPictrureBean>> callback)
	{
		List<DB_SigPictrureBean> list = new List<DB_SigPictrureBean>();
		SqliteDataReader dataReader = mSql.SelectData(GetSigPictureTableName(), new string[1]
		{
			"*"
		}, new string[2]
		{
			"project_ID",
			"status"
		}, new string[2]
		{
			"=",
			"="
		}, new string[2]
		{
			projectId.ToString(),
			status.ToString()
		});
		while (dataReader.Read())
		{
			DB_SigPictrureBean item = new DB_SigPictrureBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	/// <summary>
	/// Same filter as SelectDataFromSigPictureByProjectIDAndStatus, with status fixed to "0".
	/// </summary>
	public void SelectDelectQuickPictureData(long projectId, Action<List<DB_SigPictrureBean>> callback)
	{
		SqliteDataReader dataReader = mSql.SelectData(GetSigPictureTableName(), new string[1]
		{
			"*"
		}, new string[2]
		{
			"project_ID",
			"status"
		}, new string[2]
		{
			"=",
			"="
		}, new string[2]
		{
			projectId.ToString(),
			"0"
		});
		List<DB_SigPictrureBean> list = new List<DB_SigPictrureBean>();
		while (dataReader.Read())
		{
			DB_SigPictrureBean item = new DB_SigPictrureBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectSigPictureOrderByWeight(long projectId, int sceneId, Action<List<DB_SigPictrureBean>> callback)
	{
		List<DB_SigPictrureBean> list = new List<DB_SigPictrureBean>();
		SqliteDataReader dataReader = mSql.SelectSigPictureOrderByWeight(GetSigPictureTableName(), projectId, sceneId);
		while (dataReader.Read())
		{
			DB_SigPictrureBean item = new DB_SigPictrureBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectProjectSigPictureOrderByweight(long projectId, Action<List<DB_SigPictrureBean>> callback)
	{
		List<DB_SigPictrureBean> list = new List<DB_SigPictrureBean>();
		// Calls the helper overload that takes no scene, so rows from every scene of the project
		// come back.
		SqliteDataReader dataReader = mSql.SelectSigPictureOrderByWeight(GetSigPictureTableName(), projectId);
		while (dataReader.Read())
		{
			DB_SigPictrureBean item = new DB_SigPictrureBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	/// <summary>
	/// Only the last row read reaches the callback, and null reaches it when no row matches.
	/// </summary>
	public void SelectDefaultScene(long projectId, int sceneId, Action<DB_SigPictrureBean> callback)
	{
		DB_SigPictrureBean dB_SigPictrureBean = null;
		SqliteDataReader dataReader = mSql.SelectData(GetSigPictureTableName(), new string[1]
		{
			"*"
		}, new string[3]
		{
			"project_ID",
			"scene_ID",
			"status"
		}, new string[3]
		{
			"=",
			"=",
			"+"
		}, new string[3]
		{
			projectId.ToString(),
			sceneId.ToString(),
			10.ToString()
		});
		while (dataReader.Read())
		{
			dB_SigPictrureBean = new DB_SigPictrureBean(dataReader);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(dB_SigPictrureBean);
		}
	}

	/// <summary>
	/// When several rows match, the last one read wins. The callback gets null when none match.
	/// </summary>
	public void SelectSigPictureSceenDataByProjectIDAndSceneIdAndStatus(long projectId, int sceneId, int status, Action<DB_SigPictrureBean> callback)
	{
		DB_SigPictrureBean dB_SigPictrureBean = null;
		SqliteDataReader dataReader = mSql.SelectData(GetSigPictureTableName(), new string[1]
		{
			"*"
		}, new string[3]
		{
			"project_ID",
			"scene_ID",
			"status"
		}, new string[3]
		{
			"=",
			"=",
			"="
		}, new string[3]
		{
			projectId.ToString(),
			sceneId.ToString(),
			status.ToString()
		});
		while (dataReader.Read())
		{
			dB_SigPictrureBean = new DB_SigPictrureBean(dataReader);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(dB_SigPictrureBean);
		}
	}

	/// <summary>
	/// reserved1 is the column holding the filter path (see UpdateDataToSigPicture).
	/// </summary>
	public void UpdateSigPicutreFilter(long id, string filter)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[1]
		{
			"'reserved1'='" + EscapeSql(filter) + "'"
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	public void UpdateSigPictureDispatch(long id, string dispatch)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[1]
		{
			"'dispatch'='" + EscapeSql(dispatch) + "'"
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	public void UpdataSigPictureFiterParameter(long id, string filterParameter)
	{
		// filterParameter must not be null, because its Length is read for this log line. The line
		// shows at most the first 150 characters.
		Debug.Log("filterParameter::" + ((filterParameter.Length > 150) ? filterParameter.Substring(0, 150) : filterParameter));
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[1]
		{
			"'reserved4'='" + EscapeSql(filterParameter) + "'"
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	/// <summary>
	/// reserved2 holds the amplitude text.
	/// </summary>
	public void UpdateSigPicutreAmplitude(long id, string amplitude)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[1]
		{
			"'reserved2'='" + EscapeSql(amplitude) + "'"
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	/// <summary>
	/// reserved3 holds the mirror text.
	/// </summary>
	public void UpdateSigPictureMirrorText(long id, string mirrorText)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[1]
		{
			"'reserved3'='" + EscapeSql(mirrorText) + "'"
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	/// <summary>
	/// Status goes in unquoted, as a number.
	/// </summary>
	public void UpdateSigPictureStatus(long id, int status)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[1]
		{
			"'status'=" + status
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	/// <summary>
	/// Sets status and weight in one update, both as bare numbers.
	/// </summary>
	public void UpdateSigPictureStatusAndWeight(long id, int status, int weight)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[2]
		{
			"'status'=" + status,
			"'weight'=" + weight
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	/// <summary>
	/// Bare number written to islink. CopyDataToSigPicture sets it to 0 on copies.
	/// </summary>
	public void UpdateLinkState(long id, int isLink)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[1]
		{
			"'islink'=" + isLink
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	public void UpdateWeightState(long id, int weight)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[1]
		{
			"'weight'=" + weight
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	/// <summary>
	/// Writes the weight_storyborad column, which is separate from the weight column read by
	/// GetMaxWeight.
	/// </summary>
	public void UpdateStoryboardWeightState(long id, int storyboard_weight)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[1]
		{
			"'weight_storyborad'=" + storyboard_weight
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	/// <summary>
	/// Both paths are written in a single update of the same row.
	/// </summary>
	public void UpdateSigPictureShotPathAndScenePath(long id, string shot_path_3d, string scene_path_3d)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[2]
		{
			"'3d_shot_path'='" + EscapeSql(shot_path_3d) + "'",
			"'3d_sence_path'='" + EscapeSql(scene_path_3d) + "'"
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	public void UpdateSigPictureShotPath(long id, string shot_path_3d)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		string[] fields = new string[1]
		{
			"'3d_shot_path'='" + EscapeSql(shot_path_3d) + "'"
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	/// <summary>
	/// Both rows are read before either is written. Writing first would make the second update copy
	/// the path that was just overwritten. Shot paths a and b become b and a. Both ids must exist,
	/// or the property access throws.
	/// </summary>
	public void ExChangeSigPictureShotPath(long id1, long id2)
	{
		DB_SigPictrureBean dB_SigPictrureBean = SelectDataFromSigPictureById(id1);
		DB_SigPictrureBean dB_SigPictrureBean2 = SelectDataFromSigPictureById(id2);
		UpdateSigPictureShotPath(id1, dB_SigPictrureBean2.shot_path_3d);
		UpdateSigPictureShotPath(id2, dB_SigPictrureBean.shot_path_3d);
	}

	/// <summary>
	/// Matched by project, scene and status rather than by ID, so every row meeting those
	/// conditions gets the new scene JSON.
	/// </summary>
	public void UpdateSigPictureSceneData(long projectId, int sceneId, int status, string sceneJson)
	{
		string[] wheres = new string[3]
		{
			"project_ID=" + projectId,
			"scene_ID=" + sceneId,
			"status=" + status
		};
		string[] fields = new string[1]
		{
			"'3d_sence_path'='" + EscapeSql(sceneJson) + "'"
		};
		mSql.UpdateData(GetSigPictureTableName(), fields, wheres);
	}

	/// <summary>
	/// Returns -1 when the scene has no rows (an empty MAX is NULL).
	/// </summary>
	public int GetMaxWeight(long projectId, int sceneId)
	{
		SqliteDataReader dataReader = mSql.SelectMAXWeightTableData(GetSigPictureTableName(), projectId, sceneId);
		int result = -1;
		// The loop stops at a NULL maximum, so the -1 default survives. Values are parsed from
		// their text form into an int.
		while (dataReader.Read() && !dataReader.IsDBNull(0))
		{
			result = int.Parse(dataReader[0].ToString());
		}
		dataReader.Close();
		return result;
	}

	public int GetMaxStoryboardWeight(long projectId, int sceneId)
	{
		// -1 when the project and scene have no storyboard weight, since the maximum over no rows
		// reads as NULL.
		SqliteDataReader dataReader = mSql.SelectMAXStoryboardWeightTableData(GetSigPictureTableName(), projectId, sceneId);
		int result = -1;
		while (dataReader.Read() && !dataReader.IsDBNull(0))
		{
			result = int.Parse(dataReader[0].ToString());
		}
		dataReader.Close();
		return result;
	}

	/// <summary>
	/// Returns -1 when the project has no storyboard weight yet.
	/// </summary>
	public int GetMaxStoryboardWeight(long projectId)
	{
		SqliteDataReader dataReader = mSql.SelectMAXStoryboardWeightTableData(GetSigPictureTableName(), projectId);
		int result = -1;
		while (dataReader.Read() && !dataReader.IsDBNull(0))
		{
			result = int.Parse(dataReader[0].ToString());
		}
		dataReader.Close();
		return result;
	}

	/// <summary>
	/// A NULL MAX, meaning the table is empty, maps to 0.
	/// </summary>
	public int GetMaxSceneId()
	{
		SqliteDataReader dataReader = mSql.SelectMAXSceneIdTableData(GetSigPictureTableName());
		if (!dataReader.Read() || dataReader.IsDBNull(0))
		{
			dataReader.Close();
			return 0;
		}
		// Convert.ToInt32 accepts whichever integer type the reader yields for this column.
		int maxSceneId = Convert.ToInt32(dataReader[0]);
		dataReader.Close();
		return maxSceneId;
	}

	public int GetMaxLinkByPid(long projectId)
	{
		int result = 0;
		// Reads the helper's varMax alias. Stays 0 when the project has no rows or the maximum is
		// NULL.
		SqliteDataReader dataReader = mSql.SelectMaxLink(GetSigPictureTableName(), projectId);
		while (dataReader.Read())
		{
			if (!dataReader.IsDBNull(dataReader.GetOrdinal("varMax")))
			{
				result = dataReader.GetInt32(dataReader.GetOrdinal("varMax"));
			}
		}
		dataReader.Close();
		return result;
	}

	public int getSigleDimension(long projectId, int sceneId)
	{
		int result = 0;
		// Returns the dimension of the last row read, or 0 when there is none. A NULL dimension
		// would make GetInt32 throw.
		SqliteDataReader dataReader = mSql.selectSigleDimension(GetSigPictureTableName(), projectId, sceneId);
		while (dataReader.Read())
		{
			result = dataReader.GetInt32(dataReader.GetOrdinal("dimension"));
		}
		dataReader.Close();
		return result;
	}

	public void CreateProjectTable()
	{
		// Any exception from table creation is swallowed, so Init goes on to create the remaining
		// tables even if this one fails.
		try
		{
			SqliteDataReader dataReader = mSql.CreateProjectTable(GetProjectTableName());
			dataReader.Close();
			return;
		}
		catch (Exception)
		{
			return;
		}
	}

	public void InsertDataToProjectTable(DB_ProjectBean projectBean)
	{
		// Nine names line up by position with projectBean.GetData(). No ID is given, and the new
		// key is not read back here; GetMaxProjectId or GetTableMaxId can fetch it.
		string[] field = new string[9]
		{
			"create_time",
			"create_user",
			"update_time",
			"status",
			"scene_name",
			"scene_id",
			"project_name",
			"project_patn",
			"isThis"
		};
		mSql.InsertUserData(GetProjectTableName(), field, projectBean.GetData());
	}

	/// <summary>
	/// Returns an empty string when no project has this ID.
	/// </summary>
	public string GetSceneNameFromProjectTable(long projectId)
	{
		string result = string.Empty;
		SqliteDataReader dataReader = mSql.SelectData(GetProjectTableName(), new string[1]
		{
			"*"
		}, new string[1]
		{
			"ID"
		}, new string[1]
		{
			"="
		}, new string[1]
		{
			projectId.ToString()
		});
		while (dataReader.Read())
		{
			result = dataReader.GetString(dataReader.GetOrdinal("scene_name"));
		}
		dataReader.Close();
		return result;
	}

	public void UpdateSceneMsgToProjectTable(long projectId, string sceneStr)
	{
		// Rewrites only scene_name for the given project.
		string[] wheres = new string[1]
		{
			"ID=" + projectId
		};
		string[] fields = new string[1]
		{
			"'scene_name'='" + EscapeSql(sceneStr) + "'"
		};
		mSql.UpdateData(GetProjectTableName(), fields, wheres);
	}

	public void UpdateStatusToProjectTable(long projectId, int status)
	{
		string[] wheres = new string[1]
		{
			"ID=" + projectId
		};
		string[] fields = new string[1]
		{
			"'status'=" + status
		};
		mSql.UpdateData(GetProjectTableName(), fields, wheres);
	}

	public void UpdateDataToProjectTable(DB_ProjectBean projectBean)
	{
		string[] wheres = new string[1]
		{
			"ID=" + projectBean.id
		};
		// Unlike the sig-picture update, status and scene_id are quoted here, and every text field
		// is escaped.
		string[] fields = new string[9]
		{
			"'create_time'='" + EscapeSql(projectBean.create_time) + "'",
			"'create_user'='" + EscapeSql(projectBean.create_user) + "'",
			"'update_time'='" + EscapeSql(projectBean.update_time) + "'",
			"'status'='" + projectBean.status + "'",
			"'scene_name'='" + EscapeSql(projectBean.scene_name) + "'",
			"'scene_id'='" + projectBean.scene_id + "'",
			"'project_name'='" + EscapeSql(projectBean.project_name) + "'",
			"'project_patn'='" + EscapeSql(projectBean.project_patn) + "'",
			"'isThis'='" + EscapeSql(projectBean.isThis) + "'"
		};
		mSql.UpdateData(GetProjectTableName(), fields, wheres);
	}

	/// <summary>
	/// The same bean is passed to action and returned. When several rows match, the last one fills
	/// it.
	/// </summary>
	public DB_ProjectBean SelectDataFromProjectTableById(long id, Action<DB_ProjectBean> action = null)
	{
		DB_ProjectBean dB_ProjectBean = null;
		SqliteDataReader dataReader = mSql.SelectData(GetProjectTableName(), new string[1]
		{
			"*"
		}, new string[1]
		{
			"ID"
		}, new string[1]
		{
			"="
		}, new string[1]
		{
			id.ToString()
		});
		while (dataReader.Read())
		{
			string create_time = dataReader.GetString(dataReader.GetOrdinal("create_time"));
			string create_user = dataReader.GetString(dataReader.GetOrdinal("create_user"));
			string update_time = dataReader.GetString(dataReader.GetOrdinal("update_time"));
			int status = dataReader.GetInt32(dataReader.GetOrdinal("status"));
			string scene_name = dataReader.GetString(dataReader.GetOrdinal("scene_name"));
			int scene_id = dataReader.GetInt32(dataReader.GetOrdinal("scene_id"));
			string project_name = dataReader.GetString(dataReader.GetOrdinal("project_name"));
			string project_patn = dataReader.GetString(dataReader.GetOrdinal("project_patn"));
			string isThis = dataReader.GetString(dataReader.GetOrdinal("isThis"));
			dB_ProjectBean = new DB_ProjectBean(create_time, create_user, update_time, status, scene_name, scene_id, project_name, project_patn, isThis);
		}
		// Runs even when no row was read, so a missing id leaves the bean null and this line
		// throws.
		dB_ProjectBean.id = id;
		dataReader.Close();
		if (action != null)
		{
			action(dB_ProjectBean);
		}
		return dB_ProjectBean;
	}

	public long GetTableMaxId()
	{
		// Parses through the helper result's string form, so any value that prints as a whole
		// number works.
		return long.Parse(mSql.GetTableMaxId(GetProjectTableName()).ToString());
	}

	/// <summary>
	/// The callback always gets a bean. It gets a fresh default bean when no project has this
	/// create_time, and otherwise the last match. ID is read as a 32-bit int.
	/// </summary>
	public void SelectDataTableTime(string time, Action<DB_ProjectBean> action = null)
	{
		DB_ProjectBean dB_ProjectBean = new DB_ProjectBean();
		SqliteDataReader dataReader = mSql.SelectData(GetProjectTableName(), new string[1]
		{
			"*"
		}, new string[1]
		{
			"create_time"
		}, new string[1]
		{
			"="
		}, new string[1]
		{
			time
		});
		while (dataReader.Read())
		{
			// Logs each matching ID as it is read.
			Debug.Log(dataReader.GetInt32(dataReader.GetOrdinal("ID")));
			dB_ProjectBean.id = dataReader.GetInt32(dataReader.GetOrdinal("ID"));
			dB_ProjectBean.create_time = dataReader.GetString(dataReader.GetOrdinal("create_time"));
			dB_ProjectBean.create_user = dataReader.GetString(dataReader.GetOrdinal("create_user"));
			dB_ProjectBean.update_time = dataReader.GetString(dataReader.GetOrdinal("update_time"));
			dB_ProjectBean.status = dataReader.GetInt32(dataReader.GetOrdinal("status"));
			dB_ProjectBean.scene_name = dataReader.GetString(dataReader.GetOrdinal("scene_name"));
			dB_ProjectBean.scene_id = dataReader.GetInt32(dataReader.GetOrdinal("scene_id"));
			dB_ProjectBean.project_name = dataReader.GetString(dataReader.GetOrdinal("project_name"));
			dB_ProjectBean.project_patn = dataReader.GetString(dataReader.GetOrdinal("project_patn"));
			dB_ProjectBean.isThis = dataReader.GetString(dataReader.GetOrdinal("isThis"));
		}
		if (action != null)
		{
			action(dB_ProjectBean);
		}
	}

	public void DelectDataToProjectTableById(long id)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		mSql.DeleteData(GetProjectTableName(), wheres);
	}

	public void SelectFullProjectTableData(Action<List<DB_ProjectBean>> callback)
	{
		// GetProjectTableName always returns at least its prefix, so this check passes. The
		// callback only runs inside it.
		if (!string.IsNullOrEmpty(GetProjectTableName()))
		{
			SqliteDataReader dataReader = mSql.SelectFullTableData(GetProjectTableName());
			List<DB_ProjectBean> list = new List<DB_ProjectBean>();
			while (dataReader.Read())
			{
				// This default bean is replaced by the full constructor below. Unlike
				// SelectDataFromProjectTableById, ID comes from the row itself.
				DB_ProjectBean dB_ProjectBean = new DB_ProjectBean();
				long id = dataReader.GetInt64(dataReader.GetOrdinal("ID"));
				string create_time = dataReader.GetString(dataReader.GetOrdinal("create_time"));
				string create_user = dataReader.GetString(dataReader.GetOrdinal("create_user"));
				string update_time = dataReader.GetString(dataReader.GetOrdinal("update_time"));
				int status = dataReader.GetInt32(dataReader.GetOrdinal("status"));
				string scene_name = dataReader.GetString(dataReader.GetOrdinal("scene_name"));
				int scene_id = dataReader.GetInt32(dataReader.GetOrdinal("scene_id"));
				string project_name = dataReader.GetString(dataReader.GetOrdinal("project_name"));
				string project_patn = dataReader.GetString(dataReader.GetOrdinal("project_patn"));
				string isThis = dataReader.GetString(dataReader.GetOrdinal("isThis"));
				dB_ProjectBean = new DB_ProjectBean(id, create_time, create_user, update_time, status, scene_name, scene_id, project_name, project_patn, isThis);
				list.Add(dB_ProjectBean);
			}
			dataReader.Close();
			if (callback != null)
			{
				callback(list);
			}
		}
	}

	public void UpdateProjectName(long projectId, string projectName)
	{
		string[] wheres = new string[1]
		{
			"ID=" + projectId
		};
		string[] fields = new string[1]
		{
			"'project_name'='" + EscapeSql(projectName) + "'"
		};
		mSql.UpdateData(GetProjectTableName(), fields, wheres);
	}

	public long GetMaxProjectId()
	{
		long result = 0L;
		// Returns 0 when the helper yields no rows. Otherwise it is the largest project key, for
		// example the one just made by InsertDataToProjectTable.
		SqliteDataReader dataReader = mSql.SelectMAXIDTableData(GetProjectTableName());
		while (dataReader.Read())
		{
			result = (long)dataReader["ID_MAX"];
		}
		dataReader.Close();
		return result;
	}

	public void InsertDataToResourceTable(DB_ResourceBean resourceBean)
	{
		// The same 18 columns, in the same order, as UserDataResourceInterposition. This one
		// writes into res_tab through InsertMasterData.
		string[] field = new string[18]
		{
			"resourceName",
			"resourceType",
			"resourcePath",
			"smallClass",
			"resourcePicturePath",
			"status",
			"data",
			"description",
			"customName",
			"weight",
			"reserved1",
			"sceneType",
			"smallSceneType",
			"assetTheme",
			"SceneIntroducePicturePathOne",
			"SceneIntroducePicturePathTwo",
			"SceneIntroducePicturePathThree",
			"SceneIntroduceText"
		};
		object[] data = resourceBean.GetData();
		mSql.InsertMasterData(GetResourceTableName(), field, data);
	}

	/// <summary>
	/// Returns the first row found, or null when there is none. The helper picks the table from
	/// prefabName alone.
	/// </summary>
	public DB_ResourceBean GetResourceName(string prefabName)
	{
		SqliteDataReader dataReader = mSql.GetDataResourceName(prefabName);
		while (dataReader.Read())
		{
			return new DB_ResourceBean(dataReader);
		}
		return null;
	}

	public void SelectOrderDataByResourceType(int resourceType, Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		// Every resource query here passes 1 as its last argument. What it selects is decided
		// inside the helper.
		SqliteDataReader dataReader = mSql.SelectOrderDataByResourceType(GetResourceTableName(), resourceType, 1);
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectOrderDataByResourceSceneType(int resourceType, int sceneType, int smallSceneType, Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		// Overload with a smaller scene type. The two-type version below calls the helper without
		// it.
		SqliteDataReader dataReader = mSql.SelectOrderDateByResourceSceneType(GetResourceTableName(), resourceType, sceneType, smallSceneType, 1);
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectOrderDataByResourceSceneType(int resourceType, int sceneType, Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		SqliteDataReader dataReader = mSql.SelectOrderDateByResourceSceneType(GetResourceTableName(), resourceType, sceneType, 1);
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectAllAssetDataByResourceTable(Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		SqliteDataReader dataReader = mSql.SelectAllOrderData(GetResourceTableName(), 1);
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectAllUserResourceTable(Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		// Reads the user resource table with no filter argument, unlike the master-table queries.
		SqliteDataReader dataReader = mSql.SelectAllOrderUserData(GetUserdataResourceName());
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectOrderDataByResourceTypeAndSmallClass(int resourceType, int smallCalss, Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		SqliteDataReader dataReader = mSql.SelectOrderDateByResoureTypeAndSmallClass(GetResourceTableName(), resourceType, smallCalss, 1);
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectOrderDataByResourceTypeAndTheme(int resourceType, int assetTheme, Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		SqliteDataReader dataReader = mSql.SelectOrderDateByResoureTypeAndAssetTheme(GetResourceTableName(), resourceType, assetTheme, 1);
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void GetDataId(long id, Action<DB_ResourceBean> callback)
	{
		// Uses the literal res_tab, the name GetResourceTableName returns. The callback gets an
		// empty bean, not null, when no row matches, and the last row when several do.
		SqliteDataReader dataReader = mSql.SelectLimitData("res_tab", id);
		DB_ResourceBean dB_ResourceBean = new DB_ResourceBean();
		while (dataReader.Read())
		{
			dB_ResourceBean = new DB_ResourceBean(dataReader);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(dB_ResourceBean);
		}
	}

	public void CreateActionTable()
	{
		// Not called from Init, unlike the other create methods.
		SqliteDataReader dataReader = mSql.CreateActionTable(GetActionTableName());
		dataReader.Close();
	}

	public void SelectActionTableByProfessionTypeAndActionType(int professionType, int actionType, Action<List<DB_ActionBean>> callback)
	{
		List<DB_ActionBean> list = new List<DB_ActionBean>();
		// Filters by profession and action type, and hands over an empty list when nothing
		// matches.
		SqliteDataReader dataReader = mSql.SelectActionOrderByData(GetActionTableName(), professionType, actionType);
		while (dataReader.Read())
		{
			DB_ActionBean item = new DB_ActionBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectAllAssetDataByActionTable(Action<List<DB_ActionBean>> callback)
	{
		List<DB_ActionBean> list = new List<DB_ActionBean>();
		SqliteDataReader dataReader = mSql.SelectAllOrderData(GetActionTableName(), 1);
		while (dataReader.Read())
		{
			DB_ActionBean item = new DB_ActionBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectFullFaceTableData()
	{
	}

	public void SelectProjectPictrue(long id, Action<string> callback)
	{
		// Returns the 3d_shot_path of the last row read, or an empty string when there is none.
		SqliteDataReader dataReader = mSql.SelectLimitData(GetSigPictureTableName(), id);
		string result = string.Empty;
		while (dataReader.Read())
		{
			result = dataReader.GetString(dataReader.GetOrdinal("3d_shot_path"));
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(result);
		}
	}

	public void SelectStoryboardLeftJoin(DB_StoryboardBean bean, string[] msgArray)
	{
		// msgArray needs at least two slots: [0] gets the shot path and [1] the scene path from
		// the joined sig-picture row for bean.ID. With no row, both keep their old values.
		SqliteDataReader dataReader = mSql.SelectStoryboardLeftJoinById(GetStoryboardTableName(), GetSigPictureTableName(), bean.ID);
		while (dataReader.Read())
		{
			msgArray[0] = dataReader.GetString(dataReader.GetOrdinal("3d_shot_path"));
			msgArray[1] = dataReader.GetString(dataReader.GetOrdinal("3d_sence_path"));
		}
		dataReader.Close();
	}

	public void ExChangeStoryboardLeftJoin(long id1, long id2)
	{
		// Both storyboard rows must exist. Only sig_Id is swapped, so rows linked to sig 5 and 9
		// end up linked to 9 and 5. Each row is then rewritten in full by UpdateStoryboard.
		DB_StoryboardBean dB_StoryboardBean = SelectStoryboardById(id1);
		DB_StoryboardBean dB_StoryboardBean2 = SelectStoryboardById(id2);
		long sig_Id = dB_StoryboardBean.sig_Id;
		dB_StoryboardBean.sig_Id = dB_StoryboardBean2.sig_Id;
		dB_StoryboardBean2.sig_Id = sig_Id;
		UpdateStoryboard(dB_StoryboardBean);
		UpdateStoryboard(dB_StoryboardBean2);
	}

	public void ExChangeStoryboardLeftJoin(DB_StoryboardBean bean1, DB_StoryboardBean bean2)
	{
		// Swaps on the given beans in place, so the caller's objects show the new links. Every
		// other field is written back exactly as the beans hold it.
		long sig_Id = bean1.sig_Id;
		bean1.sig_Id = bean2.sig_Id;
		bean2.sig_Id = sig_Id;
		UpdateStoryboard(bean1);
		UpdateStoryboard(bean2);
	}

	public DB_StoryboardBean SelectStoryboardById(long id)
	{
		// Returns null when no storyboard row has this ID.
		DB_StoryboardBean result = null;
		SqliteDataReader dataReader = mSql.SelectData(GetStoryboardTableName(), new string[1]
		{
			"*"
		}, new string[1]
		{
			"ID"
		}, new string[1]
		{
			"="
		}, new string[1]
		{
			id.ToString()
		});
		while (dataReader.Read())
		{
			result = new DB_StoryboardBean(dataReader);
		}
		dataReader.Close();
		return result;
	}

	public void SelectStoryboardByProjectId(long projectId, Action<List<DB_StoryboardBean>> callback)
	{
		List<DB_StoryboardBean> list = new List<DB_StoryboardBean>();
		SqliteDataReader dataReader = mSql.SelectStoryboardOrderByData(GetStoryboardTableName(), projectId);
		while (dataReader.Read())
		{
			DB_StoryboardBean item = new DB_StoryboardBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void UpdateLeftJoin()
	{
	}

	public void CreateStoryboardTable()
	{
		SqliteDataReader dataReader = mSql.CreateStoryboardTable(GetStoryboardTableName());
		dataReader.Close();
	}

	public bool InsertDataToStoryboard(Dictionary<string, object> dict)
	{
		// Each name is also a dictionary key, and a missing key throws KeyNotFoundException before
		// anything is inserted. Unlike the bean overload, status is not written and the new key is
		// not read back.
		string[] fields = new string[8]
		{
			"draw_path_2d",
			"all_shot_path",
			"weight",
			"content",
			"dialogue",
			"time",
			"project_id",
			"sig_id"
		};
		object[] values = new object[fields.Length];
		for (int i = 0; i < fields.Length; i++)
		{
			values[i] = dict[fields[i]];
		}
		mSql.InsertUserData(GetStoryboardTableName(), fields, values);
		// Returns true whenever no exception was thrown.
		return true;
	}

	public void InsertDataToStoryboard(DB_StoryboardBean storyboardBean)
	{
		// Nine columns, status included, matched by position with storyboardBean.GetData().
		string[] field = new string[9]
		{
			"draw_path_2d",
			"all_shot_path",
			"weight",
			"content",
			"dialogue",
			"time",
			"project_id",
			"sig_id",
			"status"
		};
		object[] data = storyboardBean.GetData();
		SqliteDataReader dataReader = mSql.InsertUserData(GetStoryboardTableName(), field, data);
		// Unlike InsertDataToSigPicture, the MAX(ID) is read back whatever the insert reported,
		// and the largest ID is taken as the new row's.
		dataReader = mSql.SelectMAXIDTableData(GetStoryboardTableName());
		while (dataReader.Read())
		{
			storyboardBean.ID = (long)dataReader["ID_MAX"];
		}
		dataReader.Close();
	}

	public void UpdateStoryboard(Dictionary<string, object> dict)
	{
	}

	public void UpdateStoryboardWeight(long id, int weight)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		// The weight goes in as a quoted value.
		string[] fields = new string[1]
		{
			"'weight'='" + weight + "'"
		};
		mSql.UpdateData(GetStoryboardTableName(), fields, wheres);
	}

	public void UpdateStroyboardWeightBySigId(long sigId, int weight)
	{
		// Matched by sig_id, so every storyboard row linked to that sig picture gets the weight.
		string[] wheres = new string[1]
		{
			"sig_id=" + sigId
		};
		string[] fields = new string[1]
		{
			"'weight'='" + weight + "'"
		};
		mSql.UpdateData(GetStoryboardTableName(), fields, wheres);
	}

	public void UpdateStroyboardStatusBySigId(long sigId, int status)
	{
		// Matched by sig_id, so every storyboard row linked to that sig picture gets the status,
		// also quoted.
		string[] wheres = new string[1]
		{
			"sig_id=" + sigId
		};
		string[] fields = new string[1]
		{
			"'status'='" + status + "'"
		};
		mSql.UpdateData(GetStoryboardTableName(), fields, wheres);
	}

	public void UpdateStoryboard(DB_StoryboardBean storyboardBean)
	{
		string[] wheres = new string[1]
		{
			"ID=" + storyboardBean.ID
		};
		// A full rewrite of all nine columns from the bean, keyed by its ID. Numbers are quoted
		// and text is escaped.
		string[] fields = new string[9]
		{
			"'draw_path_2d'='" + EscapeSql(storyboardBean.draw_path_2d) + "'",
			"'all_shot_path'='" + EscapeSql(storyboardBean.all_shot_path) + "'",
			"'weight'='" + storyboardBean.weight + "'",
			"'content'='" + EscapeSql(storyboardBean.content) + "'",
			"'dialogue'='" + EscapeSql(storyboardBean.dialogue) + "'",
			"'time'='" + EscapeSql(storyboardBean.time) + "'",
			"'project_id'='" + storyboardBean.project_Id + "'",
			"'sig_id'='" + storyboardBean.sig_Id + "'",
			"'status'='" + storyboardBean.status + "'"
		};
		mSql.UpdateData(GetStoryboardTableName(), fields, wheres);
	}

	public void UpdateStoryboardSigId(long id, long sigId)
	{
	}

	public void SelectDataStoryboardLeftJoin(long id)
	{
		SqliteDataReader dataReader = mSql.SelectStoryboardLeftJoinById(GetStoryboardTableName(), GetSigPictureTableName(), id);
	}

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so the reader must yield at most one row. The keys
	/// match those InsertDataToStoryboard(dict) expects, and status is not copied.
	/// </summary>
	private void InitStoryboardDict(SqliteDataReader reader, Dictionary<string, object> dict)
	{
		while (reader.Read())
		{
			dict.Add("draw_path_2d", reader.GetValue(reader.GetOrdinal("draw_path_2d")));
			dict.Add("all_shot_path", reader.GetValue(reader.GetOrdinal("all_shot_path")));
			dict.Add("weight", reader.GetValue(reader.GetOrdinal("weight")));
			dict.Add("content", reader.GetValue(reader.GetOrdinal("content")));
			dict.Add("dialogue", reader.GetValue(reader.GetOrdinal("dialogue")));
			dict.Add("time", reader.GetValue(reader.GetOrdinal("time")));
			dict.Add("project_id", reader.GetValue(reader.GetOrdinal("project_id")));
			dict.Add("sig_id", reader.GetValue(reader.GetOrdinal("sig_id")));
		}
	}

	public long GetMaxStoryboardId()
	{
		SqliteDataReader dataReader = mSql.SelectMAXIDTableData(GetStoryboardTableName());
		long result = 0L;
		while (dataReader.Read())
		{
			// Parsed through text, so any integer type the reader returns works. Returns 0 when
			// there are no rows.
			result = long.Parse(dataReader["ID_MAX"].ToString());
		}
		return result;
	}

	public void IncreaseStoryboardWeight(long projectId, int weight)
	{
		// Passes the project and weight to the helper's storyboard weight shift, then closes the
		// reader it returns.
		SqliteDataReader dataReader = mSql.IncreaseStoryboardWeight(GetStoryboardTableName(), projectId, weight);
		dataReader.Close();
	}

	public void DecreaseStoryboardWeight(long projectId, int weight)
	{
		SqliteDataReader dataReader = mSql.DecreaseStoryboardWeight(GetStoryboardTableName(), projectId, weight);
		dataReader.Close();
	}

	public void CreateAnimatorCustom()
	{
		// The animator and wall tables are both made by CreateAnimatiorCustom, so they share one
		// column layout.
		SqliteDataReader dataReader = mSql.CreateAnimatiorCustom("animator_custom");
		dataReader.Close();
	}

	public void UpdateAnimatorCustom(long id, string customName, string customUrl, string jsonData, string imageUrl)
	{
		// This table's key column is the lower-case id.
		string[] wheres = new string[1]
		{
			"id=" + id
		};
		string[] fields = new string[4]
		{
			"'name'='" + EscapeSql(customName) + "'",
			"'url'='" + EscapeSql(customUrl) + "'",
			"'jsonData'='" + EscapeSql(jsonData) + "'",
			"'imageUrl'='" + EscapeSql(imageUrl) + "'"
		};
		mSql.UpdateData("animator_custom", fields, wheres);
	}

	public void InsertDataAnimatorCustom(DB_AnimatorCustomBean sigPicture)
	{
		// Four columns, matched by position with GetData(). The key is read back into the bean's
		// Id only when the insert reports affected rows.
		string[] field = new string[4]
		{
			"name",
			"url",
			"jsonData",
			"imageUrl"
		};
		SqliteDataReader dataReader = mSql.InsertUserData("animator_custom", field, sigPicture.GetData());
		if (dataReader.RecordsAffected > 0)
		{
			dataReader = mSql.SelectMAXIDTableData("animator_custom");
			while (dataReader.Read())
			{
				sigPicture.Id = (long)dataReader["ID_MAX"];
			}
		}
		dataReader.Close();
	}

	public void SelectFullAnimatorCustom(Action<List<DB_AnimatorCustomBean>> callback)
	{
		// Fills each bean field by field. GetString needs name, url, jsonData and imageUrl to be
		// non-null in every row.
		SqliteDataReader dataReader = mSql.SelectFullTableData("animator_custom");
		List<DB_AnimatorCustomBean> list = new List<DB_AnimatorCustomBean>();
		while (dataReader.Read())
		{
			DB_AnimatorCustomBean dB_AnimatorCustomBean = new DB_AnimatorCustomBean();
			dB_AnimatorCustomBean.Id = dataReader.GetInt64(dataReader.GetOrdinal("id"));
			dB_AnimatorCustomBean.Name = dataReader.GetString(dataReader.GetOrdinal("name"));
			dB_AnimatorCustomBean.Url = dataReader.GetString(dataReader.GetOrdinal("url"));
			dB_AnimatorCustomBean.JsonData = dataReader.GetString(dataReader.GetOrdinal("jsonData"));
			dB_AnimatorCustomBean.ImageUrl = dataReader.GetString(dataReader.GetOrdinal("imageUrl"));
			list.Add(dB_AnimatorCustomBean);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectFullAData(long id, Action<string> callback)
	{
		// The row is found by its id: SelectLimitData filters on shot columns this table lacks.
		SqliteDataReader dataReader = mSql.SelectFullTableData("animator_custom");
		string text = string.Empty;
		while (dataReader.Read())
		{
			if (dataReader.GetInt64(dataReader.GetOrdinal("id")) == id)
			{
				text = dataReader.GetString(dataReader.GetOrdinal("jsonData"));
			}
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(text);
		}
	}

	public void DelectFullAnimatorCustom(long id)
	{
		string[] wheres = new string[1]
		{
			"id=" + id
		};
		mSql.DeleteData("animator_custom", wheres);
	}

	public void CreateWallCustom()
	{
		// Same creator as the animator table, with the userdata_wall name.
		SqliteDataReader dataReader = mSql.CreateAnimatiorCustom("userdata_wall");
		dataReader.Close();
	}

	public void UpdateWallCustom(long id, string customName, string customUrl, string jsonData, string imageUrl)
	{
		// Keyed by the lower-case id column, like the animator table.
		string[] wheres = new string[1]
		{
			"id=" + id
		};
		string[] fields = new string[3]
		{
			"'name'='" + EscapeSql(customName) + "'",
			"'url'='" + EscapeSql(customUrl) + "'",
			"'imageUrl'='" + EscapeSql(imageUrl) + "'"
		};
		mSql.UpdateData("userdata_wall", fields, wheres);
	}

	public void InsertDataWallCustom(DB_WallBean sigPicture)
	{
		// Three columns, matched by position with GetData(). The key is read back only when rows
		// were affected.
		string[] field = new string[3]
		{
			"name",
			"url",
			"imageUrl"
		};
		SqliteDataReader dataReader = mSql.InsertUserData("userdata_wall", field, sigPicture.GetData());
		if (dataReader.RecordsAffected > 0)
		{
			dataReader = mSql.SelectMAXIDTableData("userdata_wall");
			while (dataReader.Read())
			{
				sigPicture.Id = (long)dataReader["ID_MAX"];
			}
		}
		dataReader.Close();
	}

	public void SelectFullWallCustom(Action<List<DB_WallBean>> callback)
	{
		// Same mapping as the animator list, minus jsonData.
		SqliteDataReader dataReader = mSql.SelectFullTableData("userdata_wall");
		List<DB_WallBean> list = new List<DB_WallBean>();
		while (dataReader.Read())
		{
			DB_WallBean dB_WallBean = new DB_WallBean();
			dB_WallBean.Id = dataReader.GetInt64(dataReader.GetOrdinal("id"));
			dB_WallBean.Name = dataReader.GetString(dataReader.GetOrdinal("name"));
			dB_WallBean.Url = dataReader.GetString(dataReader.GetOrdinal("url"));
			dB_WallBean.ImageUrl = dataReader.GetString(dataReader.GetOrdinal("imageUrl"));
			list.Add(dB_WallBean);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectFullAWallData(long id, Action<string> callback)
	{
		// Found by its id, as the animator entries are. Nothing writes a wall's jsonData: NULL reads as empty.
		SqliteDataReader dataReader = mSql.SelectFullTableData("userdata_wall");
		string text = string.Empty;
		while (dataReader.Read())
		{
			if (dataReader.GetInt64(dataReader.GetOrdinal("id")) == id)
			{
				text = dataReader["jsonData"].ToString();
			}
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(text);
		}
	}

	public void DelectFullWallCustom(long id)
	{
		string[] wheres = new string[1]
		{
			"id=" + id
		};
		mSql.DeleteData("userdata_wall", wheres);
	}

	public void ResourceDownloadTable()
	{
		// GetUserdataResourceName's first call also runs mSql.SetTableName(), so Init reaches it
		// here.
		SqliteDataReader dataReader = mSql.CreateUserDataResource(GetUserdataResourceName());
		dataReader.Close();
	}

	public void UserDataResourceInterposition(DB_ResourceBean resourceBean)
	{
		// Same 18 columns as InsertDataToResourceTable, but written into the user table through
		// InsertUserData.
		string[] field = new string[18]
		{
			"resourceName",
			"resourceType",
			"resourcePath",
			"smallClass",
			"resourcePicturePath",
			"status",
			"data",
			"description",
			"customName",
			"weight",
			"reserved1",
			"sceneType",
			"smallSceneType",
			"assetTheme",
			"SceneIntroducePicturePathOne",
			"SceneIntroducePicturePathTwo",
			"SceneIntroducePicturePathThree",
			"SceneIntroduceText"
		};
		mSql.InsertUserData(GetUserdataResourceName(), field, resourceBean.GetData());
	}

	public void GetUserResourceName(string prefabName, Action<DB_ResourceBean> action)
	{
		// The last matching row wins, and the action gets null when none match.
		DB_ResourceBean result = null;
		SqliteDataReader dataReader = mSql.GetUserDataResourceName(GetUserdataResourceName(), prefabName);
		while (dataReader.Read())
		{
			result = new DB_ResourceBean(dataReader);
		}
		dataReader.Close();
		if (action != null)
		{
			action(result);
		}
	}

	public void GetHttpDownload(string prefabName, Action<DB_ResourceBean> action)
	{
		// Same pattern through the helper's GetHttpDownload query. The result is null when no row
		// matches.
		DB_ResourceBean result = null;
		SqliteDataReader dataReader = mSql.GetHttpDownload(GetUserdataResourceName(), prefabName);
		while (dataReader.Read())
		{
			result = new DB_ResourceBean(dataReader);
		}
		dataReader.Close();
		if (action != null)
		{
			action(result);
		}
	}

	public void GetSceneResourceName(string resourceName, Action<DB_ResourceBean> action)
	{
		// Looks up by resource name in the user table. The action gets null when no row matches.
		DB_ResourceBean result = null;
		SqliteDataReader dataReader = mSql.GetSceneResourceName(GetUserdataResourceName(), resourceName);
		while (dataReader.Read())
		{
			result = new DB_ResourceBean(dataReader);
		}
		dataReader.Close();
		if (action != null)
		{
			action(result);
		}
	}

	public void SelectOrderUserDataByResourceType(int resourceType, Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		SqliteDataReader dataReader = mSql.SelectUserOrderDataByResourceType(GetUserdataResourceName(), resourceType, 1);
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectOrderUserDataByResourceSceneType(int resourceType, int sceneType, int smallSceneType, Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		SqliteDataReader dataReader = mSql.SelectOrderUserDateByResourceSceneType(GetUserdataResourceName(), resourceType, sceneType, smallSceneType, 1);
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectOrderUserDataByResourceSceneType(int resourceType, int sceneType, Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		SqliteDataReader dataReader = mSql.SelectOrderUserDateByResourceSceneType(GetUserdataResourceName(), resourceType, sceneType, 1);
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectAllAssetUserDataByResourceTable(Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		// GetUserdataResourceName never returns an empty string, so the body always runs.
		if (!string.IsNullOrEmpty(GetUserdataResourceName()))
		{
			SqliteDataReader dataReader = mSql.SelectAllOrderUserData(GetUserdataResourceName());
			while (dataReader.Read())
			{
				DB_ResourceBean dB_ResourceBean = new DB_ResourceBean(dataReader);
				// ResourcePath comes back decrypted from the reader. A row
				// whose file is gone is deleted on the spot, while the reader is still open. Type
				// "6" rows are kept as long as the first intro picture still exists.
				if (!File.Exists(dB_ResourceBean.ResourcePath))
				{
					if (dB_ResourceBean.ResourceType.Equals("6"))
					{
						if (!File.Exists(dB_ResourceBean.IntroduceScenePicturePathOne))
						{
							DelectDownloadTableCustom(dB_ResourceBean.Id);
						}
						else
						{
							list.Add(dB_ResourceBean);
						}
					}
					else
					{
						DelectDownloadTableCustom(dB_ResourceBean.Id);
					}
				}
				else
				{
					list.Add(dB_ResourceBean);
				}
			}
			dataReader.Close();
			if (callback != null)
			{
				callback(list);
			}
		}
	}

	public void SelectOrderUserDataByResourceTypeAndSmallClass(int resourceType, int smallCalss, Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		SqliteDataReader dataReader = mSql.SelectOrderUserDateByResoureTypeAndSmallClass(GetUserdataResourceName(), resourceType, smallCalss, 1);
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void SelectOrderUserDataByResourceTypeAndTheme(int resourceType, int assetTheme, Action<List<DB_ResourceBean>> callback)
	{
		List<DB_ResourceBean> list = new List<DB_ResourceBean>();
		SqliteDataReader dataReader = mSql.SelectOrderUserDateByResoureTypeAndAssetTheme(GetUserdataResourceName(), resourceType, assetTheme, 1);
		while (dataReader.Read())
		{
			DB_ResourceBean item = new DB_ResourceBean(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	/// <summary>
	/// Uses the literal name GetUserdataResourceName returns. The cleanup above calls it while its
	/// reader is still open.
	/// </summary>
	public void DelectDownloadTableCustom(long id)
	{
		string[] wheres = new string[1]
		{
			"ID=" + id
		};
		mSql.DeleteData("userdata_resource", wheres);
	}

	public void DeleteAllUserData()
	{
		// The select deletes rows whose files are gone, then hands the rest to this callback,
		// which deletes them. The callback runs before the select returns, so every row the select
		// read is removed once this returns.
		SelectAllAssetUserDataByResourceTable(delegate(List<DB_ResourceBean> data)
		{
			foreach (DB_ResourceBean item in data)
			{
				DelectDownloadTableCustom(item.Id);
			}
		});
	}

	public void SelectOrderClothingTableData(int charactortype, Action<List<DB_ClothingTable>> callback)
	{
		List<DB_ClothingTable> list = new List<DB_ClothingTable>();
		// Reads clothing_table rows for one character type.
		SqliteDataReader dataReader = mSql.SelectOrderClothingTableData("clothing_table", charactortype);
		while (dataReader.Read())
		{
			DB_ClothingTable item = new DB_ClothingTable(dataReader);
			list.Add(item);
		}
		dataReader.Close();
		if (callback != null)
		{
			callback(list);
		}
	}

	public void CreateTableUserPicture()
	{
		mSql.CreateUserDataPicTable(GetUserPictureTableName());
	}

	public void InsertUserPictuer(DB_UserDataPicture pictureData)
	{
		string[] field;
		// The column list comes from the bean class itself, via GetField.
		DB_UserDataPicture.GetField(out field);
		SqliteDataReader dataReader = mSql.InsertUserData(GetUserPictureTableName(), field, pictureData.GetData());
		dataReader.Close();
	}

	public void SelectFullUserPictureOrder(List<DB_UserDataPicture> pictures)
	{
		// Appends to the caller's list without clearing it first.
		SqliteDataReader dataReader = mSql.SelectUserdataPicture(GetUserPictureTableName());
		while (dataReader.Read())
		{
			pictures.Add(new DB_UserDataPicture(dataReader));
		}
		dataReader.Close();
	}

	public void SelectLastFullUserPicture(ref DB_UserDataPicture pictureData)
	{
		// pictureData is left untouched when no row comes back. Otherwise the last row read
		// replaces it.
		SqliteDataReader dataReader = mSql.SelectLastUserDataPicture(GetUserPictureTableName());
		while (dataReader.Read())
		{
			pictureData = new DB_UserDataPicture(dataReader);
		}
		dataReader.Close();
	}

	public int GetSourcePathCount(string sourcePath)
	{
		int result = 0;
		// Reads the helper's COUNT alias, and returns 0 when it is absent or NULL.
		SqliteDataReader dataReader = mSql.GetSourcePathCount(GetUserPictureTableName(), sourcePath);
		while (dataReader.Read())
		{
			if (!dataReader.IsDBNull(dataReader.GetOrdinal("COUNT")))
			{
				result = dataReader.GetInt32(dataReader.GetOrdinal("COUNT"));
			}
		}
		dataReader.Close();
		return result;
	}

	public int SelectMaxWeightPictureData()
	{
		int maxWeight = 0;
		SqliteDataReader dataReader = mSql.SelectMaxWeightUserData(GetUserPictureTableName());
		while (dataReader.Read())
		{
			if (!dataReader.IsDBNull(dataReader.GetOrdinal("MAX_WEIGHT")))
			{
				maxWeight = dataReader.GetInt32(dataReader.GetOrdinal("MAX_WEIGHT"));
			}
		}
		dataReader.Close();
		// Returns one past the current maximum: a maximum of 7 gives 8, and an empty table or a
		// NULL maximum gives 1.
		return ++maxWeight;
	}

	public void DeleteUserPicture(DB_UserDataPicture pictureData)
	{
		Debug.Log("删除图片");
		string[] wheres = new string[1]
		{
			"ID=" + pictureData.id
		};
		// The delete's reader is closed straight away.
		mSql.DeleteData(GetUserPictureTableName(), wheres).Close();
	}

	public void UpdatePictureDataWeightLast(DB_UserDataPicture pictureData)
	{
		// The helper is given only the picture's id. How it reaches the maximum weight is decided
		// inside it.
		mSql.UpdateMaxWeight(GetUserPictureTableName(), pictureData.id).Close();
	}

	public void UpdatePictureShotData(DB_UserDataPicture pictureData)
	{
		// The column name is bare here, unlike the quoted names used by the other updates.
		string[] fields = new string[1]
		{
			"shot_path='" + EscapeSql(pictureData.shot_path) + "'"
		};
		string[] wheres = new string[1]
		{
			"ID=" + pictureData.id
		};
		mSql.UpdateData(GetUserPictureTableName(), fields, wheres);
	}

	public void ResourcePointsexport()
	{
		// Creates the points-export table through the helper's CreateAnimationStoryboard.
		SqliteDataReader dataReader = mSql.CreateAnimationStoryboard(GetUserdataPointsexport());
		dataReader.Close();
	}

	public void UserDataPointsexport(DB_PointsexportBean resourceBean)
	{
		// ID is written explicitly, as the first of nine values matched by position with
		// GetData().
		string[] field = new string[9]
		{
			"ID",
			"userID",
			"imgPath",
			"timeToRub",
			"theType",
			"howManyNumber",
			"isSucceed",
			"isFinish",
			"dataCoding"
		};
		mSql.InsertUserData(GetUserdataPointsexport(), field, resourceBean.GetData());
	}

	public void SelectAllAssetUserDataPointsexport(Action<List<DB_PointsexportBean>> callback)
	{
		List<DB_PointsexportBean> list = new List<DB_PointsexportBean>();
		if (!string.IsNullOrEmpty(GetUserdataPointsexport()))
		{
			SqliteDataReader dataReader = mSql.SelectAllOrderUserData(GetUserdataPointsexport());
			while (dataReader.Read())
			{
				DB_PointsexportBean dB_PointsexportBean = new DB_PointsexportBean(dataReader);
				// The helper gets only the table name, so all rows are read and then filtered
				// here, in memory, to those whose userId equals Constant.USER_ID.
				if (dB_PointsexportBean.userId.Equals(Constant.USER_ID))
				{
					list.Add(dB_PointsexportBean);
				}
			}
			dataReader.Close();
			if (callback != null)
			{
				callback(list);
			}
		}
	}

	public void UpdateUserDataPointsexport(DB_PointsexportBean bean)
	{
		string[] wheres = new string[1]
		{
			"ID=" + bean.id
		};
		// Eight assignments: theType from the insert list is not rewritten, and ID is set to its
		// own value.
		string[] fields = new string[8]
		{
			"'ID'=" + bean.id,
			"'userID'='" + EscapeSql(bean.userId) + "'",
			"'imgPath'='" + EscapeSql(bean.imgPath) + "'",
			"'timeToRub'='" + EscapeSql(bean.timeToRub) + "'",
			"'howManyNumber'='" + EscapeSql(bean.howManyNumber) + "'",
			"'isSucceed'='" + EscapeSql(bean.isSucceed) + "'",
			"'isFinish'='" + EscapeSql(bean.isFinish) + "'",
			"'dataCoding'='" + EscapeSql(bean.dataCoding) + "'"
		};
		mSql.UpdateData(GetUserdataPointsexport(), fields, wheres);
	}

	private static string EscapeSql(object value)
	{
		// Null comes back as null, which string concatenation turns into an empty '' literal.
		if (value == null)
		{
			return null;
		}
		// Doubles every single quote so the value stays inside its '...' literal: it's becomes
		// it''s. Non-string values go through ToString first.
		return value.ToString().Replace("'", "''");
	}

	private string GetDbPath(string dbName)
	{
		// The file name is appended directly to Constant.CATCHPATH_DB, so that path must end with
		// a separator. data source is the key Mono.Data.Sqlite reads the file path from.
		return "data source=" + Constant.CATCHPATH_DB + dbName;
	}

	public string GetUserdataResourceName()
	{
		if (string.IsNullOrEmpty(userdataResource))
		{
			// Runs only on the first call, while the field is empty, and needs mSql to be set.
			// Both branches end up holding the same fixed name.
			mSql.SetTableName();
			userdataResource = "userdata_resource";
		}
		else
		{
			userdataResource = "userdata_resource";
		}
		return userdataResource;
	}

	public string GetUserdataPointsexport()
	{
		if (string.IsNullOrEmpty(userdataPointsexport))
		{
			userdataPointsexport = "userdata_pointsexport";
		}
		return userdataPointsexport;
	}

	private string GetProjectTableName()
	{
		if (string.IsNullOrEmpty(projectTable))
		{
			// Per-user names join a prefix with Constant.USER_ID: user 42 gives project_table_42.
			// The ID is read only once, then cached.
			projectTable = "project_table_" + Constant.USER_ID;
		}
		return projectTable;
	}

	private string GetSigPictureTableName()
	{
		if (string.IsNullOrEmpty(sigPictureTable))
		{
			sigPictureTable = "sigPicture_table_" + Constant.USER_ID;
		}
		return sigPictureTable;
	}

	public string GetResourceTableName()
	{
		// Fixed, shared name, also used as the literal in GetDataId.
		return "res_tab";
	}

	public string GetActionTableName()
	{
		return "action_table";
	}

	public string GetStoryboardTableName()
	{
		if (string.IsNullOrEmpty(storyboardTable))
		{
			storyboardTable = "stroyboard_table_" + Constant.USER_ID;
		}
		return storyboardTable;
	}

	public string GetUserPictureTableName()
	{
		if (string.IsNullOrEmpty(userdataPicTable))
		{
			userdataPicTable = "userdata_pic_" + Constant.USER_ID;
		}
		return userdataPicTable;
	}

	public void OnCloseDb()
	{
		// The null check lets this run before Init without throwing.
		if (mSql != null)
		{
			mSql.CloseDataBase();
		}
	}
}
