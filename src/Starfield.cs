/*
 * Fills the attached ParticleSystem once at Start with maxStars white particles, each at a random
 * point inside a sphere of radius universeSize, forming a fixed star background.
 */
using UnityEngine;

public class Starfield : MonoBehaviour {
	
	private ParticleSystem.Particle[] points;	
	private ParticleSystem _particleSystem;
	
	public  int maxStars = 1000;
	public int universeSize = 10;
	
	
	private void Create()  {
		points = new ParticleSystem.Particle[maxStars];
								
		for (int i = 0; i < maxStars; i++) {			
			points[i].position = UnityEngine.Random.insideUnitSphere * universeSize;
			points[i].startSize = UnityEngine.Random.Range(0.05f, 0.11f);
			points[i].startColor = Color.white;
		}
			
		_particleSystem = gameObject.GetComponent<ParticleSystem>();
		// SetParticles replaces whatever particles the system held with all maxStars entries.
		_particleSystem.SetParticles(points, points.Length);
	}		
	
	// метод Start из MonoBehaviour
	void Start () {
		Create();
	}
	
	// метод Update из MonoBehaviour
	void Update () {		
	}
	

}
