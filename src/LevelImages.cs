using UnityEngine;

/// <summary>
/// Holds sprite references only; nothing here assigns them, so any left empty in the Inspector
/// stays null for readers.
/// </summary>
public class LevelImages : MonoBehaviour {

	public Sprite HeroSprite;
	public Sprite GirlSprite;
	public Sprite RedEnemySprite;
	public Sprite FriendSprite;
	public Sprite OrangeEnemySprite;
     public Sprite VioletEnemySprite;
     public Sprite AttackSprite;
     public Sprite ProtectionSprite;
     public Sprite ProductionSprite;
     public Sprite ExperiencePlusSprite;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
