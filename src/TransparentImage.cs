using UnityEngine;

public class TransparentImage: MonoBehaviour {
	
	// метод Start из MonoBehaviour
	void Start () {
		// Fully transparent, so the sprite is hidden while its object stays active.
		GetComponent<SpriteRenderer> ().color = new Color(0f, 0f, 0f, 0f);
	}
	
	// метод Update из MonoBehaviour
	void Update () {
	
	}
}
