/*
 * Runs one planet in a turn-based game: it tracks lives (the unit count shown in TextLives), the
 * owner's levels and the order chosen for the next round, and reacts to static events from
 * ObjectController and GameController. Selection events set IsSelected, and the Protect, MoreUnit
 * and target events become a PlanetState through SetPlanetState. On RunActionEvent the stored
 * order is carried out through PlanetAttack, PlanetProtection and ChangeLives, then cleared; on
 * PreparationActionEvent owned planets gain production. Landing units call HelpByUnit or
 * AttackByUnit, and lives at or below zero hand the planet to the attacker's player.
 */
using System.Linq;

using UnityEngine;

// === RequierComponet
[RequireComponent(typeof(PlanetProtection))]
[RequireComponent(typeof(PlanetAttack))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(PlanetRotate))]
[ExecuteInEditMode]     // permits to run script from Unity without play button
public class Planet : MyMonoBehaviour {

    // === public varibles
    [Header("Planet")]
    public PlanetAttack PlanetAttack;
    public PlanetProtection PlanetProtection;
    public PlanetRotate PlanetRotate;
    public TextMesh TextLives;
    /// <summary>
    /// Read-only from outside; every change goes through ChangeLives, so the clamp to livesMax and
    /// the TextLives refresh happen together.
    /// </summary>
    public int Lives
    {
        get { return lives; } 
    }

    [Header("Selection")]
    public SpriteRenderer Selection;
    /// <summary>
    /// Set by OnSelect and cleared by OnSelectTarget with a null target; the order handlers act
    /// only while it is true.
    /// </summary>
    public bool IsSelected;

    [Header("IconLeft")]
    public GameObject Icon;
    public Sprite IconAttack;
    public Sprite IconProtection;
    public Sprite IconMoreUnits;

    /// <summary>
    /// The three levels are copied from the owner's PlayerLevel by GetPlayer, so they change when
    /// the planet is captured or a round runs.
    /// </summary>
    public int AttackLevel 
    {
        get 
        {
            return attackLevel;
        }
    }
    public int ProtectLevel
    {
        get
        {
            return protectLevel;
        }
    }
    public int LivesLevel {
        get {
            return livesLevel;
        }
    }


    /// <summary>
    /// Last colour given to ChangeColor; ShowArrow paints the arrow with it.
    /// </summary>
    private Color color;

    // === private varibles
    [SerializeField]
    private int livesMax;
    /// <summary>
    /// Starting unit count; while the livesMax field above is 0, ChangeLives leaves it unchanged,
    /// so landings and production have no effect until OnRunAction sets livesMax.
    /// </summary>
    [SerializeField]
    [Header("lives")]
    private int lives = 25;
    [SerializeField]
    [Header("levels")]
    private int attackLevel = 1;
    [SerializeField]
    private int protectLevel = 1;
    [SerializeField]
    private int livesLevel = 1;

    [SerializeField]
    private PlanetType planetType;

    [SerializeField]
    private PlanetState planetState;
    // === enums
    public enum PlanetState
    {
        /// <summary>
        /// NULL means no order for the coming round; Start, OnRunAction and, for neutral planets,
        /// OnPreparationAction reset to it. Special has no case in OnRunAction or SetPlanetState.
        /// </summary>
        Attack, Protect, UnitCreate, Special, NULL
    }
    public enum PlanetType
    {
        Big, Normal, Small
    }

    public PlanetType CurrentPlanetType {
        get {
            return planetType;
        }      
    }

    public PlanetState CurrentPlanetState
    {
        get
        {
            return planetState;
        }
    }

    /// <summary>
    /// Arrow instance pointing at PlanetAttack.Target; it is destroyed before any replacement and
    /// at the end of each round.
    /// </summary>
    GameObject arrow;
    Animator animator;


    /// <summary>
    /// PlayerProperties and PlayerLevel are read from this object; GetPlayer finds it again by
    /// owner.
    /// </summary>
    [SerializeField]
    private GameObject player;

    // === Functions

