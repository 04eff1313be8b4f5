/*
 * Keeps a satellite's attack delay tied to its owner's protect level and counts the hits it takes.
 * The delay is set on Start and again on each GameController.RunActionEvent, which is subscribed
 * only while enabled.
 */
using UnityEngine;
using System.Linq;

[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(SatelliteAttack))]
[RequireComponent(typeof(SatelliteRotate))]
public class Satellite : MyMonoBehaviour {

	public SatelliteRotate SatelliteRotate;
	public SatelliteAttack SatelliteAttack;
	
	public int Lives;
	
	public Satellite() {
	}

	void Start() {	
		Lives = Globals.SatelliteLives;
		OnRunActionEvent();
		base.Start ();
	}
	
	void Update() {

	}
	
	void OnEnable() {
		GameController.RunActionEvent += OnRunActionEvent;
	}
	
	void OnDisable() {
		GameController.RunActionEvent -= OnRunActionEvent;
	}
	
	void OnRunActionEvent() {
		// First throws if no Player-tagged object has the same Player value as this satellite.
		GameObject player = GameObject.FindGameObjectsWithTag("Player").First(x => x.GetComponent<MyGameObject>().Player == GetComponent<MyGameObject>().Player);
		PlayerLevel playerLevel = player.GetComponent<PlayerLevel>();

		SatelliteAttack.DelayAttack = Globals.GetSatelliteAttackDelay(playerLevel.ProtectLevel);
	}
	
	public void AttackByUnit() {
		Lives--;
		// Uses less-than rather than zero, so a satellite starting with 3 lives survives three
		// hits and is destroyed on the fourth.
		if (Lives < 0) {
			SatelliteRotate.Planet.PlanetProtection.DestroySatellite(gameObject);
		}
	}
}
