/*
 * Holds login input and the auto-login and remember-password choices as public fields, which the
 * four-argument constructor sets in one call.
 */
using UnityEngine;

public class LoginData
{
	public string account;
	public string password;
	public bool isAutoLogin;
	public bool isRemberPassword;

	public LoginData(){ }
	public LoginData(string account,string password,bool isAutoLogin,bool isRemberPassword)
	{
	this.account=account;
	this.password=password;
	this.isAutoLogin=isAutoLogin;
	this.isRemberPassword=isRemberPassword;
	}
}
