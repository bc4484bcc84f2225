/*
 * Moves an enemy through the Points array in order, wrapping back to the first, and turns it
 * toward the player at each stop. Update picks one behaviour from the distance to the current
 * point: turn only, walk, run when InputControl.isFire is set, or advance to the next point. On
 * arrival with isFire set, wait starts WaitFire and the looping SoundWait, and clearing isrun
 * pauses movement until WaitFire finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WayPoint : MonoBehaviour {
	
	public float moveSpeed = 3f;
	public int rotationSpeed = 120;

	private NavMeshAgent nav;
	private float next;
	private Transform player;
	
	private Transform targetobj;
	public float stop=0;
	public float range = 100f;
	public float range2=100f;
	
	public Transform myTransform;
	public GameObject[] Points;
	
	public GameObject currentPoint;
	
	
	
	private int index;
	private bool isrun;
	
	private bool On;
	public GameObject canon;
	public AudioClip EnemyFire;
	private int count;
	
	void Start () {
		player = GameObject.FindWithTag("Player").transform;
		isrun=true;
		
		On=false;
		myTransform = gameObject.transform;
		index=0;
		canon.SetActive(false);
		currentPoint = Points[index];
		targetobj =currentPoint.transform;
		InputControl.isFire=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isrun){
		float dist =Vector3.Distance(myTransform.position, targetobj.position);
		
	// This is the turn-only band between range and range2. With both at 100 it covers only a
	// distance of exactly 100, and beyond range2 the enemy stands still.
	if(dist<= range2 && dist>=range)
	{
		// At 60 fps, 120 × 0.0167 ≈ 2, which Slerp clamps to 1, so the turn completes within one
		// frame.
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * 
		Time.deltaTime);
		Debug.Log("distance");
	}
		else if(dist<= range && dist> stop && !InputControl.isFire)
	{
		
		transform.GetChild(2).animation.Play("Walk");
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
		myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
	}
		
		else if( dist<= range && dist> stop && InputControl.isFire)
	{
		
			transform.GetChild(2).animation.Play("Run_Rifle");
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(targetobj.position - myTransform.position), rotationSpeed * Time.deltaTime);
		myTransform.position += myTransform.forward *5 * Time.deltaTime;
		
		}
	else if(dist<=stop)
	{			
			// Reaching the last point wraps index to 0, so with three points the order is 0, 1, 2,
			// 0.
			if(index>=Points.Length -1)
			{
				wait();
			 	
				 myTransform.LookAt(player);
			
				index=0;
			}
		 else
		 {
			wait();
			 
			 myTransform.LookAt(player);
			
			 index++;
		 }
			
		 currentPoint = Points[index];
		 targetobj =currentPoint.transform;
					
	}	
	
	}
		
	}
	
	public void wait() 
	{
		if(InputControl.isFire){
			Debug.Log("fire");
		On=true;
			Sound();	
		
		StartCoroutine(WaitFire());	
		}
	
	}
	
	
	public	 void Sound()
	{
		if(On){
		StartCoroutine(SoundWait());
		}
			
	}
	
	
	IEnumerator SoundWait()
	{
		
		if(PlayerPrefs.GetInt("Sound")==1)
		{
		AudioSource.PlayClipAtPoint(EnemyFire, transform.position);
		}
		// Sound checks On again after each 2-second pause, so the clip repeats until WaitFire
		// clears On.
		yield return new WaitForSeconds(2);
		
		Sound();
		
		
	}
	
	
	IEnumerator WaitFire()
	{
		isrun=false;
		if(gameObject.name=="SoldierNPC"){
			
		canon.SetActive(true);
			
			transform.GetChild(2).animation.Play("Shot_Rifle");
		
		yield return new WaitForSeconds(5);
		GameObject.Find("GameManager").SendMessage("PlayerDie",3.0f);
		canon.SetActive(false);
			On=false;
			isrun=true;
		}
	}
	
}
