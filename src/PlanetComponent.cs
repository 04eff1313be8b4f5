using UnityEngine;

[RequireComponent(typeof(Planet))]
public class PlanetComponent : MonoBehaviour {
    // компонентные переменные
    protected Planet planet;

    // Use this for initialization
    protected void Start () {  
        // Subclasses must call this from their own Start, otherwise planet stays null.
        planet = GetComponent<Planet>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
