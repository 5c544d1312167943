using UnityEngine;

/// <summary>
/// This class has an empty Start and does nothing.
/// </summary>
public class GameCircleHandler : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
}
