using UnityEngine;

public class MyGameObject : MonoBehaviour {

  /// <summary>
  /// Which player owns this object; planet checks compare it.
  /// </summary>
  public Globals.Player Player;

  // Use this for initialization
  void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
