using UnityEngine;

/// <summary>
/// Holds the game's sprites, filled by the scene. It must be awake before anything touches
/// Baggage, whose static shadow table reads Instance.
/// </summary>
public class ResourceSprite : MonoBehaviour
{
	public static ResourceSprite Instance;

	public Sprite[] monsterFireList;		// 17, by monster id
	public Sprite[] monsterWaterList;		// 17, by monster id
	public Sprite[] monsterSilhouetteList;	// 17, by monster id
	public Sprite[] monsterBossList;		// 22, by monster id (17 to 21 are read)
	public Sprite monsterShadowS;
	public Sprite monsterShadowM;
	public Sprite monsterShadowL;
	public Sprite monsterShadowLL;
	public Sprite treasure;
	public Sprite sign_fire;
	public Sprite sign_water;
	public Sprite sign_other;

	public Sprite[] heroAList;				// 8: idle 0 to 3, sword 4 and 5, fever sword 6 and 7
	public Sprite[] heroBList;
	public Sprite[] numAList;				// 10 digits
	public Sprite[] vesselList;				// 10, by cage level
	public Sprite[] kingAnimList;

	public Sprite monster_17;
	public Sprite monster_18;
	public Sprite monster_19;
	public Sprite monster_20;
	public Sprite monster_21;
	public Sprite[][] battleCharaAllList;	// two heroes of 5 poses
	public Sprite[] battleFairyList;		// 4
	public Sprite[] battleQueenList;		// 2
	public Sprite battleCore;
	public Sprite battleBlow;
	public Sprite battleExplosion;
	public Sprite battleBarrier;
	public Sprite battleMeteo;
	public Sprite battleZan;

	void Awake()
	{
		Instance = this;
	}
}
