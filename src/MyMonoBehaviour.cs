using UnityEngine;

public class MyMonoBehaviour : MonoBehaviour {

  public GameController gameController;

  protected bool isStarted = false;

  // Use this for initialization
  protected void Start () {
    if(gameController == null)
    {
      gameController = FindObjectOfType<GameController>();
    }
    isStarted = true;
}
	
	// Update is called once per frame
	void Update () {
	
	}

  /// <summary>
  /// Runs Start now if it has not run yet, so that gameController is found.
  /// </summary>
  protected void WaitForStart()
  {
    while(!isStarted)
    {
      Debug.Log("wait for start");
      Start();
    }
  
  }
}
