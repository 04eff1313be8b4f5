using UnityEngine;
using System.Collections;

/// <summary>
/// Every DelayAttack seconds of world time, strikes one enemy unit within RadiusAttack and draws a
/// brief line to it.
/// </summary>
public class SatelliteAttack : SatelliteComponent {

	public float DelayAttack = 1f;
	public float RadiusAttack = 2f;

	private Color ColorAttack;

	// метод Start из MonoBehaviour
	void Start () {
	
		StartCoroutine (FindEnemyAndAttack ());

		ColorAttack = GetComponent<SpriteRenderer> ().color; 

		base.Start ();
	}
	
	// метод Update из MonoBehaviour
	void Update () {
	}

	// метод OnDrawGizmos из MonoBehaviour
	void OnDrawGizmos () {
		
	}

	// отрисовка линии
	private void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0.05f)
	{
		
		GameObject myLine = new GameObject();
		myLine.transform.position = start;
		myLine.AddComponent<LineRenderer>();
		LineRenderer lr = myLine.GetComponent<LineRenderer>();
		lr.material = new Material(Shader.Find("Particles/Alpha Blended Premultiply"));
		
		lr.SetColors(color, color);
		lr.SetWidth(0.03f, 0.03f);
		lr.SetPosition(0, start);
		lr.SetPosition(1, end);
		// The line object and its material are removed after duration, 0.05 s by default.
		GameObject.Destroy(myLine, duration);
		GameObject.Destroy(lr.material, duration);
	}

	// поиск врагов рядом и атака по ближайшему
	private IEnumerator FindEnemyAndAttack() {

		while (true) {

			// если нет контейнера для спутника
			if (satellite == null) {
				// The coroutine starts before base.Start assigns satellite, so the first pass
				// fetches it here.
				base.Start ();
			}

			float delay = 1f;

			if (satellite.gameController != null) {
				// The delay shrinks as world speed grows: DelayAttack 1 at speed 2 waits 0.5 s. A
				// speed of zero falls back to 1 s.
				delay = satellite.gameController.CurrentWorldSpeed != 0 ? DelayAttack / satellite.gameController.CurrentWorldSpeed : 1f;
			}

			yield return new WaitForSeconds(delay);

			// While world speed is zero nothing is attacked, but polling continues.
			if (satellite.gameController.CurrentWorldSpeed != 0) {
			
				Collider2D[] enemies = Physics2D.OverlapCircleAll(transform.position, RadiusAttack); 

				foreach (var e in enemies) {

					// если тэг юнита и чужой
					if (e.tag == "Unit" && !Globals.CheckIsSameTeam(e.gameObject, gameObject)) {

						// рисуем линию
						DrawLine(transform.position, e.transform.position, ColorAttack);

						// отсылаем сообщение, что атакован. В параметр отсылаем кто атакует 
						e.SendMessage("AttackBySatellite", GetComponent<MyGameObject>().Player );

						// One hit per tick: the loop stops at the first enemy unit found.
						break;
					}

				}
				
			}

		}

	}
}
