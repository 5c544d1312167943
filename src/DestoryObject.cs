/*
 * Destroys every object that enters this trigger, whatever its tag.
 */
using UnityEngine;

public class DestoryObject : MonoBehaviour {
	void Start () {
		
	}

	void OnTriggerEnter(Collider other){
		if(other.CompareTag("Coin")){
			Destroy(other.gameObject);
		}
		if(other.CompareTag("Price")){
			Destroy(other.gameObject);
		}
		else{
			Destroy(other.gameObject);
		}
	}

}
