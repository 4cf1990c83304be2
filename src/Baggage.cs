/*
 * Holds one item's id, color, travel distance, optional collection entry and random x offset, and
 * draws it. Set finds its renderers on first use, picks one sprite by id and color for the
 * object's own SpriteRenderer and Image and for the child "Sprite", and gives the child "Shadow" a
 * sprite and height from the static table keyed by id. The static helpers map a chapter to its
 * boss id and test whether an id is a boss.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Baggage : MonoBehaviour
{
	/// <summary>
	/// Ids 0–16 take a red or blue sprite in Set, 17–21 are bosses and 30 is the treasure; each of
	/// these ids has an entry in the shadow table.
	/// </summary>
	public const int ID_MONSTER_0 = 0;
	public const int ID_MONSTER_1 = 1;
	public const int ID_MONSTER_2 = 2;
	public const int ID_MONSTER_3 = 3;
	public const int ID_MONSTER_4 = 4;
	public const int ID_MONSTER_5 = 5;
	public const int ID_MONSTER_6 = 6;
	public const int ID_MONSTER_7 = 7;
	public const int ID_MONSTER_8 = 8;
	public const int ID_MONSTER_9 = 9;
	public const int ID_MONSTER_10 = 10;
	public const int ID_MONSTER_11 = 11;
	public const int ID_MONSTER_12 = 12;
	public const int ID_MONSTER_13 = 13;
	public const int ID_MONSTER_14 = 14;
	public const int ID_MONSTER_15 = 15;
	public const int ID_MONSTER_16 = 16;
	public const int ID_MONSTER_17 = 17;
	public const int ID_MONSTER_18 = 18;
	public const int ID_MONSTER_19 = 19;
	public const int ID_MONSTER_20 = 20;
	public const int ID_MONSTER_21 = 21;
	public const int ID_TREASURE = 30;
	
	/// <summary>
	/// These three ids have no case in Set and no shadow entry; Car.Set draws a sign for each of
	/// them.
	/// </summary>
	public const int ID_MONSTER_FIRE = 50;
	public const int ID_MONSTER_WATER = 51;
	public const int ID_OTHER = 52;

	public const int COLOR_RED = 1;
	public const int COLOR_BLUE = 2;
	public const int COLOR_BLACK = 0;

	public const int STATE_NONE = 0;
	public const int STATE_MOVE = 1;
	public const int STATE_DROP = 2;
	public const int STATE_TO_DROP_1 = 3;
	public const int STATE_TO_DROP_2 = 4;
	public const int STATE_TO_LEAVE_FROM_MOVE = 5;
	public const int STATE_TO_LEAVE_FROM_DROP = 6;
	public const int STATE_TO_LEAVE_FROM_FEVER = 7;

	private int id;
	private int color;
	private float distance;
	/// <summary>
	/// Null until SetSpecial finds a match, and again after ResetSpecial; otherwise it is the
	/// matching row of SettingData.collectionGoodsList itself, not a copy.
	/// </summary>
	private Hashtable special;
	private float randomPosX;
	[HideInInspector]
	public int toDropAnim = 0;
	[HideInInspector]
	public bool fever = false;
	
	[HideInInspector]
	public SpriteRenderer mainSprite;	//BoxCollider2D修正等で使うスプライト
	[HideInInspector]
	public SpriteRenderer subSprite;	//子オブジェクトの見た目用スプライト

	[HideInInspector]
	public Image mainImage;				//ガチャ時に使うイメージ

	[HideInInspector]
	public SpriteRenderer shadowSprite;

    //モンスターの影リスト
	private static Dictionary<int, Hashtable> monsterShadowList = new Dictionary<int, Hashtable>
	{
		{0, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.45f}}},
		{1, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.45f}}},
		{2, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.35f}}},
		{3, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.15f}}},
		{4, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.4f}}},
		{5, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.6f}}},
		{6, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.5f}}},
		{7, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.55f}}},
		{8, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.45f}}},
		{9, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.55f}}},
		{10, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.55f}}},
		{11, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.55f}}},
		{12, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.55f}}},
		{13, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowS}, {"posY", -0.55f}}},
		{14, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowM}, {"posY", -0.85f}}},
		{15, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowM}, {"posY", -0.85f}}},
		{16, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowM}, {"posY", -0.65f}}},
		{17, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowL}, {"posY", -1.1f}}},
		{18, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowL}, {"posY", -0.8f}}},
		{19, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowL}, {"posY", -1.1f}}},
		{20, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowLL}, {"posY", -0.75f}}},
		{21, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowLL}, {"posY", -1.6f}}},
		{30, new Hashtable(){{"shadow", ResourceSprite.Instance.monsterShadowM}, {"posY", -0.45f}}},
	};

    //idを取得
	public int GetId()
	{
		return id;
	}

	//色を取得
	public int GetColor()
	{
		return color;
	}

    //idをセット
	public void Set(int id, int color)
	{
		// Each reference is looked up only while it is still null, so later calls reuse it; a
		// missing child named "Sprite" or "Shadow" makes GetComponent run on null and throw.
		if(mainSprite == null) {
			mainSprite = GetComponent<SpriteRenderer>();
		}

		if(subSprite == null) {
			subSprite = transform.FindChild("Sprite").GetComponent<SpriteRenderer>();
		}

		if(mainImage == null) {
			mainImage = GetComponent<Image>();
		}

		if(shadowSprite == null) {
			shadowSprite = transform.FindChild("Shadow").GetComponent<SpriteRenderer>();
		}

		this.id = id;
		this.color = color;

		Sprite sprite = null;
		Sprite shadow = null;
		// An id with no case below leaves sprite and shadow null and posY 0, so every renderer is
		// cleared and the shadow sits at the pivot.
		float posY = 0;

		switch(id) {
		case ID_MONSTER_0:
		case ID_MONSTER_1:
		case ID_MONSTER_2:
		case ID_MONSTER_3:
		case ID_MONSTER_4:
		case ID_MONSTER_5:
		case ID_MONSTER_6:
		case ID_MONSTER_7:
		case ID_MONSTER_8:
		case ID_MONSTER_9:
		case ID_MONSTER_10:
		case ID_MONSTER_11:
		case ID_MONSTER_12:
		case ID_MONSTER_13:
		case ID_MONSTER_14:
		case ID_MONSTER_15:
		case ID_MONSTER_16:
			// A color other than red or blue, such as black, leaves sprite null, but the shadow is
			// still set.
			if(color == COLOR_RED) {
				sprite = ResourceSprite.Instance.monsterFireList[id];
			} else if(color == COLOR_BLUE) {
				sprite = ResourceSprite.Instance.monsterWaterList[id];
			}
			shadow = GetMonsterShadowSprite(id);
			posY = GetMonsterShadowPosY(id);
			break;
		
		case ID_MONSTER_17:
		case ID_MONSTER_18:
		case ID_MONSTER_19:
		case ID_MONSTER_20:
		case ID_MONSTER_21:
			// The boss list is indexed by the id itself (17–21), not by the chapter.
			sprite = ResourceSprite.Instance.monsterBossList[id];
			shadow = GetMonsterShadowSprite(id);
			posY = GetMonsterShadowPosY(id);
			break;

		case ID_TREASURE:
			sprite = ResourceSprite.Instance.treasure;
			shadow = GetMonsterShadowSprite(id);
			posY = GetMonsterShadowPosY(id);
			break;
		}

		mainSprite.sprite = sprite;
		subSprite.sprite = sprite;
		mainImage.sprite = sprite;
		// SetNativeSize resizes the Image to the sprite it has just been given.
		mainImage.SetNativeSize();
		// posY is a local offset below the pivot, e.g. -1.6 for id 21 and -0.45 for id 0.
		shadowSprite.transform.localPosition = new Vector3(0, posY);
		shadowSprite.sprite = shadow;
	}

    //移動できる距離を取得
	public float GetDistance()
	{
		return distance;
	}

    //移動できる距離をセット
	public void SetDistance(float distance)
	{
		this.distance = distance;
	}

    //収集物を取得
	public Hashtable GetSpecial()
	{
		return special;
	}

    //収集物をセット
	public void SetSpecial(int sId)
	{
		// The first row whose "id" equals sId wins; if none matches, special keeps whatever it
		// held before rather than becoming null.
		for(int i=0; i<SettingData.collectionGoodsList.Length; i++) {
			// Unboxing cast, so each row's "id" must be stored as an int.
			int id = (int)SettingData.collectionGoodsList[i]["id"];
			if(id == sId) {
				special = SettingData.collectionGoodsList[i];
				break;
			}
		}
	}

	//収集物をリセット
	public void ResetSpecial()
	{
		special = null;
	}

	public float GetRandomPosX()
	{
		return randomPosX;
	}

	public void SetRandomPosX(float randomPosX)
	{
		this.randomPosX = randomPosX;
	}

	public static int GetBossId(int chapter)
	{
		// Chapters 0–4 map in order to 17–21; any other chapter, negative or above 4, falls back
		// to 17.
		switch(chapter) {
		case 0: return ID_MONSTER_17;
		case 1: return ID_MONSTER_18;
		case 2: return ID_MONSTER_19;
		case 3: return ID_MONSTER_20;
		case 4: return ID_MONSTER_21;
		default: return ID_MONSTER_17;
		}
	}

	public static bool IsBoss(int id)
	{
		switch(id) {
		case ID_MONSTER_17:
		case ID_MONSTER_18:
		case ID_MONSTER_19:
		case ID_MONSTER_20:
		case ID_MONSTER_21:
			return true;
		default:
			return false;
		}
	}
	
	/// <summary>
	/// The table is filled from ResourceSprite.Instance when the class is first initialized, so
	/// that instance must already exist; the lookup throws KeyNotFoundException for an id not in
	/// it, such as 50–52.
	/// </summary>
	public Sprite GetMonsterShadowSprite(int id)
	{
		Hashtable monster = monsterShadowList[id];
		return (Sprite)monster["shadow"];
	}

	public float GetMonsterShadowPosY(int id)
	{
		Hashtable monster = monsterShadowList[id];
		// Unboxing needs a stored float, which is why each posY literal has the f suffix; an int
		// there would throw InvalidCastException.
		return (float)monster["posY"];
	}
}
