/*
 * Animates a banner image that slides in from the right, bobs up and down, then slides back out,
 * alternating between two sprites while shown. SetId picks one of five sprite pairs, Fadein
 * activates it and starts the slide, and Fadeout or None end it. Update moves it only while Area
 * is in play mode. Each SetMode resets the frame counter, and the first frame of a mode does that
 * mode's setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Banner : MonoBehaviour
{
	public enum Mode
	{
		none,
		fadein,
		into,
		fadeout,
	}

	public const int BANNER_1 = 1;
	public const int BANNER_2 = 2;
	public const int BANNER_3 = 3;
	public const int BANNER_4 = 4;
	public const int BANNER_5 = 5;

	public Sprite banner_a01;
	public Sprite banner_a02;
	public Sprite banner_b01;
	public Sprite banner_b02;
	public Sprite banner_c01;
	public Sprite banner_c02;
	public Sprite banner_d01;
	public Sprite banner_d02;
	public Sprite banner_e01;
	public Sprite banner_e02;

	Sprite[] banner1List;
	Sprite[] banner2List;
	Sprite[] banner3List;
	Sprite[] banner4List;
	Sprite[] banner5List;
	Sprite[] bannerList;

	int id;
	Mode mode;
	int count;
	float time;
	int spriteNum;
	float moveTime;
	bool isIntoUp;

	void Start()
	{
		banner1List = new Sprite[]{banner_a01, banner_a02};
		banner2List = new Sprite[]{banner_b01, banner_b02};
		banner3List = new Sprite[]{banner_c01, banner_c02};
		banner4List = new Sprite[]{banner_d01, banner_d02};
		banner5List = new Sprite[]{banner_e01, banner_e02};
		bannerList = new Sprite[2];

		SetMode(Mode.none);
	}

	void Update()
	{
		if(Area.Instance.GetMode() != Area.Mode.play) {
			return;
		}

		if(mode == Mode.fadein) {
			if(count == 0) {
				// Ids outside 1–5, including the default 0 before SetId, end the banner at once,
				// and the none block below hides it in this same frame.
				if(id >= 1 && id <= 5) {
					moveTime = 0;
					spriteNum = 0;
					transform.GetComponent<Image>().sprite = bannerList[spriteNum];
					transform.GetComponent<Image>().SetNativeSize();
					transform.localPosition = new Vector3(700, 500);
					this.gameObject.SetActive(true);
				} else {
					SetMode(Mode.none);
				}
			} else {
				// Moves left at 60 units per second whatever the frame rate, so from x 700 it
				// reaches 400 in 5 seconds.
				transform.localPosition += new Vector3(-1, 0) * Time.deltaTime * 60;
				if(transform.localPosition.x <= 400) {
					transform.localPosition = new Vector3(400, 500);
					// The into block below runs in this same frame, so the bobbing starts with no
					// pause.
					SetMode(Mode.into);
				}
			}
		}

		if(mode == Mode.into) {
			// Starting at y 500 with isIntoUp false, it sinks to 470 first, then swings between
			// 470 and 530 at 36 units per second.
			if(isIntoUp) {
				transform.localPosition += new Vector3(0, 0.6f) * Time.deltaTime * 60;
				if(transform.localPosition.y >= 530) {
					isIntoUp = false;
				}
			} else {
				transform.localPosition += new Vector3(0, -0.6f) * Time.deltaTime * 60;
				if(transform.localPosition.y <= 470) {
					isIntoUp = true;
				}
			}
		}

		if(mode == Mode.fadeout) {
			transform.localPosition += new Vector3(1, 0) * Time.deltaTime * 60;
			if(transform.localPosition.x >= 700) {
				SetMode(Mode.none);
			}
		}

		// On the first none frame it parks off screen and deactivates, which stops Update until
		// Fadein activates it again.
		if(mode == Mode.none) {
			if(count == 0) {
				transform.localPosition = new Vector3(1000, 0);
				this.gameObject.SetActive(false);
				isIntoUp = false;
			}
			return;
		}

		moveTime += Time.deltaTime;

		bool isChange = false;

		// Ids 1–3 flip sprites every second, ids 4 and 5 every 2.5 seconds.
		if(id == BANNER_1 || id == BANNER_2 || id == BANNER_3) {
			if(moveTime >= 1) {
				isChange = true;
			}
		} else if(id == BANNER_4 || id == BANNER_5) {
			if(moveTime >= 2.5f) {
				isChange = true;
			}
		}

		if(isChange) {
			moveTime = 0;
			spriteNum = (spriteNum + 1) % 2;
			transform.GetComponent<Image>().sprite = bannerList[spriteNum];
			transform.GetComponent<Image>().SetNativeSize();
		}

		time += Time.deltaTime;
		count++;
	}

	public Mode GetMode()
	{
		return mode;
	}

	public void SetMode(Mode mode)
	{
		this.mode = mode;
		count = 0;
		time = 0;
	}

	public int GetId()
	{
		return id;
	}

	public void SetId(int id)
	{
		this.id = id;

		if(id == BANNER_1) {
			bannerList = banner1List;
		} else if(id == BANNER_2) {
			bannerList = banner2List;
		} else if(id == BANNER_3) {
			bannerList = banner3List;
		} else if(id == BANNER_4) {
			bannerList = banner4List;
		} else if(id == BANNER_5) {
			bannerList = banner5List;
		}
	}

	public void Fadein()
	{
		this.gameObject.SetActive(true);
		SetMode(Mode.fadein);
	}

	public void Fadeout()
	{
		SetMode(Mode.fadeout);
	}

	public void None()
	{
		SetMode(Mode.none);
	}
}
