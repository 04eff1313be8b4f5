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
  /// Blocks the calling frame; the loop never exits if isStarted is false when it starts.
  /// </summary>
  protected void WaitForStart()
  {
    while(!isStarted)
    {
      Debug.Log("wait for start");
    }
  
  }
}
