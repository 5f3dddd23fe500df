/*
 * Shows a cross-promotion panel filled from the Server's downloaded JSON. Start either reads the
 * data at once or waits for Server.OnDataRecived. getAppData then copies three store links and
 * three image links out of the "parameters" object and starts one download coroutine per image.
 * The main image's arrival opens the panel and an interstitial, while each icon appears on its own
 * when its image loads. The button handlers open the stored links.
 */
using UnityEngine;
using System.Collections;

public class CrossPromotionManager : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject panel;
    public UnityEngine.UI.Image appImage;
    public UnityEngine.UI.Image iconOne;
    public UnityEngine.UI.Image iconTwo;
    public UnityEngine.UI.Image closeImage;
    public UnityEngine.GameObject noInternetPanel;
    /// <summary>
    /// Number of launches, kept in PlayerPrefs under "launchCounter" and updated once per Awake.
    /// </summary>
    int launchCounter;
    void Awake()
    {
        showPanel = false;
        // A first launch finds no key, so the default 1 is read and 2 is written back; the next
        // launch reads 2 and writes 3.
        launchCounter = UnityEngine.PlayerPrefs.GetInt("launchCounter",1);
        UnityEngine.Debug.Log("Before if Condition Launch Counter: " + UnityEngine.PlayerPrefs.GetInt("launchCounter", launchCounter));
        launchCounter++;
        UnityEngine.PlayerPrefs.SetInt("launchCounter",launchCounter);
        UnityEngine.Debug.Log("After if Condition Launch Counter: " + UnityEngine.PlayerPrefs.GetInt("launchCounter", launchCounter));
    }
    void Start() {
        Server.OnDataRecived += Server_OnDataRecived; 
        // If the request finished before this Start ran, the event has already fired and will not
        // reach this handler, so the data is read directly here.
        if (Server.instance.HasServerData)
        {
            getAppData();
        }

        UnityEngine.Debug.Log("Dev - Lauch Ad");

    }

    void Server_OnDataRecived()
    {


        getAppData();
    }

    void Update()
    {

    }
    public void closePanel(){
        // Closing is ignored until server data exists.
        if (Server.instance.HasServerData) {
            panel.SetActive (false);
        }
    }
    public void openLink(){
        UnityEngine.Application.OpenURL (linkToOpen);
        panel.SetActive (false);
    }
    
    public void openIconOneLink(){
        // Unlike openLink, the icon handlers leave the panel open.
        UnityEngine.Application.OpenURL (linkToOpenIconOne);
    }
    
    public void openIconTwoLink(){
        UnityEngine.Application.OpenURL (linkToOpenIconTwo);
    }
    private string linkToOpen;
    private string linkToOpenIconOne;
    private string linkToOpenIconTwo;
    
    private string imageLink;
    private string iconOneLink;
    private string iconTwoLink;

    public void getAppData(){

        // Convert.ToBoolean parses the token's text, so it must read "True" or "False" in any
        // case; when it is false nothing is downloaded and the panel stays hidden.
        if (System.Convert.ToBoolean (Server.instance.ServerObject ["parameters"] ["is_available"].ToString ()) == true) {
            
            linkToOpen = Server.instance.ServerObject ["parameters"] ["App_url_1"].ToString ();
            linkToOpenIconOne = Server.instance.ServerObject ["parameters"] ["App_url_2"].ToString ();
            linkToOpenIconTwo = Server.instance.ServerObject ["parameters"] ["App_url_3"].ToString (); 
        
            imageLink = Server.instance.ServerObject ["parameters"] ["image_url_dropbox_1"].ToString ();
            iconOneLink = Server.instance.ServerObject ["parameters"] ["image_url_dropbox_2"].ToString ();
            iconTwoLink = Server.instance.ServerObject ["parameters"] ["image_url_dropbox_3"].ToString ();

            // Coroutines are started by name, so each string must match one of the methods below,
            // which take the single string argument.
            StartCoroutine ("downloadImage",imageLink);
            StartCoroutine ("downloadIconOne",iconOneLink);
            StartCoroutine ("downloadIconTwo",iconTwoLink);
        }

    }

    bool showPanel = false;
    IEnumerator downloadImage (string url){
	using WWW www = new WWW (url);
	
	yield return www;
		
		// On a failed download the panel is never opened and no interstitial is shown.
		if (www.error == null) {
			// The sprite spans the whole texture, with its pivot at the bottom-left corner.
			appImage.sprite = Sprite.Create (www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2 (0, 0));
            
        showPanel = true;

            panel.SetActive (true);
            // The interstitial is requested only after the main image has loaded.
            GoogleMobileAdsDemoScript.instance.showGameOverInterstitial();
            UnityEngine.Debug.Log("CB Image is Download");
			
		}
	}
	IEnumerator downloadIconOne (string url){
    using WWW www = new WWW (url);
    
    yield return www;
        
        if (www.error == null) {
            iconOne.sprite = Sprite.Create (www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2 (0, 0));
            // Each icon becomes visible independently of the panel and of the other icon.
            iconOne.gameObject.SetActive(true);
        }
    }
    IEnumerator downloadIconTwo (string url){
    using WWW www = new WWW (url);
    
    yield return www;
        
        if (www.error == null) {
            iconTwo.sprite = Sprite.Create (www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2 (0, 0));
            iconTwo.gameObject.SetActive(true);
        }
    }
}
