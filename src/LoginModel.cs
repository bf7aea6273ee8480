/*
 * Persists the login form through Unity PlayerPrefs: SaveLoginData writes the account, the
 * password and the remember flag, and LoadLoginData reads them back into a LoginData, using empty
 * or false defaults for any missing key.
 */
using UnityEngine;
using System.Text;

public class LoginModel  
{
    public LoginModel()
    {

    }


    public static void SaveLoginData(bool isRemberPassword,string account,string password)
    {

        int remberPassword = 0;
        if (true == isRemberPassword)
        {
            remberPassword = 1;
        }

        PlayerPrefs.SetString("Account", account);
        // When remembering is off, the stored password is overwritten with an empty string, so a
        // later load returns none.
        PlayerPrefs.SetString("Password", isRemberPassword ? password : string.Empty);
        PlayerPrefs.SetInt("RemberPassword", remberPassword);

    }


    public static LoginData LoadLoginData()
    {
        string account =  string.Empty;
        string password = string.Empty;
        bool isAutoLogin = false;
        bool isRemberPassword = false;

        if (PlayerPrefs.HasKey("Account"))
        {
            account = PlayerPrefs.GetString("Account");
        }

        if (PlayerPrefs.HasKey("Password"))
        {
            password = PlayerPrefs.GetString("Password");
        }

        // SaveLoginData does not write this key, so it stays false unless it is already present.
        if (PlayerPrefs.HasKey("AutoLogin"))
        {
            isAutoLogin = PlayerPrefs.GetInt("AutoLogin", 0) == 1 ? true : false;
        }

        if (PlayerPrefs.HasKey("RemberPassword"))
        {
            isRemberPassword = PlayerPrefs.GetInt("RemberPassword", 0) == 1 ? true : false;
        }



        return new LoginData(account, password, isAutoLogin, isRemberPassword);

    }


}
