/*
 * Animates one hero image: normally it shows the hero sprite at the conveyor's braveNum each
 * frame, and after SetSword it shows two swing poses for 0.15 seconds each before going back.
 * SetFever chooses between the normal and fever poses. Update runs only while Area is in play mode
 * or the conveyor is moving.
 */
using UnityEngine;
using UnityEngine.UI;

public class Brave : MonoBehaviour
{
	public enum Type
	{
		heroA,
		heroB,
	}

	public const int NORMAL = 0;
	public const int FEVER = 1;

	MainManager mm;
	ResourceSprite rs;
	Area area;
	Conveyor conveyor;
	
	public Type type;

	int id;
	public int level;
	float time;
	float nextTime;
	float moveTime;
	int spriteNum;
	Sprite[] spriteList;
	Image braveImage;
	float shakeTime;
	int shakeNum = -1;
		
	void Start()
	{
		mm = MainManager.Instance;
		rs = ResourceSprite.Instance;
		area = Area.Instance;
		conveyor = area.transform.FindChild("Conveyor").GetComponent<Conveyor>();
		braveImage = transform.FindChild("Brave(Image)").GetComponent<Image>();

		SetFever(false);
	}

	void Update()
	{
		if(area.GetMode() != Area.Mode.play) {
			if(conveyor.GetMode() != Conveyor.Mode.move) {
				return;
			}
		}

		moveTime += Time.deltaTime;
		time += Time.deltaTime;
		
		if(shakeNum == -1) {
			if(type == Type.heroA) {
				braveImage.sprite = rs.heroAList[conveyor.braveNum];
				braveImage.SetNativeSize();
			} else if(type == Type.heroB) {
				braveImage.sprite = rs.heroBList[conveyor.braveNum];
				braveImage.SetNativeSize();
			}
		} else if(shakeNum >= 0) {
			bool change = false;

			// When pose 0 times out, the shakeNum == 1 block runs in the same pass with shakeTime
			// 0, so pose 1 shows at once; a normal swing shows list entries 4 then 5, a fever
			// swing 6 then 7.
			if(shakeNum == 0) {
				if(shakeTime == 0) {
					change = true;
				} else if(shakeTime >= 0.15f) {
					shakeNum = 1;
					shakeTime = 0;
				}
			} 
			
			if(shakeNum == 1) {
				if(shakeTime == 0) {
					change = true;
				} else if(shakeTime >= 0.15f) {
					shakeNum = -1;
				}
			}

			if(change) {			
				if(type == Type.heroA) {
					if(id == FEVER) {
						braveImage.sprite = rs.heroAList[shakeNum + 6];
					} else {
						braveImage.sprite = rs.heroAList[shakeNum + 4];
					}
				} else if(type == Type.heroB) {
					if(id == FEVER) {
						braveImage.sprite = rs.heroBList[shakeNum + 6];
					} else {
						braveImage.sprite = rs.heroBList[shakeNum + 4];
					}
				}
			}
			
			shakeTime += Time.deltaTime;
		} 
	}

	public void SetSword()
	{
		shakeNum = 0;
		shakeTime = 0;
	}
	
	public void SetFever(bool isFever)
	{
		moveTime = 0;
		spriteNum = 0;

		if(isFever) {
			id = FEVER;
		} else {
			id = NORMAL;
		}
	}
}
