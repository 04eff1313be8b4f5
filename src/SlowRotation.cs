using UnityEngine;

public class SlowRotation: MonoBehaviour {
	
	// метод Start из MonoBehaviour
	void Start () {
	
	}
	
	// метод Update из MonoBehaviour
	void Update () {
		// Turns 0.4 degrees per second about Y, independent of frame rate.
		transform.Rotate(0, 1 * Time.deltaTime * 0.4f, 0);
	}
}
