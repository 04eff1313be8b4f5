using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class Unit: MonoBehaviour {

	public UnitMove UnitMove;
	public GameController gameController;

	private Globals.Player player;

	// метод Start из MonoBehaviour
	void Start () {

		this.UnitMove = GetComponent<UnitMove>();
		gameController = FindObjectOfType<GameController>();

		player = GetComponent<MyGameObject>().Player;
	}

	// метод OnEnable из MonoBehaviour
	void OnEnable() {
		// Re-read on every enable, so the stored owner matches the current MyGameObject.
		player = GetComponent<MyGameObject>().Player;
	}

	// метод Update из MonoBehaviour
	void Update () {
	}

	/// <summary>
	/// Reached through SendMessage from SatelliteAttack. player is the attacking side and is passed
	/// on as the destroyer.
	/// </summary>
	public void AttackBySatellite (Globals.Player player) {

		// уничтожение юнита
		gameController.ObjectController.DestroyUnit (gameObject, ObjectController.DestroyReason.AttackedBySatellite, player);

	}
}
