/*
 * Unlocks level buttons from saved progress and starts a chosen level. Awake seeds defaults, keeps
 * the object across scene loads, and in the two selection scenes takes the button's name as its
 * level number. Selectlevel saves the level, then play shows an interstitial and loads a loading
 * scene picked by the Scene preference.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class levelSelection : MonoBehaviour {

	private Button button;
	int LevelNumber;
	
	public AudioClip ClickBtn;

	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		
		if(PlayerPrefs.GetInt("Level_")==0)
		{
		PlayerPrefs.SetInt("Level_",1);
		}
		
		if(PlayerPrefs.GetInt("Scene_"+PlayerPrefs.GetInt("Scene")+"_Level_Complete_")==0)
		{
		PlayerPrefs.SetInt("Scene_"+PlayerPrefs.GetInt("Scene")+"_Level_Complete_",2);
		
		}				
	
		
		if(Application.loadedLevelName=="LevelSelection" || Application.loadedLevelName=="LevelSelection2"){
		    if(gameObject.GetComponent<Button>()) {
		    button = this.GetComponent<Button>();
			
			// int.Parse throws if the button's name is not a whole number.
			LevelNumber =int.Parse(button.name);
		    
		    }
		}
	}
	
	
	void Start () {
	
	 if(button){
	 // The progress key follows Scene: Scene 1 reads Scene_1_Level_Complete_, which is seeded to
	 // 2, so only level 1 starts enabled.
	 if(LevelNumber<PlayerPrefs.GetInt("Scene_"+PlayerPrefs.GetInt("Scene")+"_Level_Complete_")){
		      
			  button.interactable=true;
		    }else{
		
			button.interactable=false;
		    }
			}
	}
	
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	
	public void Selectlevel(int level)
	{
		Click();
		PlayerPrefs.SetInt("Level_",level);
		Debug.Log(level);
		StartCoroutine(play());
	}
	
	
	void Click()
	{
		if(PlayerPrefs.GetInt("Sound")==1)
		{
	AudioSource.PlayClipAtPoint(ClickBtn, transform.position );
		}
	}
	
	IEnumerator play()
	{
		
		yield return	new WaitForSeconds(2);
	 GameObject.Find("AddMob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
		
		yield return	new WaitForSeconds(0.5f);
		
		if(PlayerPrefs.GetInt("Scene")==1)
			{
		Application.LoadLevel("LoadingScene 4");
			}
		
		else if(PlayerPrefs.GetInt("Scene")==2)
			{
		Application.LoadLevel("LoadingScene 5");
		}
	}
}
