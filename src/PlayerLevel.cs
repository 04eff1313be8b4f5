using UnityEngine;

/// <summary>
/// Tracks one player's level, experience and unspent points. Experience comes from ObjectController
/// events that match this object's player.
/// </summary>
public class PlayerLevel: MonoBehaviour {
	
	[SerializeField]
	int level = 1;				// Уровень
	[SerializeField]
	int attackLevel = 1;		// Уровень атаки
	[SerializeField]
	int protectLevel = 1;		// Уровень защиты
	[SerializeField]
	int livesLevel = 1;			// Уровень жизни 
	[SerializeField] float experience; // опыт игрока
	[SerializeField] int pointsNotSpent; // очки переключения по уровню неиспользованные
	

	public int Level { get {return level;}}
	public int AttackLevel { get {return attackLevel;}}
	public int ProtectLevel { get {return protectLevel;}}
	public int LivesLevel { get {return livesLevel;}}
	public float Experience { get {return experience;}}
	public int PointsNotSpent { get {return pointsNotSpent; } set { pointsNotSpent = value; } }

	private Globals.Player player; 

	// типы переключения
	public enum LevelType
	{
		Attack,
		Protection,
		Production
	}

	// метод Start из MonoBehaviour
	void Start () {

		// The handlers are subscribed in OnEnable, before this runs, so any event arriving earlier
		// is compared against the enum's default value.
		player = GetComponent<MyGameObject> ().Player;

	}
	
	// метод Update из MonoBehaviour
	void Update () {
	}


	// метод OnEnable из MonoBehaviour
	void OnEnable () {
		ObjectController.DestroyUnitEvent += OnDestroyUnit;
		ObjectController.CapturedPlanetEvent += OnCapturedPlanet;
		ObjectController.AddLevelToEvent += OnAddLevelTo;
	}

	// метод OnDisable из MonoBehaviour
	void OnDisable () {
		ObjectController.DestroyUnitEvent -= OnDestroyUnit;
		ObjectController.CapturedPlanetEvent -= OnCapturedPlanet;
		ObjectController.AddLevelToEvent -= OnAddLevelTo;
	}

	// вызывается при добавлении очков
	public void OnAddLevelTo(LevelType levelType) {

		// Only the local player's instance spends points through the event. Other instances ignore
		// it.
		if (player == Globals.Player.User) {
			AddLevelTo (levelType);
		}


	}

	/// <summary>
	/// Добавить очки после переключения по уровню
	/// </summary>
	/// <param name="levelType">Тип переключения</param>
	public void AddLevelTo(LevelType levelType) {
		
		// количество очков для переключения по уровням
		pointsNotSpent --;

		switch (levelType) {

		case LevelType.Attack:
			// атака
			attackLevel ++;
			break;
		// Production raises livesLevel; there is no separate production field.
		case LevelType.Production:
			// производство
			livesLevel ++;
			break;
		case LevelType.Protection:
			// защита
			protectLevel ++;
			break;


		}

	}

	// событие при уничтожении юнита
	private void OnDestroyUnit(Globals.Player player, ObjectController.DestroyReason reason) {

		// если это наши юниты
		if (player == this.player) {
			// если уровень игрока не максимальный
			if (level < Globals.LevelMax) {

				// Only these two reasons give experience: 1 for AttackPlanet, 10 for
				// AttackedBySatellite. Any other reason adds nothing.
				switch (reason) {
					case ObjectController.DestroyReason.AttackPlanet:
						// уничтожая юнитов, набираем опыт
						AddExperience (1);
						break;
					case ObjectController.DestroyReason.AttackedBySatellite:
						// уничтожая спутники, набираем опыт
						AddExperience (10);
						break;
				}

			}
		}

	}

	// событие при захвате планеты
	private void OnCapturedPlanet (Globals.Player player) {

		// если это наши планета
		if (player == this.player) {

			// если уровень игрока не максимальный
			if (level < Globals.LevelMax) {

				// захватывая планеты, набираем опыт
				AddExperience (100);

			}
		}


	}

	// добавляем кол-во опыта
	private void AddExperience(int exp) {

		experience += exp;

		// At most one level per call, and the surplus carries over. Example: 95 experience with a
		// threshold of 100, plus 10, becomes level+1 with 5 left.
		if (experience >= Globals.GetExperienceForNewLevel (level + 1)) {
			
			// если есть переход на уровень выше 
			experience -= Globals.GetExperienceForNewLevel (level + 1);
			level ++;

			//меняем количество очков
			pointsNotSpent ++;

		}

	}
}
