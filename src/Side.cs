using UnityEngine;

public class Side: MonoBehaviour {

	private new Renderer renderer;

	private bool isVisibled;
	public bool IsVisibled { get { return isVisibled; } }

	// метод Start из MonoBehaviour
	void Start () {
		renderer = GetComponent<Renderer>();
	}
	
	// метод Update из MonoBehaviour
	void Update () {
		// Refreshed every frame. True while any camera renders it, including the editor scene
		// view.
		isVisibled = renderer.isVisible;
	}
}
