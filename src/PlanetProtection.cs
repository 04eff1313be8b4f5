using System.Collections.Generic;
using UnityEngine;

public class PlanetProtection : PlanetComponent {

    // === public varibles
    public GameObject Satelite;
    public int CurrentCountSatelite;

    // === private varibles
    [SerializeField]
    private int currentCreatedCountSatelite;
    [SerializeField]
    private List<GameObject> satelliteList;
    public Color Color;

    public float SatelliteRadius = 0.7f;

    // === Functions

    // === UnityJobs
    void Start() {
        satelliteList = new List<GameObject>();
        base.Start();
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// создаём спутник и сразу распологаем его по диствантной окружности
    /// </summary>
    private void CreateSatellite() {
        // There are only four fixed slots, so SatelliteMaxCount is assumed to be at most 4;
        // further satellites stay at the planet centre. A creation queued once too often makes none.
        if (currentCreatedCountSatelite < CurrentCountSatelite && currentCreatedCountSatelite + 1 <= Globals.SatelliteMaxCount) {          

            Vector3 posForBegin = transform.position;

            // создаём спутник
            GameObject satellite = Instantiate(Satelite, posForBegin, transform.rotation);
            // присваеавем спутник как child элемет
            satellite.transform.SetParent(transform);
            // одним из 4-х вариантов: первый угол, где спутника нет
            int slot = 0;
            while (satelliteList.Exists(s => SlotOf(s.transform.localPosition) == slot))
                slot++;
            switch (slot) {
                case 0:
                    // Slots are corners of a square at SatelliteRadius in local space, which turns
                    // with the rotating planet.
                    posForBegin = new Vector3(SatelliteRadius, -SatelliteRadius);
                break;
                
                case 1:
                    posForBegin = new Vector3(SatelliteRadius, SatelliteRadius);
                break;

                case 2:
                    posForBegin = new Vector3(-SatelliteRadius, SatelliteRadius);
                break;

                case 3:
                    posForBegin = new Vector3(-SatelliteRadius, -SatelliteRadius);
                    break;
        }
            satellite.transform.localPosition = posForBegin;
            
            // отдаём сателлиту скрипт который заставляет спутник вращаться
            satellite.GetComponent<Satellite>().SatelliteRotate.Planet = planet;
            satellite.GetComponent<SpriteRenderer>().color = Color;

            satellite.GetComponent<MyGameObject>().Player = GetComponent<MyGameObject>().Player;
            // добавляем в список
            satelliteList.Add(satellite);
            currentCreatedCountSatelite++;
        }
    }

    // угол по знакам локальной позиции: 0 (+,-), 1 (+,+), 2 (-,+), 3 (-,-)
    private static int SlotOf(Vector3 position) {
        return position.x > 0 ? (position.y < 0 ? 0 : 1) : (position.y > 0 ? 2 : 3);
    }

    // нужна для того чтоб показать реальное количество спутников после "Protect" и изменёного CurrentCountSatelite
    public void ShowSatellites() { 
        // Each missing satellite is scheduled 0.1 s later. Several Invokes of the same method
        // queue up separately, and each one checks the wanted count and the maximum again.
        for (int i = currentCreatedCountSatelite; i < CurrentCountSatelite; ++i) {
            Invoke("CreateSatellite", 0.1f);
        }
    }

    public bool isCanAddSatellite() {
        return currentCreatedCountSatelite + 1 <= Globals.SatelliteMaxCount;
    }

    public void DestroySatellites() {
        foreach (GameObject p in satelliteList)
            Destroy(p.gameObject);
        satelliteList.Clear();
        currentCreatedCountSatelite = 0;
    }

    public void DestroySatellite(GameObject satellite) {        
        satelliteList.Remove(satellite);
        // The count tracks the created objects, so removing one lets ShowSatellites rebuild it if
        // CurrentCountSatelite is still higher.
        currentCreatedCountSatelite--;
        Destroy(satellite);
    }

    public GameObject GetTarget() {
        // Attackers aim at the first satellite while any remain, and at the planet itself after
        // that.
        if (satelliteList.Count > 0)
        {
            return satelliteList[0];
        }
        else
        {
            return gameObject;
        }
    }

    // === Events
    void OnEnable()
    {
        
    }
    void OnDisable()
    {
        
    }

    // вызывается при сбросе раунда (последний раунд)
    public void AddSatellite() {        
        // The desired count is capped at SatelliteMaxCount; the objects appear on the next
        // ShowSatellites call.
        CurrentCountSatelite = CurrentCountSatelite < Globals.SatelliteMaxCount ? CurrentCountSatelite + 1 : Globals.SatelliteMaxCount;
    }
}
