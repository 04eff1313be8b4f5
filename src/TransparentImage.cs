using UnityEngine;

public class TransparentImage: MonoBehaviour {
	
	// метод Start из MonoBehaviour
	void Start () {
		// Fully transparent, so the sprite is hidden while its object stays active.
		GetComponent<SpriteRenderer> ().color = Color.clear;
	}
	
	// метод Update из MonoBehaviour
	void Update () {
	
	}
}
