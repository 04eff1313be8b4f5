/*
 * Moves a unit in a straight line toward its target planet, scaled by the world speed of
 * gameController.
 */
using UnityEngine;

public class UnitMove : MyMonoBehaviour {
	
	public Planet Target;	
	public float Speed = 1;
	
	private Transform myTransform;	
	public GameObject TargetSuper; 
	public bool IsGettingTarget;	
	
	private Vector3 direct;
	private Vector2 direct2D;
	private float angle; 
	
	// метод Start из MonoBehaviour
	void Start () {
		
		base.Start ();
		
		myTransform = transform;
	}
	
	// метод Update из MonoBehaviour
	void Update () {
		
		if (Target != null) {
			
			TargetSuper = Target.gameObject;
			
			// Direction and angle are worked out once per target; while IsGettingTarget stays
			// true, later moves of the target are not followed.
			if ( !IsGettingTarget ) {
								
				direct = TargetSuper.transform.position - myTransform.position;
				direct = direct.normalized;
				direct2D = new Vector2 (direct.x, direct.y);
				
				// The angle in degrees from the x axis turns the unit to face its heading about z.
				angle = Mathf.Atan2 (direct.y, direct.x) * Mathf.Rad2Deg;
				
				IsGettingTarget = true;
			}
			
			// At world speed zero the unit holds still; Speed 1, world speed 2 and a 0.5 s frame
			// move it 1 unit.
			if (gameController.CurrentWorldSpeed > 0) {
				myTransform.position = new Vector2 (myTransform.position.x, myTransform.position.y) + direct2D * Time.deltaTime * Speed *  gameController.CurrentWorldSpeed;
				
				myTransform.rotation = Quaternion.AngleAxis (angle, Vector3.forward);
				
			}
			
		}
	}
	
	// метод FixedUpdate из MonoBehaviour
	void FixedUpdate () {
	}
}
