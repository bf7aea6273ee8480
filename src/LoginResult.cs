/*
 * Models a login reply: a status code, a message and a success flag, plus a nested Data record
 * carrying nickName, headUrl and id.
 */
using UnityEngine;

public class LoginResult
{
	public LoginResult(){ }
	public Data data;
	public string msg;
	public int status;
	public bool success;

	public LoginResult(Data data,string msg,int status,bool success)
	{
		this.data=data;
		this.msg=msg;
		this.status=status;
		this.success=success;
	}

	/// <summary>
	/// The parameterless LoginResult constructor leaves data null, so check it before reading these
	/// fields.
	/// </summary>
	public class Data
	{
		public Data(){ }
		public string nickName;
		public string headUrl;
		public long id;

		public Data(string nickName, string headUrl,long id)
		{
			this.nickName=nickName;
			this.headUrl=headUrl;
			this.id=id;
		}
	}
}
