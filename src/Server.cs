/*
 * Keeps one persistent Server object that fetches promotion data at startup and shares it. Start
 * initializes Facebook and requests a JSON document. On success the document is parsed into
 * ServerObject, HasServerData turns true and the static OnDataRecived event fires; on error
 * OnDataFailedToRecive fires instead. Listeners that subscribe late should check HasServerData
 * first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Facebook.Unity;
using Newtonsoft.Json.Linq;
using UnityEngine.SocialPlatforms;

public class Server : MonoBehaviour
{

    public JObject ServerObject
    {
        get
        {
            return _serverObject;
        }
    }
    public bool HasServerData
    {
        get
        {
            return _isDataRecived;
        }
    }
    public delegate void DataRecived();
    public static event DataRecived OnDataRecived;     

    public delegate void DataReciveFailed();
    public static event DataReciveFailed OnDataFailedToRecive;
       
    static Server _instance;
    public static Server instance
    {
        get 
        {
            // If no Awake has set the instance yet, the getter looks up the scene's Server and
            // keeps it across scene loads.
            if (_instance == null)
            {
                _instance = FindObjectOfType<Server>();
                DontDestroyOnLoad(_instance.gameObject);
                return _instance;
            }
            else
            {
                return _instance;
            }
        }
    }

    void Awake()
    {
        if(_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else if(this != _instance)
        {
            // A second copy, such as one in a reloaded scene, removes itself so that the first
            // instance and its data survive.
            Destroy(gameObject);
        }
    }
   void Start ()
    {
        
          FB.Init(onFacebookInit, onHideUnity);
           
          StartCoroutine (WaitForRequest(new WWW("http://www.promo-server.example/application/299")));
    }
    IEnumerator WaitForRequest(WWW www)
  {
    
     yield return www;
     if (www.error == null)
     {
            UnityEngine.Debug.Log("WWW Ok!: " + www.text);               
            _serverObject = JObject.Parse(www.text);
            // The flag is set only after parsing succeeds, so code that checks HasServerData first
            // does not read a missing ServerObject.
            _isDataRecived = true;
            // A static event with no subscribers is null, hence the check before raising it.
            if (OnDataRecived != null)
                OnDataRecived();
     }
     else
     {
         _isDataRecived = false;
         if (OnDataFailedToRecive != null)
             OnDataFailedToRecive();
            UnityEngine.Debug.Log("WWW Error: "+ www.error);
     }  
     www.Dispose();
  }
    private JObject _serverObject;


    void onFacebookInit()
    {  
        FB.ActivateApp();
        Debug.Log("Dev - Facebook init");
    }  
    
    void onHideUnity(bool hide)
	{
		Debug.Log("Dev - unity hide: " + hide);
	}

    private bool _isDataRecived;
}
