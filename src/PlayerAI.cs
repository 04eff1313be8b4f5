/*
 * Gives computer-controlled players their orders for each action round. After an action round
 * ends, OnPreparationAction registers this object as a blocker with the game controller and
 * schedules Do one second later. Do spends unspent level points at random, sorts the other planets
 * into enemies, sets a PlanetState and attack target on each owned planet according to AiType, and
 * removes the blocker. The strategies rely on DoStupedFirstProtectorThenAttacker, which orders one
 * planet, and DoAttackerWeakest, which gathers enough planets against the weakest enemies. For the
 * user's team, attacking planets get their arrows drawn.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;

public class PlayerAI : MyMonoBehaviour {

    // переменные
    public PlayerAIType AiType;

    /// <summary>
    /// User skips point spending and matches no strategy case, so Do only draws arrows for planets
    /// already in Attack.
    /// </summary>
    public enum PlayerAIType { 
        User,
        SoStuped,       // он просто создаёт случайные приказы создание мин/защиты
        StupedAttacker, // атакует случайную планету
        StupedAttackerOneTarget, // атакует одну планету
        StupedFirstProtectorThenAttacker, // пытается защитить ну и потом атаковать
        MiddleAttackerWeakest, // выбирает слабейшую планету и испоьзует на ней ВСЁ 
        MiddleFirstProtectorThenAttackerWeakest,   // выбирает слабейшую на которой мало защиты и использует всё и остальные либо нападают либо защищают
    }


    // Функции
    void Start () {
        base.Start();
	}
	
	// Update is called once per frame
	void Update () {

	}

    void OnEnable()
    {
        GameController.PreparationActionEvent += OnPreparationAction;
    }

    void OnDisable()
    {
        GameController.PreparationActionEvent -= OnPreparationAction;
    }

    /// <summary>
    /// Start is run again before each round; the blocker added here is removed on each exit of Do.
    /// </summary>
    void OnPreparationAction(bool isLastWasAction)
    {
        // алгоритм при подготовке к действию
        if (isLastWasAction)
        {
            Start();
            
            gameController.AddBloker(this.gameObject);

            Invoke("Do", 1.0f);
        }
    }

    // реализация
    public void Do() {
        Globals.Player ThisPlayer = GetComponent<MyGameObject>().Player;
        if (ThisPlayer != Globals.Player.PlayerNeutral)
        {
            PlayerLevel pLevel = GetComponent<PlayerLevel>();
            // Задаём очки если они есть
            if (AiType != PlayerAIType.User)
            {                
                // Repeats until PointsNotSpent reaches zero, each point going to a random level
                // type.
                while (pLevel.PointsNotSpent > 0) {
                    pLevel.AddLevelTo(GetRandomLevelType());
                }
            }
            // получаем список моих планет
            GameObject[] Planets = GameObject.FindGameObjectsWithTag("Planet");
            // MyPlanets is a deferred query, evaluated each time it is enumerated, so later
            // filters on CurrentPlanetState see the states set earlier in Do.
            IEnumerable<GameObject> MyPlanets = Planets.Where(x => x.GetComponent<MyGameObject>().Player == ThisPlayer);
            // список чужих планет
            IEnumerable<GameObject> OtherPlanets = Planets.Where(x => x.GetComponent<MyGameObject>().Player != ThisPlayer);
            // В два этапа выбираем врагов и всех остальных
            List<GameObject> MyTeamPlanets = new List<GameObject>();
            foreach (GameObject p in OtherPlanets)
            {
                // Teams are compared through GetTeamByPlayer, so planets of other players on the
                // same team are kept out of EnemyPlanets.
                if (Globals.GetTeamByPlayer(p.GetComponent<MyGameObject>().Player) == Globals.GetTeamByPlayer(ThisPlayer))
                {
                    MyTeamPlanets.Add(p);
                }
            }

            // список вражеских планет
            List<GameObject> EnemyPlanets = new List<GameObject>();
            foreach (GameObject p in OtherPlanets)
            {
                if (Globals.GetTeamByPlayer(p.GetComponent<MyGameObject>().Player) != Globals.GetTeamByPlayer(ThisPlayer))
                {
                    EnemyPlanets.Add(p);
                }
            }

            // если указанные планеты закончились то нету планет
            if (EnemyPlanets.Count == 0)
            {
                // With no enemy the blocker is released before returning; this also guarantees
                // that EnemyPlanets[0] exists for every strategy below.
                gameController.RemoveBloker(this.gameObject);
                return;
            }

            switch (AiType)
            {
                case PlayerAIType.SoStuped:

                    // Для каждой моей планеты подгатавливаем
                    foreach (GameObject myPlanet in MyPlanets)
                    {
                        Planet.PlanetState state = GetRandomPlanetState();

                        // в случае с атакой добавляем таргет
                        if (state == Planet.PlanetState.Attack)
                        {
                            // Random.Range with int arguments excludes the upper bound, so any
                            // valid index into EnemyPlanets can be picked.
                            myPlanet.GetComponent<Planet>().PlanetAttack.Target = EnemyPlanets[UnityEngine.Random.Range(0, EnemyPlanets.Count)].GetComponent<Planet>();
                        }
                        // Если выбран протект то а спутников много то создаём юнитов
                        if (state == Planet.PlanetState.Protect && myPlanet.GetComponent<Planet>().PlanetProtection.isCanAddSatellite() == false)
                        {
                            // Protect becomes UnitCreate when the planet already has the maximum
                            // satellites.
                            state = Planet.PlanetState.UnitCreate;
                        }

                        myPlanet.GetComponent<Planet>().SetPlanetState(state);
                    }
                  
                    break;

                case PlayerAIType.StupedAttacker:
                    // все юниты атакуют
                    foreach (GameObject myPlanet in MyPlanets)
                    {
                        myPlanet.GetComponent<Planet>().SetPlanetState(Planet.PlanetState.Attack);
                        myPlanet.GetComponent<Planet>().PlanetAttack.Target = EnemyPlanets[UnityEngine.Random.Range(0, EnemyPlanets.Count)].GetComponent<Planet>();
                    }

                    break;

                case PlayerAIType.StupedAttackerOneTarget:
                    // все юниты атакуют одну цель
                    foreach (GameObject myPlanet in MyPlanets) {
                        myPlanet.GetComponent<Planet>().SetPlanetState(Planet.PlanetState.Attack);
                        // Every planet targets the first enemy in the order returned by
                        // FindGameObjectsWithTag.
                        myPlanet.GetComponent<Planet>().PlanetAttack.Target = EnemyPlanets[0].GetComponent<Planet>();
                    }
                    break;

                case PlayerAIType.StupedFirstProtectorThenAttacker: 
                    {
                        foreach (GameObject p in MyPlanets) {
                            DoStupedFirstProtectorThenAttacker(p, EnemyPlanets);
                        }
                    }

                        break;
                case PlayerAIType.MiddleAttackerWeakest:
                        {
                            DoAttackerWeakest(MyPlanets, EnemyPlanets);
                        }
                        break;

                    
                case PlayerAIType.MiddleFirstProtectorThenAttackerWeakest: {
                        // создаём защиту там где можно
                        foreach (GameObject p in MyPlanets)
                        {
                            DoStupedFirstProtectorThenAttacker(p, EnemyPlanets);
                        }

                        // Planets first get single-planet orders; those that ended in Attack are
                        // then passed to DoAttackerWeakest and may be retargeted. The Where runs
                        // inside DoAttackerWeakest, after the loop above has set the states.
                        DoAttackerWeakest(MyPlanets.Where(p => p.GetComponent<Planet>().CurrentPlanetState == Planet.PlanetState.Attack), 
                            EnemyPlanets);
                }
                    break;
            }

            // Если указания дали игроку то покажем ему стрелочки
            if (Globals.GetTeamByPlayer(ThisPlayer) == Globals.GetTeamByPlayer(Globals.Player.User)) {
                // Only planets in Attack get arrows, and ShowArrow draws nothing without a target.
                foreach (GameObject p in MyPlanets.Where(p => p.GetComponent<Planet>().CurrentPlanetState == Planet.PlanetState.Attack))
                {
                    p.GetComponent<Planet>().ShowArrow();
                }
            }


        }
        gameController.RemoveBloker(this.gameObject);    // разблокируем контроллер

    }

    /// <summary>
    /// Protect while another satellite fits; otherwise UnitCreate, unless lives are within two
    /// rounds of production of the maximum, which means Attack on the first enemy. Example with
    /// maximum 50 and production 5: 40 lives or more attacks. The maximum uses this AI player's
    /// LivesLevel, the production the planet's own.
    /// </summary>
    void DoStupedFirstProtectorThenAttacker(GameObject myPlanet, List<GameObject> enemyPlanet) {
        Planet.PlanetState curState = Planet.PlanetState.Protect;
        if (myPlanet.GetComponent<Planet>().PlanetProtection.isCanAddSatellite() == false)
        {
            curState = Planet.PlanetState.UnitCreate; // выбираем юнитов

            // проверка на то не атакует ли нас кто либо
            if (myPlanet.GetComponent<Planet>().Lives >= Globals.GetUnitMaxCountByPlanetType(
                    myPlanet.GetComponent<Planet>().CurrentPlanetType,
                    GetComponent<PlayerLevel>().LivesLevel
                    ) - Globals.GetUnitCreatePerRoundByPlanetType(myPlanet.GetComponent<Planet>().CurrentPlanetType,
                    myPlanet.GetComponent<Planet>().LivesLevel) * 2
                    )
            {
                // То наступаем!
                curState = Planet.PlanetState.Attack;
                myPlanet.GetComponent<Planet>().PlanetAttack.Target = enemyPlanet[0].GetComponent<Planet>();
            }
        }
        // устанавливаем режим
        myPlanet.GetComponent<Planet>().SetPlanetState(curState);
    }

    void DoAttackerWeakest(IEnumerable<GameObject> myPlanets, List<GameObject> enemyPlanet) {

        // создаём отфильтрованный список с самой не лучшей защитой
        IOrderedEnumerable<GameObject> weakFilterPlanets = enemyPlanet.OrderBy( x => x.GetComponent<Planet>().Lives);
        // свои планеты, ещё не получившие приказ
        List<GameObject> myPlanetsWithoutState = new List<GameObject>();
        myPlanetsWithoutState.AddRange(myPlanets);
        foreach (GameObject currentPlanet in weakFilterPlanets) {

            int allAttackCount = 0;

            Planet plntScriptCurrentPlanet = currentPlanet.GetComponent<Planet>();

            // уменьшаем здоровье планеты на основе количества спутников (больше спутников чем сильнее)
            float divisor = 0.0f;
            // Satellites raise the divisor from 1 up to 2.5 for four; any other count leaves it at
            // 0 before the protect level is added.
            switch (plntScriptCurrentPlanet.PlanetProtection.CurrentCountSatelite) {
                case 0:
                    divisor = 1;
                    break;
                case 1:
                    divisor = 1.2f;
                    break;
                case 2:
                    divisor = 1.5f;
                    break;
                case 3:
                    divisor = 2;
                    break;
                case 4:
                    divisor = 2.5f;
                    break;
            }

            // уменьшаем силу по уровню защиты
            int Level = GameObject.FindGameObjectsWithTag("Player").First(x => x.GetComponent<MyGameObject>().Player == currentPlanet.GetComponent<MyGameObject>().Player).GetComponent<PlayerLevel>().ProtectLevel;            
            // Each protect level adds 0.1; Level is an int, so dividing by 10.0f keeps the
            // fraction.
            divisor += Level / 10.0f;

            // Own planets are added until the expected force divided by divisor reaches the
            // target's lives plus 10. Example: 20 lives, 2 satellites and protect level 3 give
            // divisor 1.8 and a goal of 30; two planets of 40 lives add 30 each, and 60 / 1.8 =
            // 33.3 ends the loop.
            while (plntScriptCurrentPlanet.Lives + 10 > allAttackCount / divisor)
            {
                if (myPlanetsWithoutState.Count > 0)
                {
                    GameObject myPlanet = myPlanetsWithoutState[0];
                    // проверка на минимальное количество юнитов для атаки

                    if (myPlanet.GetComponent<Planet>().Lives > Globals.UnitMinCountforAttack)
                    {                       
                        myPlanet.GetComponent<Planet>().SetPlanetState(Planet.PlanetState.Attack);
                        myPlanet.GetComponent<Planet>().PlanetAttack.Target = plntScriptCurrentPlanet;
                        allAttackCount += PlanetAttack.GetCountUnitFromAttackPower(PlanetAttack.AttackPower.LotOf, myPlanet.GetComponent<Planet>());
                    }
                    else
                    {
                        DoStupedFirstProtectorThenAttacker(myPlanet, enemyPlanet);
                    }
                    // удалаяем планету которою мы израсходавали
                    myPlanetsWithoutState.Remove(myPlanet);
                }
                else {
                    // The pool is empty, so each remaining enemy breaks here at once.
                    break;
                }
            }
        }

        // оставшиеся свои планеты защищаются
        if (myPlanetsWithoutState.Count > 0) {
            // Planets not needed against any enemy get the single-planet order.
            foreach (GameObject p in myPlanetsWithoutState) {
                DoStupedFirstProtectorThenAttacker(p, enemyPlanet);
            }
        }
    }

    private Planet.PlanetState GetRandomPlanetState() {
        // Range(0, 3) yields 0, 1 or 2, so each order has an equal chance and the default case is
        // never reached.
        int randIndex = UnityEngine.Random.Range(0, 3);
        switch (randIndex) {
            case 0: return Planet.PlanetState.Attack;
            case 1: return Planet.PlanetState.Protect;
            case 2: return Planet.PlanetState.UnitCreate;
            default: return Planet.PlanetState.UnitCreate;
        }      
    }
    private PlayerLevel.LevelType GetRandomLevelType() {
        int randIndex = UnityEngine.Random.Range(0, 3);
        switch (randIndex) {
            case 0: return PlayerLevel.LevelType.Protection;
            case 1: return PlayerLevel.LevelType.Attack;
            case 2: return PlayerLevel.LevelType.Production;
            default: return PlayerLevel.LevelType.Production;
        }
    }
}
