using UnityEngine;

/// <summary>
/// Base for satellite behaviours. Subclasses must call base.Start to get satellite.
/// </summary>
[RequireComponent(typeof(Satellite))]
public class SatelliteComponent: MonoBehaviour {
	
	// спутник
	protected Satellite satellite;


	// метод Start из MonoBehaviour
	protected void Start () {
		satellite = GetComponent<Satellite>();
	}
	
	// метод Update из MonoBehaviour
	void Update () {
	}
}
