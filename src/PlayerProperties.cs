using UnityEngine;

/// <summary>
/// Per-player display data: icon sprite, colour and planet sprite.
/// </summary>
public class PlayerProperties: MonoBehaviour {
	
	public Sprite Image; 
	public Color Color; 
	public Sprite Planet; 
	// метод Start из MonoBehaviour
	void Start () {
	
	}
	
	// метод Update из MonoBehaviour
	void Update () {
	
	}
}
