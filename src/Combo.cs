/*
 * Shows a combo count as up to three red digit images, then floats the counter upward for about
 * one second and hides it. Init must run first to cache the digit children, SetStart shows a count
 * and restarts the rise, and Update moves the counter each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Combo : MonoBehaviour {

	private string state = "none";

	float time;

	private GameObject[] cNumObjList;
	private Image[] cNumImageList;

	public Combo(){
	}

	public void Init(){
		cNumObjList = new GameObject[]{
			transform.FindChild( "Cnum0" ).gameObject,
			transform.FindChild( "Cnum1" ).gameObject,
			transform.FindChild( "Cnum2" ).gameObject,
		};
		cNumImageList = new Image[]{
			transform.FindChild( "Cnum0" ).GetComponent<Image>(),
			transform.FindChild( "Cnum1" ).GetComponent<Image>(),
			transform.FindChild( "Cnum2" ).GetComponent<Image>(),
		};
	}
	
	void Update () {
		if(state == "move"){
			this.gameObject.transform.localPosition += new Vector3(0, 2 * Time.deltaTime * 60);
			if(time >= 1){
				this.gameObject.SetActive(false);
				state = "none";
			}
			time += Time.deltaTime;
		}
	}

	public void SetStart(int combo){
		state = "move";

		time = 0;

		bool notZeroFlag = false;
		// Leading zeros stay hidden and a combo of 1 hides every digit. For 45, "045" hides digit
		// 0 and puts the 4 at x = 50*(2-3+1)+40 = 40 and the 5 at x = 90.
		string c = combo.ToString().PadLeft(3, '0');
		for(int i=0; i<3; i++){
			string num = c.Substring(i,1);
			if(num != "0"){
				notZeroFlag = true;
			}
			if(combo == 1){
				notZeroFlag = false;
			}
			if(notZeroFlag != cNumObjList[i].activeSelf){
				cNumObjList[i].SetActive(notZeroFlag);
			}
			if(notZeroFlag){
				cNumImageList[i].sprite = ResourceSprite.Instance.numAList[int.Parse(num)];
				cNumObjList[i].transform.localPosition = new Vector3(50 * (combo.ToString().Length - 3 + i) + 40, 0);
			}
		}
		for(int i=0; i<cNumImageList.Length; i++){
			cNumImageList[i].color = Color.red;
		}
	}
}