    // === UnityJobs
    void Start()
    {
        // независящие от уровня параметры планеты инициализирует синжлтон
        PlanetAttack = GetComponent<PlanetAttack>();
        PlanetProtection = GetComponent<PlanetProtection>();
        PlanetRotate = GetComponent<PlanetRotate>();
        TextLives.text = lives.ToString();
        // ChangeColor writes into PlanetAttack and PlanetProtection, so it must follow the
        // GetComponent calls above; false keeps the body sprite white and tints only the text and
        // child objects.
        ChangeColor(Globals.GetColor(this.gameObject), false);
        Selection.enabled = false;
        Icon.GetComponent<SpriteRenderer>().sprite = null;

        planetState = PlanetState.NULL;

        animator = GetComponent<Animator>();
        animator.enabled = false;
        // GetPlayer must run before ChangePlanet, which takes its sprite from the player field
        // that GetPlayer sets.
        GetPlayer();
        ChangePlanet(GetComponent<MyGameObject>().Player);
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
    }

    // === Functions
    void ChangePlanet(Globals.Player p) {
        // The sprite comes from the player field rather than the argument, so GetPlayer must
        // already have run for the current owner.
        Sprite s = player.GetComponent<PlayerProperties>().Planet;
        GetComponent<SpriteRenderer>().sprite = s;
    }

    // change planet color
    void ChangeColor(Color color, bool isChangeBodyColor = false) {
        // With the default false the body stays white, while the lives text, the arrow, and the
        // units and satellites created later take the given colour.
        if (isChangeBodyColor)
            gameObject.GetComponent<SpriteRenderer>().color = color;
        else {
            gameObject.GetComponent<SpriteRenderer>().color = Color.white;
        }
        TextLives.color = color;
        this.color = color;

        PlanetAttack.Color = color;
        PlanetProtection.Color = color;
      
    }

    public GameObject GetTarget() {
        return PlanetProtection.GetTarget();
    }

