/*
 * Shows an IMGUI login form and, when the button is pressed, sends the credentials to a web
 * endpoint and parses the reply. The request is a comma list padded with random text and framed by
 * 1223 markers, then Base64-encoded and reversed; the reply is decoded the same way in reverse. If
 * the reply lists one of two subscription product ids, all products are stored and the Loading
 * scene opens. Any other outcome unblocks the form with a message.
 */
using UnityEngine;
using System.Collections;
using System.Text;

using System;

public class Login : MonoBehaviour {

    public GUISkin skin;

    public string userName = string.Empty;
    public string userPass = string.Empty;
    private string userMsg = " ";
    private bool blockGUI;
    /// <summary>
    /// Static so the products outlive this scene. Start recreates the list each time this object
    /// starts.
    /// </summary>
    public static System.Collections.ArrayList aMemberListOfProducts;

    void Start()
    {
        aMemberListOfProducts = new System.Collections.ArrayList();
    }

    public void CloseApplication()
    {
        Application.Quit();
    }

    public void GoToNewUser()
    {
        Application.OpenURL(@"http://www.sky-portal.example/members/signup");
    }

    public void GoToForgot()
    {
        Application.OpenURL(@"http://www.sky-portal.example/members/login");
    }

    void OnGUI()
    {
        GUI.enabled = !blockGUI;
        GUI.skin = skin;
        // The margin is a sixth of the screen height on every side, for example 120 px on a 720 px
        // screen.
        float width = Screen.height / 6f;
        GUILayout.BeginArea(new Rect(width, width, Screen.width - width * 2, Screen.height - width * 2));
        GUILayout.Label("User Login");
        
        userName = GUILayout.TextField(userName, 255);
        GUILayout.Label("Password");
        userPass = GUILayout.PasswordField(userPass, '*', 255);
        GUILayout.Label(" ");
        GUILayout.Label(userMsg);
        GUILayout.Label(" ");

        if (GUILayout.Button("Login now"))
        {
            StartCoroutine("CheckUsername");
        }

        GUILayout.EndArea();
    }

    private string generateRandomString(int length)
    {
        string pool = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        string randomString = string.Empty;

        for (int i = 0; i < length; i++)
        {
            randomString += pool[UnityEngine.Random.Range(0, pool.Length - 1)];
        }

        return randomString;
    }

    string ReverseString(string s)
    {
        char[] arr = s.ToCharArray();
        Array.Reverse(arr);
        return new string(arr);
    }

    string FlipLasts(string s)
    {
        return s;
    }

    IEnumerator CheckUsername()
    {
        bool loginDone = false;

        // The seed is the UTC day of the month, and the padding is drawn right after it, so every
        // call on the same day gets the same padding.
        UnityEngine.Random.seed = DateTime.UtcNow.Day; 

        string myUserName = userName;
        string myUserPass = userPass;

        string rdInit = generateRandomString(100);
        string rdEnd = generateRandomString(100);

        // The layout is 100 random characters, 1223, name, password, 1223, then 100 random
        // characters. A comma inside the name or password adds extra fields.
        string toEncode = rdInit+",1223," + myUserName + "," + myUserPass + ",1223," + rdEnd;
        
        
        byte[] credentialData = System.Text.Encoding.UTF8.GetBytes(toEncode);
        string credentialToken = System.Convert.ToBase64String(credentialData);
        credentialToken = ReverseString(credentialToken);
        

        this.blockGUI = true;
        this.userMsg = "Connecting...";
        
        WWW w = new WWW("http://www.sky-portal.example/gamelogin.php?login=" + credentialToken);
        
        yield return w;
        
        
        string stringReceiving = w.text;
        byte[] bytesToDecodeReceiving;
        
        // This message is set before parsing, so any decoding exception leaves it on screen. The
        // finally block then unblocks the form.
        this.userMsg = "Connection failed, try again...";
        
        try
        {
            stringReceiving = ReverseString(stringReceiving);
            bytesToDecodeReceiving = System.Convert.FromBase64String(stringReceiving);
            stringReceiving = System.Text.Encoding.UTF8.GetString(bytesToDecodeReceiving);
            
            
            string[] strDataReceiving = stringReceiving.Split(new char[] { ',' });
            
            // In the reply, field 1 must be 1223. Field 2 is either -1 with an error text in field
            // 3, or the first of the products, which run until the next 1223 field.
            if (strDataReceiving.Length > 0)
                if (strDataReceiving[1] == "1223")
                {
                    bool isMonthly = false;

					if (strDataReceiving[2] == "-1"){
						this.blockGUI = false;
						this.userMsg = strDataReceiving[3];
					}else{
						this.userMsg = "Welcome!";
						
						int r = 2;
						while (strDataReceiving[r] != "1223")
						{
							string product = strDataReceiving[r];
							aMemberListOfProducts.Add(product);


							if (product == "com.thetisgames.fs2014.yearly" || product == "com.thetisgames.fs2014.monthly")
								isMonthly = true;
							
							r++;
						}
						
						if (isMonthly)
						{
							loginDone = true;
							// Setting loginDone first keeps the finally block from unblocking the
							// form while the scene loads.
							LoginOK();
						}
						else
						{
							this.blockGUI = false;
							this.userMsg = "Login expired";
						}
					}
                }
                else
                {
                    this.blockGUI = false;
                    this.userMsg = "Server Login Failure";
                }
        }
        finally
        {
            if (!loginDone)
                this.blockGUI = false;
        }

        yield return null;
    }

    void LoginOK()
    {
        PlayerPrefs.SetString("TO_LOAD", "MainMenu");
        PlayerPrefs.Save();

        Application.LoadLevel("Loading");
    }
}
