/*
 * Flies a helicopter in a loop through the destination points, heading for each in turn and
 * wrapping back to the first. Coming within stop of a point turns on Cannon and switches the
 * target at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class heliAI : MonoBehaviour {

	public Transform heli;
	public GameObject[] destination;
	
	public GameObject currentPoint;
	
	private Transform targetobj;
	
	
	public float stop;
	public GameObject Cannon;	
	
	
	
	private int index;
	private bool isrun;
	
	private bool On;
	public AudioClip EnemyFire;
	
	// Use this for initialization
	void Start () {
	Cannon.SetActive(false);
		currentPoint = destination[0];
		 targetobj =currentPoint.transform;
	}
	
	// Update is called once per frame
	void Update () {
	
	float dist =Vector3.Distance(heli.position, targetobj.position);
		
		
		if(dist<= stop){
			Cannon.SetActive(true);
			if(index< destination.Length-1)
			{
			index++;
			  }else{
			
			index=0;
			
			}
			 
			 
		 	currentPoint = destination[index];
		 
		 	targetobj =currentPoint.transform;
			
			// At 60 fps, 2 × 0.0167 ≈ 0.033, so each frame turns about 3% of the remaining angle,
			// giving a gradual bank.
			heli.rotation = Quaternion.Slerp(heli.rotation, Quaternion.LookRotation(targetobj.position - heli.position), 2 * Time.deltaTime);
			// The arrival frame moves at 10 units per second; every other frame moves at 12.5.
			heli.position += heli.forward * 10 * Time.deltaTime;
			
		}else{
		
		 currentPoint = destination[index];
		 
		 targetobj =currentPoint.transform;
			
			heli.rotation = Quaternion.Slerp(heli.rotation, Quaternion.LookRotation(targetobj.position - heli.position), 2 * Time.deltaTime);
			heli.position += heli.forward * 12.5f * Time.deltaTime;
		
		}
	
	}
}
