/*
 * Spawns the units a planet sends against Target, placing them on a widening spiral around the
 * planet and taking one life from the planet per unit.
 */
using UnityEngine;

public class PlanetAttack : PlanetComponent {

    // === public varibles
    public GameObject Unit;
    public Planet Target;
    public GameObject Arrow;
    public float UnitSpeed;
    public Color Color;

    public enum AttackPower
    {
        Few, Medium, LotOf
    }

    // === Functions

    // === UnityJobs
    void Start () {
        base.Start();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Lives are checked once; each spawned unit then costs a life through AttackByUnit, which
    /// receives the planet itself so the attack never captures its own planet.
    /// </summary>
    public void CreateUnits(AttackPower power) {
        if (Target != null 
            && planet.Lives > Globals.UnitMinCountforAttack) 
        {
            int countUnits = GetCountUnitFromAttackPower(power, planet);

            float radius = 0.1f;    // круги расходятся

            float radiusStep = countUnits > 50 ? 0.01f  : 0.02f; // дистанция расстрана

            Vector3 v = transform.position; //Инициализация позиции
            Globals.Player player = GetComponent<MyGameObject>().Player;
            // i runs from 0 through countUnits, so 15 gives 16 units; each sits at angle i radians
            // and the radius grows by radiusStep, ending at 0.1 + 15 × 0.02 = 0.4.
            for (int i = 0; i <= countUnits; i++)
            {
                //Задаем позицию обьекта
                v.x = transform.position.x + Mathf.Sin(i) * radius;
                v.y = transform.position.y + Mathf.Cos(i) * radius;

                //Установка позиции и поворотв
                GameObject unit = planet.gameController.ObjectController.CreateUnit(v, Quaternion.identity);
                unit.GetComponent<Unit>().UnitMove.Target = Target;
                unit.GetComponent<SpriteRenderer>().color = this.Color;
                unit.GetComponent<MyGameObject>().Player = player;
                unit.GetComponent<UnitMove>().Speed = UnitSpeed;



                // уменьшаем жизнь планеты
                planet.AttackByUnit(this.gameObject);
                // перемещаем точку назначения
                radius += radiusStep;
            }
        }
    }

    /// <summary>
    /// Fractions of the current lives, truncated: with 25 lives Few gives 6, Medium 12 and LotOf
    /// 18.
    /// </summary>
    public static int GetCountUnitFromAttackPower(AttackPower power, Planet planet) {
        switch (power) {
            // проценты от имеющехся объектов внутри планеты
            case AttackPower.Few:
                return (int)(planet.Lives * 0.25f);

            case AttackPower.Medium:
                return (int)(planet.Lives * 0.50);

            case AttackPower.LotOf:
                return (int)(planet.Lives * 0.75);

            default: return 0;
        }
    }

    // === Events
    void OnEnable()
    {
        
    }
    void OnDisable()
    {
      
    }



    // Вызывается когда планета начинает атаку
    public void Attack(AttackPower power) {
        CreateUnits(power);
    }
}
