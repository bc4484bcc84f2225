/*
 * Runs a weapon shop screen that shows one gun from guns at a time and toggles its Buy, Lock,
 * UnLock, equip and equiped buttons. The shared index picks the shown gun. NextBtn and PrevBtn
 * move it and then call Scoring, which sets requiredScore for buy to read. Purchases and choices
 * persist in PlayerPrefs: Totalscore holds the spendable score, GunPurchased the highest unlocked
 * index and EquipedWeapon the chosen gun. Gun 0 is free, and its buttons stay hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponShop : MonoBehaviour {

	public GameObject[] guns;

	public Button next ;
	public Button prev ;
	private int index;
	public Text CurrentScore;
	public Text RequiredScore;
	private float requiredScore;
	
	public Button[] Buy;
	public Button[] Lock;
	public Button[] UnLock;
	public Button[] equip;
	public Button[] equiped;
	
	public GameObject message;
	
	public AudioClip ClickBtn;

	void Start () {
	
	equipedGun();
	LockGun();
	// The "0" format drops decimals by rounding, so 2999.6 shows as 3000.
	CurrentScore.text = PlayerPrefs.GetFloat("Totalscore").ToString("0");
	index=0;
	guns[0].SetActive(true);
	Buy[0].image.enabled=false;
	Lock[0].image.enabled=false;
	UnLock[0].image.enabled=false;
	equip[0].image.enabled=false;
	equiped[0].image.enabled=false;
		message.SetActive(false);
		prev.image.enabled=false;
	
		Scoring();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void NextBtn()
	{
		Click();
		if(index>=0 && index < guns.Length-1)
		{
			index++;
			message.SetActive(false);
			guns[index-1].SetActive(false);
			Debug.Log("next"+index);
			guns[index].SetActive(true);
			
			prev.image.enabled=true;
			
		}else if(index<=guns.Length-1)
		{
		 next.image.enabled=false;
		}
		
		if(index==PlayerPrefs.GetInt("EquipedWeapon") && index!=0)
		{
				equiped[index].image.enabled=true;
			
		}
		
		else
		{
			if(index!=0){
			equiped[index].image.enabled=false;
			equip[index].image.enabled=true;}
		}
		
		// Every gun from 1 up to GunPurchased is shown unlocked. Any other non-free gun gets the
		// lock button.
		if(index<=PlayerPrefs.GetInt("GunPurchased") && index!=0)
		{
			Buy[index].image.enabled=false;
			UnLock[index].image.enabled=true;
			Debug.Log("Unlock");
			
		}else 
		{
			if(index!=0){
				
				equip[index].image.enabled=false;
			Lock[index].image.enabled=true;
			}
		}
		
		
		Scoring();
		// After the lock branch, the equip button is shown on every owned gun, gun 0 included,
		// and hidden on locked ones.
		equip[index].image.enabled=index<=PlayerPrefs.GetInt("GunPurchased");
	}	
	
	public void PrevBtn()
	{
		Click();
		if(index>0 && index <= guns.Length-1)
		{
			next.image.enabled=true;		
			
			message.SetActive(false);
			guns[index].SetActive(false);
			Debug.Log(index);
			guns[index-1].SetActive(true);
			index--;
		}else if(index==0)
		{
			prev.image.enabled=false;
			Buy[0].image.enabled=false;
			Lock[0].image.enabled=false;
			equip[0].image.enabled=false;
			equiped[0].image.enabled=false;
		}
		
		
		if(index==PlayerPrefs.GetInt("EquipedWeapon") && index!=0)
		{
				equiped[index].image.enabled=true;
			
		}
		
		else
		{
			if(index!=0){
			equiped[index].image.enabled=false;
			equip[index].image.enabled=index<=PlayerPrefs.GetInt("GunPurchased");
			Debug.Log("asd"+PlayerPrefs.GetInt("EquipedWeapon"));}
		}
		
		Scoring();
		
		
	}
	
	
	/// <summary>
	/// Index 0 shows Free without changing requiredScore. Indices 1 to 4 cost 3000, 7000, 15000 and
	/// 30000.
	/// </summary>
	public void Scoring()
	{
		if(index==0){
		RequiredScore.text= "Free";}
		
		if(index==1)
		{
			
			requiredScore=3000;
			RequiredScore.text= requiredScore.ToString();
		
		}
		else if(index==2)
		{
			requiredScore=7000;
			RequiredScore.text= requiredScore.ToString();
		}
		else if(index==3){
			requiredScore=15000;
			RequiredScore.text= requiredScore.ToString();
		}
		else if(index==4){
			requiredScore=30000;
			RequiredScore.text= requiredScore.ToString();
		}
		
	}
	
	
	public void buy()
	{
		Click();
		// With Totalscore 10000 on gun 2, 7000 ≤ 10000 passes, leaving 3000 and setting
		// GunPurchased to 2.
		if(requiredScore	<=	PlayerPrefs.GetFloat("Totalscore")){
			// Only the index is stored, so buying gun 3 marks guns 1 to 3 as owned through
			// LockGun.
			PlayerPrefs.SetInt("GunPurchased",index);
			PlayerPrefs.SetFloat("Totalscore",PlayerPrefs.GetFloat("Totalscore")-requiredScore);
			RequiredScore.text= "0";
			
			CurrentScore.text = PlayerPrefs.GetFloat("Totalscore").ToString("0");
			
			Buy[PlayerPrefs.GetInt("GunPurchased")].image.enabled=false;
			
		equip[PlayerPrefs.GetInt("GunPurchased")].image.enabled=true;
			
			 UnLock[PlayerPrefs.GetInt("GunPurchased")].image.enabled=true;
		
			LockGun();
		}
		else
		{
			
			message.SetActive(true);
		}
		
	}
	
	
	public void LockGun()
	{
		// The loop runs from 1 up to and including GunPurchased, so that value must be a valid
		// index in all three button arrays it touches.
		for(int i=1; i<=PlayerPrefs.GetInt("GunPurchased") ; i++)
		{
		Lock[i].image.enabled=false;
		UnLock[i].image.enabled=true;
		Buy[i].image.enabled=false;
		}
	}
	

	public void equipBtn()
	{
		Click();
		PlayerPrefs.SetInt("EquipedWeapon",index);
		Debug.Log(PlayerPrefs.GetInt("EquipedWeapon"));
		equip[index].image.enabled=false;
		equipedGun();
	}
	
	public void equipedGun()
	{
		// Click runs here too, so Start plays the clip, and equipBtn plays it twice when Sound is
		// 1.
		Click();
		 equip[PlayerPrefs.GetInt("EquipedWeapon")].image.enabled=false;
		 equiped[PlayerPrefs.GetInt("EquipedWeapon")].image.enabled=true;
	}


	void Click()
	{
		// The clip plays only when the Sound preference is exactly 1; the default 0 stays silent.
		if(PlayerPrefs.GetInt("Sound")==1)
		{
	AudioSource.PlayClipAtPoint(ClickBtn, transform.position );
		}
	}
}
