using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

public class ObjectController : MonoBehaviour
{
    /// <summary>
    /// Событие выбраного объекта (планетки).
    /// </summary>
    /// <param name="gameobj"></param>
    public delegate void SelectEventHandler(GameObject gameobj);
    public static event SelectEventHandler SelectEvent;                // Событие выбраного объекта.
    public delegate void SelectTargetEventHandler(GameObject gameobj);
    public static event SelectTargetEventHandler SelectTargetEvent;    // Событие выбранной цели.
    public delegate void ProtectEventHandler();
    public static event ProtectEventHandler ProtectEvent;              // Событие защиты планеты.
    public delegate void MoreUnitEventHandler();
    public static event MoreUnitEventHandler MoreUnitEvent;            // Событие генерации большого количества юнитов от планеты.
    public delegate void DestroyUnitEventHandler(Globals.Player player, DestroyReason reason);
    public static event DestroyUnitEventHandler DestroyUnitEvent;      // Событие уничтожения юнита.
    public delegate void CapturedPlanetEventHandler(Globals.Player player);
    public static event CapturedPlanetEventHandler CapturedPlanetEvent;    // Событие захвата планеты.
    public delegate void AddLevelToEventHandler(PlayerLevel.LevelType levelType);
    public static event AddLevelToEventHandler AddLevelToEvent;        // Событие добавления государству уровня.

    public GameObject Unit;
    /// <summary>
    /// Pooled units are parked at this far-off position while inactive.
    /// </summary>
    private Vector2 positionDefault = new Vector2(-99f, -99f);
    private Quaternion rotationDefault = Quaternion.identity;
    [SerializeField]
    private List<GameObject> unitList;
    [SerializeField]
    private int unitCreatedCount;


    private GameController gameController;                      // Ссылка на контроллер игрового процесса.
    private List<Planet> userPlanets;                           // Список планет государства пользователя
    private GameObject selectedPlanet;
    private Planet currentPlanetWithoutState;

    public enum DestroyReason
    {
        AttackPlanet,
        AttackedBySatellite
    }


    /// <summary>
    /// Метод вызывается при запуске игры.
    /// </summary>
    void Start()
    {
        gameController = FindObjectOfType<GameController>();     // Получаем ссылку на контроллер игрового процесса.

        PrepareUnitPool();
        InitUserPlanets();
    }

    /// <summary>
    /// Метод вызывается при каждом обновлении кадра.
    /// </summary>
    void Update()
    {
        // Only a single finger starting a touch counts, so multi-touch gestures such as pinch zoom
        // don't select planets.
        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
            Touch(Input.touches[0].position);
    }

    /// <summary>
    /// Метод вызывается при активации объекта.
    /// </summary>
    private void OnEnable()
    {
        GameController.PreparationActionEvent += OnPreparationAction;
    }

    /// <summary>
    /// Метод вызывается при деактивации объекта.
    /// </summary>
    private void OnDisable()
    {
        GameController.PreparationActionEvent -= OnPreparationAction;
    }

    /// <summary>
    /// Обработчик события: новый ход или начало расчета хода.
    /// </summary>
    /// <param name="isLastWasAction">если false то новый ход, если true - то начало расчета хода</param>
    private void OnPreparationAction(bool isLastWasAction)
    {
        // The planet list is refreshed only when a turn calculation starts, because ownership
        // changes during the action phase.
        if (isLastWasAction)
            InitUserPlanets();
    }


    /// <summary>
    /// Инициализация списка собственных планет и подсчет их количества.
    /// </summary>
    private void InitUserPlanets()
    {
        userPlanets = GameObject
             .FindGameObjectsWithTag("Planet")
             .Where(x => x.GetComponent<MyGameObject>().Player == Globals.Player.User)
             .Select(x => x.GetComponent<Planet>())
             .ToList();
    }

    /// <summary>
    /// Получить количество собственных планет, без состояния.
    /// </summary>
    /// <param name="reCalculate">производить ли повторный пересчет количества планет.</param>
    /// <returns></returns>
    public int GetCountUserPlanetsWithoutState(bool reCalculate)
    {
        if (reCalculate)
            InitUserPlanets();
        return userPlanets.Count(x => x.CurrentPlanetState == Planet.PlanetState.NULL);
    }

    /// <summary>
    /// Получить следующую планету без состояния
    /// </summary>
    public GameObject GetNextUserPlanetWithoutState()
    {
        // The list is built from userPlanets as cached by the last InitUserPlanets call. It is not
        // recalculated here, so planets captured or lost since then are not reflected.
        var planets = userPlanets.Where(x => x.CurrentPlanetState == Planet.PlanetState.NULL).ToList();
        int currentPlanetNumber = 0;

        // With every planet ordered there is no next one.
        if (planets.Count == 0)
            return null;
        if (currentPlanetWithoutState != null && planets.Contains(currentPlanetWithoutState))
            currentPlanetNumber = planets.IndexOf(currentPlanetWithoutState);

        // Cycles to the next planet without a state, wrapping from the last back to the first.
        // Example: with 3 such planets and the current one at index 2, 2 + 1 == 3, so the first
        // planet is picked. When the remembered planet is no longer in the list, the search starts
        // from index 0, so index 1 comes next.
        currentPlanetWithoutState = (currentPlanetNumber + 1 == planets.Count) ? planets.First() : planets[currentPlanetNumber + 1];
        return currentPlanetWithoutState.gameObject;
    }

