/*
 * Shows a sign image on the child "Sign(Image)" for an id and color: a silhouette, fire or water
 * sprite for ids 0–16, or one of three category signs for ids 50–52, scaled down for some larger
 * monsters.
 */
using UnityEngine;
using UnityEngine.UI;

public class Car : MonoBehaviour
{
	int id;
	int color;

	public int GetId()
	{
		return id;
	}

	public int GetColor()
	{
		return color;
	}

	/// <summary>
	/// Color defaults to black, so Set(id) alone gives the silhouette; any id without a case, such
	/// as a boss or the treasure, leaves the image with a null sprite.
	/// </summary>
	public void Set(int id, int color = Baggage.COLOR_BLACK)
	{
		this.id = id;
		this.color = color;

		Sprite sprite = null;

		switch(id) {
		case Baggage.ID_MONSTER_0:
		case Baggage.ID_MONSTER_1:
		case Baggage.ID_MONSTER_2:
		case Baggage.ID_MONSTER_3:
		case Baggage.ID_MONSTER_4:
		case Baggage.ID_MONSTER_5:
		case Baggage.ID_MONSTER_6:
		case Baggage.ID_MONSTER_7:
		case Baggage.ID_MONSTER_8:
		case Baggage.ID_MONSTER_9:
		case Baggage.ID_MONSTER_10:
		case Baggage.ID_MONSTER_11:
		case Baggage.ID_MONSTER_12:
		case Baggage.ID_MONSTER_13:
		case Baggage.ID_MONSTER_14:
		case Baggage.ID_MONSTER_15:
		case Baggage.ID_MONSTER_16:
			if(color == Baggage.COLOR_BLACK) {
				sprite = ResourceSprite.Instance.monsterSilhouetteList[id];
			} else if(color == Baggage.COLOR_RED) {
				sprite = ResourceSprite.Instance.monsterFireList[id];
			} else if(color == Baggage.COLOR_BLUE) {
				sprite = ResourceSprite.Instance.monsterWaterList[id];
			}
			break;

		case Baggage.ID_MONSTER_FIRE:
			sprite = ResourceSprite.Instance.sign_fire;
			break;

		case Baggage.ID_MONSTER_WATER:
			sprite = ResourceSprite.Instance.sign_water;
			break;

		case Baggage.ID_OTHER:
			sprite = ResourceSprite.Instance.sign_other;
			break;
		}

		transform.FindChild("Sign(Image)").GetComponent<Image>().sprite = sprite;
		transform.FindChild("Sign(Image)").GetComponent<Image>().SetNativeSize();
		// Applied after SetNativeSize, so id 15, for example, is drawn at 80% of its sprite's
		// native size.
		transform.FindChild("Sign(Image)").transform.localScale = Vector2.one * GetMonsterScale(id);
	}

	float GetMonsterScale(int id)
	{
		switch(id) {
		case Baggage.ID_MONSTER_14: return 0.9f;
		case Baggage.ID_MONSTER_15:	return 0.8f;
		case Baggage.ID_MONSTER_16: return 0.9f;
		default: return 1.0f;
		}
	}
}