    // === Collision
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only units whose TargetSuper is this planet count, so units crossing it on the way
        // elsewhere are ignored; friendly ones add a life, hostile ones remove one.
        if (other.tag == "Unit" 
            && other.GetComponent<UnitMove>().TargetSuper == this.gameObject)
        {
            if (Globals.CheckIsSameTeam(this.gameObject, other.gameObject))
            {
                // одинаковые игроки

                // добавляем юнита к своей планете
                HelpByUnit();
            }
            else
            {
                // разные игроки

                // уменьшаем жизнь планеты на 1
                AttackByUnit(other.gameObject);
            }

            // уничтожаем юнита который приземлился на планету
            gameController.ObjectController.DestroyUnit(other.gameObject, ObjectController.DestroyReason.AttackPlanet, other.GetComponent<MyGameObject>().Player);
        }
    }

    public void AttackByUnit(GameObject o)
    {
        // o is the landing unit when called from OnTriggerEnter2D, but PlanetAttack passes the
        // planet itself, so sending units lowers lives without a capture. Example: 1 life and a
        // hostile unit lands, lives becomes 0 and the unit's player takes the planet.
        ChangeLives(-1);
        if (lives <= 0 && o != this.gameObject) {
            PlanetProtection.DestroySatellites();
            // DestroySatellites already zeroes the created count; this also clears the wanted
            // count so ShowSatellites will not rebuild them for the new owner.
            PlanetProtection.CurrentCountSatelite = 0;
            Captured(o.GetComponent<MyGameObject>().Player);
        }
    }

    // вызывается при изменении параметра Lives
    void ChangeLives(int value) {
        
        base.Start();
        // Example with livesMax recomputed to 30: lives 28 and value 5 make 33, so 3 is removed,
        // lives becomes 30 and DestroyUnit runs three times for this planet's player with no unit
        // object. The maximum is recomputed on each call, so a new livesLevel applies at once.
        if (livesMax != 0)
        {
            livesMax = Globals.GetUnitMaxCountByPlanetType(planetType, livesLevel);
            lives += value;

            if (lives > livesMax)
            {
                int removeCount = lives - livesMax;
                lives = livesMax;
                Globals.Player myPlayer = GetComponent<MyGameObject>().Player;
                for (int i = 1; i <= removeCount; ++i)
                {
                    gameController.ObjectController.DestroyUnit(null, ObjectController.DestroyReason.AttackPlanet, myPlayer);
                }
            }
        }
        TextLives.text = lives.ToString();     
    }

    // когда планета захвачена
    void Captured(Globals.Player player) {
        // Order matters: the owner is set first because GetPlayer looks up the player object by
        // it, and GetPlayer must precede ChangePlanet and ChangeLives, which use that object's
        // sprite and the new livesLevel. The capture bonus is added to the 0 or fewer lives left
        // by the last hit.
        GetComponent<MyGameObject>().Player = player;
        ChangeColor(Globals.GetColorPlayer(player));
        gameController.ObjectController.CapturedPlanet(player);
        GetPlayer();
        ChangePlanet(player);
        ChangeLives(Globals.GetUnitCreateWhenCapturedByPlanetType(planetType, livesLevel));
        
    }

    public void HelpByUnit()
    {
        ChangeLives(1);
    }

    // === Events
    void OnEnable()
    {
        // The events are static, so every enabled planet receives each one and the handlers filter
        // by IsSelected or the passed object; unsubscribing in OnDisable stops disabled planets
        // from reacting.
        ObjectController.SelectEvent += OnSelect;
        ObjectController.SelectTargetEvent += OnSelectTarget;
        ObjectController.ProtectEvent += OnProtectSelected;
        ObjectController.MoreUnitEvent += OnMoreUnitEventSelected;
        GameController.RunActionEvent += OnRunAction;
        GameController.PreparationActionEvent += OnPreparationAction;
    }
    void OnDisable()
    {
        ObjectController.SelectEvent -= OnSelect;
        ObjectController.SelectTargetEvent -= OnSelectTarget;
        ObjectController.ProtectEvent -= OnProtectSelected;
        ObjectController.MoreUnitEvent -= OnMoreUnitEventSelected;
        GameController.RunActionEvent -= OnRunAction;
        GameController.PreparationActionEvent -= OnPreparationAction;
    }
    void OnMoreUnitEventSelected() {
        // Only the selected planet takes the order from the buttons.
        if (IsSelected)
            SetPlanetState(PlanetState.UnitCreate);
    }
    void OnProtectSelected()
    {
        if (IsSelected)
            SetPlanetState(PlanetState.Protect);
    }

    /**
      * 
      * @brief Что сделать если прошёл раунд?
      *
      * Создать юнитов здесь
      *
      * @param isLastWasAction был ли последний раунд?
      * @returns ничего
      *
     */
    void OnPreparationAction(bool isLastWasAction)
    {

        // True when the round just finished was an action round; only then do neutral planets drop
        // their order and owned planets gain one round of production, clamped inside ChangeLives.
        // ShowSatellites runs in every case.
        if (isLastWasAction) {
            // у нейтральной планеты сбрасываем состояние
            if (GetComponent<MyGameObject>().Player == Globals.Player.PlayerNeutral)
            {
                planetState = PlanetState.NULL;
            }

            if (GetComponent<MyGameObject>().Player != Globals.Player.PlayerNeutral)
            {
                ChangeLives(Globals.GetUnitCreatePerRoundByPlanetType(this.planetType, livesLevel));
            }
        }

        // если количество спутников всё еще не обновилось
        PlanetProtection.ShowSatellites();
    }
    void OnSelect(GameObject gameObj) {
        // Every planet receives the event; the chosen one shows its selection ring and all others
        // clear theirs.
        if (gameObj == this.gameObject) 
        {
            Selection.enabled = true;
            IsSelected = true;
        }
        else
        {
            Selection.enabled = false;
            IsSelected = false;
        }
    }
    void OnSelectTarget(GameObject o)
    {
        // устанавливаем цель
        if (IsSelected == true)
        {
            // A non-null target gives the Attack order; SetPlanetState destroys the old arrow
            // before ShowArrow draws the new one, so this order must stay. A null target cancels
            // the selection without changing the order.
            if (o != null)
            {
                SetPlanetState(PlanetState.Attack);
                PlanetAttack.Target = o.GetComponent<Planet>();
                ShowArrow();
            }
            else
            {
                Selection.enabled = false;
                IsSelected = false;
            }
        }
    }
    public void ShowArrow() {
        // Показываем стрелку
        if (PlanetAttack.Target != null)
        {
            Destroy(arrow);
            arrow = Instantiate(PlanetAttack.Arrow);
            // Example: this planet at (0,0) and target at (3,4) put the arrow at (1.5,2) with dist
            // 5, rotZ about 53.1 degrees and localScale (5,1,0), so the x scale equals the
            // distance between the planets.
            arrow.transform.position = (PlanetAttack.Target.transform.position + transform.position) * 0.5f;

            // меняем цвет
            arrow.GetComponentInChildren<SpriteRenderer>().color = color;

            // поворачиваем в директиве к цели
            Vector3 dif = PlanetAttack.Target.transform.position - transform.position;

            float dist = dif.magnitude;

            dif.Normalize();

            float rotZ = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;

            arrow.transform.rotation = Quaternion.AngleAxis(rotZ, Vector3.forward);
            arrow.transform.localScale = new Vector3(dist, 1);
        }
    }

    void GetPlayer() {      
        // Takes the first Player-tagged object with the same owner; First throws when none
        // matches. The levels are then copied, so this must run whenever the owner changes.
        player = GameObject.FindGameObjectsWithTag("Player").First(x => x.GetComponent<MyGameObject>().Player == GetComponent<MyGameObject>().Player);
        PlayerLevel plv = player.GetComponent<PlayerLevel>();
        attackLevel = plv.AttackLevel;
        protectLevel = plv.ProtectLevel;
        livesLevel = plv.LivesLevel;

    }

    void OnRunAction() {
        GetPlayer();
        // ChangeLives skips updates while livesMax is 0, so setting it here lets lives change;
        // ChangeLives(0) below then clamps lives to the new maximum without adding any.
        livesMax = Globals.GetUnitMaxCountByPlanetType(planetType, livesLevel);

        // Neutral planets carry out no order and keep their state here; OnPreparationAction clears
        // it.
        if (GetComponent<MyGameObject>().Player != Globals.Player.PlayerNeutral)
        {
            PlanetAttack.UnitSpeed = Globals.GetUnitSpeed(attackLevel);
            // изменяем иконку
            Icon.GetComponent<SpriteRenderer>().sprite = null;

            PlanetRotate.Speed = Globals.GetPlanetSpeedRotateByPlanetType(planetType, protectLevel);

            ChangeLives(0);

            // определяем что делать взависимоти от состояния планеты
            switch (planetState) {
                case PlanetState.Attack:
                        {
                            // LotOf sends 75% of the current lives, truncated.
                            PlanetAttack.Attack(PlanetAttack.AttackPower.LotOf);
                        }
                        break;

                case PlanetState.Protect:
                        {
                            // AddSatellite only raises the wanted count; ShowSatellites after the
                            // switch creates the satellite later.
                            PlanetProtection.AddSatellite();
                        }
                        break; 

                // A planet without an order grows by the production at preparation alone.
                case PlanetState.NULL:
                    break;

                case PlanetState.UnitCreate:
                    {
                        ChangeLives(Globals.GetUnitCreatePerRoundByPlanetType(this.planetType, livesLevel));
                    }
                    break;
            }
            // Removing the arrow and clearing the state makes each order last one round.
            PlanetProtection.ShowSatellites();
            Destroy(arrow);
            planetState = PlanetState.NULL;
        }
    }

    public void SetPlanetState(PlanetState state) {
        planetState = state;
        // Any old arrow is removed; callers that want one call ShowArrow afterwards.
        Destroy(arrow);
        // The icon changes only for planets on the user's team, so other teams' orders stay
        // hidden; Special leaves the icon as it was.
        if (Globals.GetTeamByPlayer(this.gameObject.GetComponent<MyGameObject>().Player) == Globals.GetTeamByPlayer(Globals.Player.User))
        {
            switch (planetState)
            {
                case PlanetState.Attack:
                    Icon.GetComponent<SpriteRenderer>().sprite = IconAttack;
                    break;

                case PlanetState.Protect:
                    Icon.GetComponent<SpriteRenderer>().sprite = IconProtection;
                    break;

                case PlanetState.UnitCreate:
                    Icon.GetComponent<SpriteRenderer>().sprite = IconMoreUnits;
                    break;

                case PlanetState.NULL:
                    Icon.GetComponent<SpriteRenderer>().sprite = null;
                    break;
            }
        }
    }

    public bool GetIsCanAddSatellite()
    {
        return PlanetProtection.isCanAddSatellite();
    }
    public bool GetIsCanAttack() {
        // Strictly greater: a planet with exactly UnitMinCountforAttack lives cannot attack, the
        // same test CreateUnits applies.
        return Lives > Globals.UnitMinCountforAttack;
    }
}