    /// <summary>
    /// Метод возвращающий игровой объект по точке нажатия.
    /// </summary>
    /// <param name="position">координаты точки нажатия</param>
    /// <param name="isDbClick">двойное нажатие</param>
    private void Touch(Vector3 position, bool isDbClick = false)
    {
        Ray ray = Camera.main.ScreenPointToRay(position);

        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);       // На позиции нажатия пускаем невидимый луч и смотрим, на какой объект мы попадаем
        // SelectEvent must have a subscriber before any tap is handled. The other events are
        // invoked without a null check, so they also need listeners.
        if (SelectEvent != null && hit.collider != null && hit.collider.tag == "Planet")
        {
            if (gameController.CurrentGameState == GameController.GameState.TargetSelection)  // выбор цели
            {
                // Tapping the already selected planet during target selection sends a null target,
                // which cancels the attack. The state returns to preparation in both cases.
                if (selectedPlanet != hit.collider.gameObject)
                    SelectTargetEvent.Invoke(hit.collider.gameObject);
                else
                    SelectTargetEvent.Invoke(null);
                gameController.SetStateAsPreparation();
            }
            else if (gameController.CurrentGameState == GameController.GameState.Preparation        // Если мы не в состоянии контекстного меню или выбора цели, то вызываем событие регистрации объекта
                && hit.collider.gameObject.GetComponent<MyGameObject>().Player == Globals.Player.User)
            {
                SelectEvent.Invoke(hit.collider.gameObject);
                gameController.SetStateAsContextMenu();
                selectedPlanet = hit.collider.gameObject;
            }
            else if (gameController.CurrentGameState == GameController.GameState.ContextMenu           //если мы в состоянии контекстного меню, нажатие сбрасывает контекстное меню
                && hit.collider.gameObject.GetComponent<MyGameObject>().Player == Globals.Player.User)
            {
                // In the context menu, only a tap on the same planet closes the menu and restores
                // the camera. Taps on other own planets are ignored.
                if (selectedPlanet == hit.collider.gameObject)
                {
                    SelectEvent.Invoke(null);
                    gameController.SetStateAsPreparation();
                    Camera.main.GetComponent<CameraCentering>().ReturnToPreviousPosition();
                    Camera.main.GetComponent<CameraZoom>().ReturnToPreviousScale();
                }
            }
        }
    }

    public void Deselect()
    {
        SelectEvent.Invoke(null);
    }

    public void ProtectPlanet()
    {
        ProtectEvent.Invoke();
    }

    public void MoreUnitPlanet()
    {
        MoreUnitEvent.Invoke();
    }

    #region PoolUnits

    private void PrepareUnitPool()
    {
        unitCreatedCount = 0;
        unitList = new List<GameObject>();
        // 300 units are created up front and kept inactive, to avoid instantiating during play.
        for (int i = 0; i < 300; i++)
            addUnitToPool();
    }

    private void addUnitToPool()
    {
        GameObject unitObj = Instantiate(Unit, positionDefault, rotationDefault);
        unitList.Add(unitObj);
        unitObj.SetActive(false);
    }

    public GameObject CreateUnit(Vector3 pos, Quaternion quaternion)
    {
        // An empty pool grows by one instance instead of failing, so the 300 prepared units are a
        // starting size, not a limit.
        if (unitList.Count == 0)
            addUnitToPool();
        GameObject unit = unitList[0];
        unit.transform.position = pos;
        unit.transform.rotation = quaternion;
        unit.GetComponent<UnitMove>().Target = null;
        unit.GetComponent<UnitMove>().TargetSuper = null;
        unit.SetActive(true);
        // The unit leaves the free list only after it has been reset and activated.
        // unitCreatedCount tracks how many units are out of the pool.
        unitList.Remove(unit);
        unitCreatedCount++;
        return unit;
    }

    public void DestroyUnit(GameObject unit, DestroyReason reason, Globals.Player player)
    {
        if (unit != null)
        {
            unit.transform.position = positionDefault;
            unit.transform.rotation = rotationDefault;
            unit.GetComponent<UnitMove>().Target = null;
            unit.GetComponent<UnitMove>().TargetSuper = null;
            unit.GetComponent<UnitMove>().IsGettingTarget = false;
            unit.SetActive(false);
            unitList.Add(unit);
            unitCreatedCount--;

            // When the last active unit returns to the pool, the turn may be over. The coroutine
            // checks again after a delay, in case new units were spawned meanwhile.
            if (unitCreatedCount == 0)
                StartCoroutine(CheckUnitsIsCreatedCoroutine());
        }
        // This fires even when unit is null, so listeners are still told about the destroy reason
        // for the player.
        DestroyUnitEvent.Invoke(player, reason);
    }

    public void CheckUnitsIsCreated()
    {
        StartCoroutine(CheckUnitsIsCreatedCoroutine());
    }

    private System.Collections.IEnumerator CheckUnitsIsCreatedCoroutine()
    {
        yield return new WaitForSeconds(2f);
        // The count is read again after the wait, because units created during the two seconds
        // cancel the switch back to preparation.
        if (unitCreatedCount == 0)
            gameController.SetStateAsPreparation(true);
    }

    #endregion

    public void CapturedPlanet( Globals.Player player)
    {
        CapturedPlanetEvent.Invoke(player);
    }

    public void AddLevelTo(PlayerLevel.LevelType levelType)
    {
        AddLevelToEvent.Invoke(levelType);
    }
}
