using UnityEngine;

/// <summary>
/// Вращение спутника вокруг планеты
/// </summary>
public class SatelliteRotate : SatelliteComponent {

	// скорость
	public float Speed = 10;

	// планета
	public Planet Planet;

	// метод Start из MonoBehaviour
	void Start () {
		// инициализация
		base.Start();
	}
	
	// метод Update из MonoBehaviour
	void Update () {

	}
}
