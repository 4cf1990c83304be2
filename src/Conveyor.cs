/*
 * Runs a scrolling conveyor with a pool of baggage items and a cage that collects them. In move
 * mode, Update turns flick acceleration, braking and the upgrade limits into a speed, advances the
 * distance dMeter, and places belts and baggage from that distance. Items whose depth falls below
 * zero move into random free cage slots. The three level properties read SettingData tables,
 * refresh the level digits in the UI and, for the cage, lay out the slots again. Start restores
 * distance, cage contents and levels from PlayerPrefs, in that order; SetKing animates the driver
 * from the same distance and timers.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Conveyor : MonoBehaviour {

	#region Field

	// 定数
	[HideInInspector]
	public enum Mode{
		stop,		// 止まっている
		move,		// 動いてます
		none,		// 何もしません
	}

	/// <summary>
	/// Seconds the motor-level display runs; SetKing counts it down and then starts a 3-second
	/// cooldown.
	/// </summary>
	private const float MOTOR_TEXT_MAX_TIME = 5.0f;
	/// <summary>
	/// Seconds the oil display runs; Update also uses it as a threshold, so the display starts only
	/// once both noBrake_time and max_time have fallen to 2 seconds or less.
	/// </summary>
	private const float OIL_TEXT_MAX_TIME = 2.0f;
	
	// 変数
	private MainManager mm;
	private ResourceSprite rs;
	private Area area;

	private Mode mode;
	private int count;
	/// <summary>
	/// Distance travelled, kept as a double. Belt and baggage depths are derived from it by
	/// dividing by 0.0017.
	/// </summary>
	private double dMeter;
	private float speed;
	private float accel;
	private float accel_brake;
	private float speed_min;
	private float speed_max;

	/// <summary>
	/// Seconds that speed stays pinned at speed_max once it reaches it; the value comes from the
	/// oil level.
	/// </summary>
	private float continuation_max_time;

	/// <summary>
	/// Number of filled slots in dropBaggageList; it goes up when an item is placed and down in
	/// DestroyBaggage.
	/// </summary>
	private int dropCount;
	private int dropCount_max;
	private int _motorLevel;		// 初期値は0
	private int _oilLevel;			// 初期値は0
	private int _cageLevel;			// 初期値は0

	/// <summary>
	/// All four are created in Start. baggageList is the fixed pool of items; baggageMoveList holds
	/// items on the belt; dropBaggageList holds cage slots by index, with null for an empty slot.
	/// </summary>
	private List<GameObject> beltList;
	private List<Baggage> baggageList;
	private List<Baggage> baggageMoveList;
	private List<Baggage> dropBaggageList;

	/// <summary>
	/// Seconds left of forced maximum speed; 0 means no hold is running.
	/// </summary>
	private float max_time;
	/// <summary>
	/// Seconds after a flick during which the brake is skipped.
	/// </summary>
	private float noBrake_time;
	/// <summary>
	/// Each *_text_time counts down while its display runs, and the matching *_non_time is a
	/// 3-second cooldown before it can start again.
	/// </summary>
	private float motor_text_time;
	private float oil_text_time;
	private float motor_text_non_time;
	private float oil_text_non_time;
	/// <summary>
	/// Set by AddAccel and cleared in Update after choosing a sound effect.
	/// </summary>
	private bool flick_flag;
	/// <summary>
	/// Set by a flick and cleared the first time speed then reaches speed_max, which starts the
	/// motor display.
	/// </summary>
	private bool motor_flick_flag;

	/// <summary>
	/// Frame index into rs.kingAnimList; kingTurnMeter holds the dMeter value at the last frame
	/// change.
	/// </summary>
	private int kingNum;
	private float kingTurnMeter;

	/// <summary>
	/// Counts SetKing calls while the oil display runs; the sweat object toggles every 8 calls.
	/// </summary>
	private int sweatCount;
	[HideInInspector]
	public int braveNum;

	/// <summary>
	/// Starting position of the driver, cached on the first SetKing call; 0 is treated as not yet
	/// cached.
	/// </summary>
	private float initPX;
	private float initPY;
	private float rot;

	#endregion

	#region プロパティメソッド

	/// <summary>
	/// Values outside the SettingData table are ignored. The UI shows level+1: level 3 shows a
	/// single 4, and level 9 turns on the second digit to show 10. area and rs must already be set,
	/// which Start does before assigning levels.
	/// </summary>
	public int motorLevel {
		get { return _motorLevel; }
		set {
			if(value < 0) return;
			if(value >= SettingData.speedMaxLevelList.Length) return;

			_motorLevel = value;
			speed_max = SettingData.speedMaxLevelList[value];
			speed_min = SettingData.speedMinLevelList[value];
			if(_motorLevel == 9){
				area.transform.parent.FindChild("UI/Powerup/Motor/Level1").gameObject.SetActive(true);
				area.transform.parent.FindChild("UI/Powerup/Motor/Level1").GetComponent<Image>().sprite = rs.numAList[1];
				area.transform.parent.FindChild("UI/Powerup/Motor/Level0").GetComponent<Image>().sprite = rs.numAList[0];
			}else{
				area.transform.parent.FindChild("UI/Powerup/Motor/Level1").gameObject.SetActive(false);
				area.transform.parent.FindChild("UI/Powerup/Motor/Level0").GetComponent<Image>().sprite = rs.numAList[_motorLevel+1];
			}
		}
	}
	/// <summary>
	/// Sets the brake strength and the max-speed hold time, and updates the same two-digit level
	/// display as motorLevel.
	/// </summary>
	public int oilLevel {
		get { return _oilLevel; }
		set {
			if(value < 0) return;
			if(value >= SettingData.accelBrakeLevelList.Length) return;
			
			_oilLevel = value;
			accel_brake = SettingData.accelBrakeLevelList[_oilLevel];
			continuation_max_time = SettingData.continuationMaxTimeLevelList[_oilLevel];
			if(_oilLevel == 9){
				area.transform.parent.FindChild("UI/Powerup/Oil/Level1").gameObject.SetActive(true);
				area.transform.parent.FindChild("UI/Powerup/Oil/Level1").GetComponent<Image>().sprite = rs.numAList[1];
				area.transform.parent.FindChild("UI/Powerup/Oil/Level0").GetComponent<Image>().sprite = rs.numAList[0];
			}else{
				area.transform.parent.FindChild("UI/Powerup/Oil/Level1").gameObject.SetActive(false);
				area.transform.parent.FindChild("UI/Powerup/Oil/Level0").GetComponent<Image>().sprite = rs.numAList[_oilLevel+1];
			}
		}
	}
	/// <summary>
	/// Sets the cage capacity, swaps and resizes the vessel sprite, then lays out the cage slots
	/// again for the new level's grid.
	/// </summary>
	public int cageLevel {
		get { return _cageLevel; }
		set {
			if(value < 0) return;
			if(value >= SettingData.dropCountMaxList.Length) return;

			_cageLevel = value;
			dropCount_max = SettingData.dropCountMaxList[value];
			if(_cageLevel == 9){
				area.transform.parent.FindChild("UI/Powerup/Cage/Level1").gameObject.SetActive(true);
				area.transform.parent.FindChild("UI/Powerup/Cage/Level1").GetComponent<Image>().sprite = rs.numAList[1];
				area.transform.parent.FindChild("UI/Powerup/Cage/Level0").GetComponent<Image>().sprite = rs.numAList[0];
			}else{
				area.transform.parent.FindChild("UI/Powerup/Cage/Level1").gameObject.SetActive(false);
				area.transform.parent.FindChild("UI/Powerup/Cage/Level0").GetComponent<Image>().sprite = rs.numAList[_cageLevel+1];
			}
			area.transform.parent.FindChild( "UI_Move/Vessel(Image)" ).GetComponent<Image>().sprite =  rs.vesselList[_cageLevel];
			area.transform.parent.FindChild( "UI_Move/Vessel(Image)" ).GetComponent<Image>().SetNativeSize();
			SetDropBaggagePosition();
		}
	}

	#endregion

	#region メソッド

	// Use this for initialization
	void Start () {
		mm = MainManager.Instance;
		rs = ResourceSprite.Instance;
		area = Area.Instance;


		// kingTurnMeter starts at the restored distance, so the driver does not advance a frame
		// straight away.
		dMeter = PlayerPrefs.GetFloat("meter");
		kingTurnMeter = (float)dMeter;

		beltList = new List<GameObject>();
		baggageMoveList = new List<Baggage>();
		baggageList = new List<Baggage>();
		// Filled with nulls up to its capacity, so there is one slot for every item of the largest
		// cage, whatever the current level.
		dropBaggageList = new List<Baggage>(SettingData.dropCountMaxList[9]);
		for(int i=0; i<dropBaggageList.Capacity; i++){
			dropBaggageList.Add(null);
		}

		// Belts and the baggage pool must exist before the saved cage is restored, because
		// restoring draws items from the pool.
		MakeBelt();
		SetBeltPosition();
		MakeBaggage();

		// Each slot takes five characters: a two-digit id, a two-digit special id and a one-digit
		// color. For example "03121" gives id 3, special id 12 and color 1, and "ee000" is
		// skipped. The string must hold five characters for every slot.
		string list = PlayerPrefs.GetString("dropList");
		if(!string.IsNullOrEmpty(list)){
			for(int i=0; i<dropBaggageList.Capacity; i++){
				string slot = list.Substring(i*5, 5);
				if(slot != "ee000"){
					int id = int.Parse(slot.Substring(0, 2));
					int specialId = int.Parse(slot.Substring(2, 2));
					int color = int.Parse(slot.Substring(4, 1));
					if(id == Baggage.ID_TREASURE){
						area.itemStageInList[specialId] = true;
					}
					// Takes an item from the pool and puts it straight into slot i in its settled
					// state, with no fly-in animation.
					Baggage baggage = MoveBaggage(id, color, specialId);
					RemoveBaggageAddDropBaggageInit(baggage, i);
				}
			}
		}

		// Levels are set after the cage is restored, so the cageLevel setter lays out the restored
		// items on the correct grid.
		motorLevel = PlayerPrefs.GetInt ("motorLevel");
		oilLevel = PlayerPrefs.GetInt ("oilLevel");
		cageLevel = PlayerPrefs.GetInt ("cageLevel");

		SetMode(Mode.stop);
	}

	// Update is called once per frame
	void Update () {
		if(mode == Mode.none){
			return;
		}

		bool loopFlag;
		// When the goal is reached, loopFlag runs the body once more in the same frame, so the
		// stop branch also repositions belts and baggage.
		do{
			loopFlag = false;
			if(mode == Mode.stop){
				// 動くベルトを動かす
				SetBeltPosition();

				// 動くお菓子を動かす
				SetBaggagePosition();

			}else if(mode == Mode.move){
				// 動く
				// 慣性
				accel += -0.003f * (Time.deltaTime * 60);
				if(accel < 0) accel = 0;
				speed += accel * (Time.deltaTime * 60);
				// ブレーキしない時間
				if(noBrake_time > 0){
					noBrake_time -= Time.deltaTime;
					if(noBrake_time < 0) noBrake_time = 0;
				}else{
					// ブレーキ
					speed += accel_brake * (Time.deltaTime * 60);
				}

				// Reaching speed_max starts the hold timer only when none is already running.
				if(speed < speed_min)
					speed = speed_min;
				else if(speed >= speed_max){
					speed = speed_max;

					// 超万歳
					if(max_time == 0){
						max_time = continuation_max_time;
					}
				}
				if(max_time > 0){
					max_time -= Time.deltaTime;
					if(max_time < 0) max_time = 0;
					speed = speed_max;
				}

				if(area.feverCarFlag){
					speed = area.feverSpeed;
				}
				// At 60 fps a speed of 10 adds 10 * 1 * 0.0017 = 0.017 per frame.
				dMeter += speed * (Time.deltaTime * 60) * 0.0017f;
				if(dMeter >= area.GetGoalMeter()){
					dMeter = area.GetGoalMeter();
					speed = 0;
					SetMode(Mode.stop);
					loopFlag = true;
				}

				// 動くベルトを動かす
				SetBeltPosition();

				// 動くお菓子を動かす
				SetBaggagePosition();


				// お菓子が飛んだ判定
				// お菓子が画面から消えたかの確認
				for(int i=0; i<baggageMoveList.Count; i++){
					Baggage baggage = baggageMoveList [i];
					if(baggage.transform.localPosition.z < 0){
						// 削除する
						RemoveBaggageAddDropBaggage(baggage,-400,0);
						area.combo = 0;
						if(baggage.fever){
							baggage.fever = false;
							area.feverBaggageCount--;
						}
						i--;
					}
				}

				// パーワーアップ表示
				if(speed == speed_max && motor_flick_flag){
					motor_flick_flag = false;
					if(motor_text_time == 0){
						motor_text_time = MOTOR_TEXT_MAX_TIME;
					}
				}
				if(noBrake_time > 0 || max_time > 0){
					if(noBrake_time <= OIL_TEXT_MAX_TIME && max_time <= OIL_TEXT_MAX_TIME && oil_text_non_time == 0 && oil_text_time == 0){
						oil_text_time = OIL_TEXT_MAX_TIME;
					}
				}

			}
		}while(loopFlag);

		// SE
		if(flick_flag){
			flick_flag = false;
			if(dropCount == dropCount_max){
				SoundManager.Instance.PlaySE(SoundManager.se.SE_SORTING_FAILURE);
			}else if(speed == speed_max){
				SoundManager.Instance.PlaySE(SoundManager.se.SE_CONVEYOR_ACCESS);
			}else{
				SoundManager.Instance.PlaySE(SoundManager.se.SE_CONVEYOR_INERTIA);
			}
		}
		// Reset to 0 by SetMode, so it counts the frames spent in the current mode.
		count++;
	}


	public Mode GetMode(){
		return mode;
	}
	public void SetMode(Mode mode){
		this.mode = mode;
		count = 0;
	}
	public float GetMeter(){
		return (float)dMeter;
	}
	public float GetSpeed(){
		return speed;
	}
	public float GetSpeedMax(){
		return speed_max;
	}
	public void SetSpeedZero(){
		speed = 0;
	}
	public void SetSpeedToMinSpeed(){
		speed = speed_min;
		max_time = 0;
	}
	/// <summary>
	/// Only swipes that are mostly vertical with negative y count. (1,-5) qualifies, while (5,-1)
	/// and (1,5) are ignored.
	/// </summary>
	public void AddAccel(Vector2 delta){
		if(Mathf.Abs(delta.y) >= Mathf.Abs(delta.x)){
			if(delta.y < 0){
				accel = 0.04f;
				noBrake_time = 3;
				flick_flag = true;
				motor_flick_flag = true;
			}
		}
	}
	public void SetAccelZero(){
		accel = 0;
	}
	public int GetDropCount(){
		return dropCount;
	}
	public int GetDropCountMax(){
		return dropCount_max;
	}
	public List<Baggage> GetDropList(){
		return dropBaggageList;
	}
	public List<Baggage> GetBaggageMoveList(){
		return baggageMoveList;
	}

	/// <summary>
	/// Belts are spaced 57 units apart and wrap over a span of count*57. C# % keeps the dividend's
	/// sign, so adding the span before a second modulo keeps the result non-negative. With four
	/// belts, i = 0 and dMeter = 0.0017: (0-1)%228 = -1, +228 = 227, %228 = 227, -40 = 187, so the
	/// belt jumps to the back.
	/// </summary>
	public void SetBeltPosition(){
		int num = beltList.Count;
		for(int i=0; i<num; i++){
			GameObject belt = beltList[i];
			// セットする座標
			double setP = ((i*57 - dMeter/0.0017f) % (num*57) + (num*57)) % (num*57) - 40;
			belt.transform.localPosition = new Vector3(300-0.2f,0,(float)setP);
		}
	}
	/// <summary>
	/// Depth is the item's distance ahead of dMeter divided by 0.0017. A new item spawns 0.09
	/// ahead, at about 52.9, which is already inside the 55-35 fade band. At 45, the sub sprite and
	/// the shadow both have alpha 0.5.
	/// </summary>
	public void SetBaggagePosition(){
		for(int i=0; i<baggageMoveList.Count; i++){
			Baggage baggage = baggageMoveList[i];
			// セットする座標
			double setP = (baggage.GetDistance() - dMeter) / 0.0017f;
			baggage.transform.localPosition = new Vector3(100 + baggage.GetRandomPosX(),0,(float)setP);
			baggage.transform.localScale = Vector3.one * 2;
			baggage.transform.forward = mm.subPersCamera.transform.forward;

			// 35以下なら影のみ描写
			if(setP < 35){
				baggage.subSprite.enabled = false;
			// 55~35はフェードアウト
			}else if(setP < 55){
				baggage.subSprite.color = new Color(
					116/255f,
					118/255f,
					168/255f,
					(float)(setP - 35)
					* 0.05f
				);
				baggage.shadowSprite.color = new Color(
					1,
					1,
					1,
					(float)(55 - setP)
					* 0.05f
				);
			}
		}
	}
	// dropの中身を並び直すメソッド
	// カゴレベルが変更されたタイミング、
	// お菓子がanim=3になってdropに入るタイミング
	public void SetDropBaggagePosition(){

		List<Baggage> setBaggageList = new List<Baggage>();

		for (int i=0; i<dropBaggageList.Count; i++) {
			Baggage baggage = dropBaggageList[i];
			if(baggage == null) continue;
			int row = 0;
			int col = 0;
			int level = 0;

			Vector3 pos = Vector3.zero;
			Vector3 scale = Vector3.one;
			if(cageLevel == 0){
				row = 5;
				col = i % row;
				level = Mathf.FloorToInt(i/row);
				pos = new Vector3( (col - 2) * (52 +  0) * (1.0f +  0.012f * level ), -610 - 30 * level);
				scale = Vector3.one * (0.29f + 0.020f * level) * 1.5f;
			}else if(cageLevel == 1){
				row = 5;
				col = i % row;
				level = Mathf.FloorToInt(i/row);
				pos = new Vector3( (col - 2) * (52 +  0) * (1.0f +  0.050f * level ), -580 - 52 * level);
				scale = Vector3.one * (0.29f + 0.018f * level) * 1.5f;
			}else if(cageLevel == 2){
				row = 5;
				col = i % row;
				level = Mathf.FloorToInt(i/row);
				pos = new Vector3( (col - 2) * (51 +  0) * (1.0f +  0.05f * level ), -560 - 42 * level);
				scale = Vector3.one * (0.28f + 0.018f * level) * 1.5f;
			}else if(cageLevel == 3){
				row = 5;
				col = i % row;
				level = Mathf.FloorToInt(i/row);
				pos = new Vector3( (col - 2) * (51 +  0) * (1.0f +  0.04f * level ), -545 - 40 * level);
				scale = Vector3.one * (0.27f + 0.012f * level) * 1.5f;
			}else if(cageLevel == 4){
				row = 7;
				col = i % row;
				level = Mathf.FloorToInt(i/row);
				if(level == 3) col += 1;
				pos = new Vector3( (col - 3) * (40 +  0) * (1.0f +  0.03f * level ), -550 - 38 * level);
				scale = Vector3.one * (0.22f + 0.010f * level) * 1.5f;
			}else if(cageLevel == 5){
				row = 7;
				col = i % row;
				level = Mathf.FloorToInt(i/row);
				if(level == 4) col += 2;
				pos = new Vector3( (col - 3) * (40 +  0) * (1.0f +  0.02f * level ), -535 - 36 * level);
				scale = Vector3.one * (0.22f + 0.006f * level) * 1.5f;
			}else if(cageLevel == 6){
				row = 7;
				col = i % row;
				level = Mathf.FloorToInt(i/row);
				pos = new Vector3( (col - 3) * (42 +  0) * (1.0f +  0.02f * level ), -530 - 36 * level);
				scale = Vector3.one * (0.23f + 0.006f * level) * 1.5f;
			}else if(cageLevel == 7){
				row = 7;
				col = i % row;
				level = Mathf.FloorToInt(i/row);
				if(level == 5) col += 1;
				pos = new Vector3( (col - 3) * (42 +  0) * (1.0f +  0.02f * level ), -510 - 35 * level);
				scale = Vector3.one * (0.23f + 0.006f * level) * 1.5f;
			}else if(cageLevel == 8){
				row = 8;
				col = i % row;
				level = Mathf.FloorToInt(i/row);
				if(level == 5) col += 1;
				pos = new Vector3( ((col - 3) * (40 +  0) - 20) * (1.0f +  0.02f * level ), -518 - 34 * level);
				scale = Vector3.one * (0.22f + 0.005f * level) * 1.5f;
			}else if(cageLevel == 9){
				row = 8;
				col = i % row;
				level = Mathf.FloorToInt(i/row);
				if(level == 6) col += 3;
				pos = new Vector3( ((col - 3) * (42 +  0) - 21) * (1.0f +  0.018f * level ), -510 - 34 * level);
				scale = Vector3.one * (0.22f + 0.005f * level) * 1.5f;
			}
			// State 2 is settled and is placed at once. State 3 has just arrived: it gets a 0.2 s
			// tween into place, a squash to 0.8 and back, and is marked 4 until OnCompleteAnim
			// sets it back to 2.
			if(baggage.toDropAnim == 2){
				baggage.transform.localPosition = pos;
				baggage.transform.localScale = scale;
				baggage.transform.SetSiblingIndex(col + row*level);
			}else if(baggage.toDropAnim == 3){
				baggage.toDropAnim = 4;
				iTween.MoveTo(baggage.gameObject, iTween.Hash("position", pos, "time", 0.2f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(baggage.gameObject, iTween.Hash("scale", scale, "time", 0.2f, "easetype", iTween.EaseType.linear));
				iTween.ScaleTo(baggage.gameObject, iTween.Hash("scale", scale * 0.8f,       "time", 0.1f, "delay", 0.2f));
				iTween.ScaleTo(baggage.gameObject, iTween.Hash("scale", scale,               "time", 0.1f, "delay", 0.3f, "oncomplete", "OnCompleteAnim", "oncompletetarget", gameObject, "oncompleteparams", baggage.gameObject));
				setBaggageList.Add(baggage);
			}else if(baggage.toDropAnim == 4){
				setBaggageList.Add(baggage);
			}
		}
		// Items still animating are moved to the end of the sibling order, so they draw above
		// settled ones.
		for (int i=0; i<setBaggageList.Count; i++) {
			setBaggageList[i].transform.SetAsLastSibling();
		}
	}
	/// <summary>
	/// Called by the last scale tween, with the item's GameObject passed as oncompleteparams.
	/// </summary>
	private void OnCompleteAnim(GameObject obj){
		Baggage baggage = obj.GetComponent<Baggage>();
		baggage.toDropAnim = 2;
		SetDropBaggagePosition();
	}
	/// <summary>
	/// Four belt copies; SetBeltPosition takes its wrap span from the list count.
	/// </summary>
	public void MakeBelt(){
		GameObject belt = (GameObject)Resources.Load("Prefab/Game/Belt");
		for(int i=0; i<4; i++){
			GameObject obj = Instantiate(belt);
			obj.transform.SetParent(transform);
			beltList.Add(obj);
		}
	}
	/// <summary>
	/// Pool of 80 inactive items. toDropAnim 0 marks an item as free; MoveBaggage sets it to 1 and
	/// the cage methods use 2 to 4.
	/// </summary>
	public void MakeBaggage(){
		GameObject baggage = (GameObject)Resources.Load("Prefab/Game/Baggage");
		for(int i=0; i<80; i++){
			Baggage baggageObj = Instantiate(baggage).GetComponent<Baggage>();
			baggageObj.transform.SetParent(transform);
			baggageObj.gameObject.SetActive(false);
			baggageObj.toDropAnim = 0;
			baggageList.Add(baggageObj);
		}
	}
	/// <summary>
	/// Takes the first free pool item and returns null if all 80 are in use. The item spawns 0.09
	/// ahead of dMeter with an x offset from -1.0 to 0.9, and its y of 1000 holds until the next
	/// SetBaggagePosition call.
	/// </summary>
	public Baggage MoveBaggage(int id, int color, int specialId = -1){
		// 空いてるお菓子を探す
		Baggage baggage = null;
		for(int i=0; i<baggageList.Count; i++){
			if(baggageList[i].toDropAnim  == 0){
				baggage = baggageList[i];
				break;
			}
		}
		if(baggage == null) return null;

		baggage.transform.SetParent(transform);
		baggage.gameObject.SetActive(true);
		baggage.Set(id, color);
		if(id == Baggage.ID_TREASURE){
			baggage.SetSpecial(specialId);
		}else{
			baggage.ResetSpecial();
		}
		baggage.transform.localPosition = new Vector3(0,1000);
		baggage.SetDistance((float)(dMeter + 0.09f));
		baggage.SetRandomPosX((Random.Range(0,20) - 10) * 0.1f);
		baggage.mainSprite.enabled = true;
		baggage.mainSprite.color = new Color(1,1,1,1);
		baggage.subSprite.enabled = true;
		baggage.subSprite.color = new Color(1,1,1,1);
		baggage.mainImage.enabled = false;
		baggage.mainImage.color = new Color(1,1,1,1);

		baggage.GetComponent<BoxCollider>().size = new Vector3(5,4);

		baggage.toDropAnim = 1;

		baggageMoveList.Add(baggage);

		return baggage;
	}
	/// <summary>
	/// Returns the item to the pool and, if it sat in a cage slot, empties the slot and lowers
	/// dropCount.
	/// </summary>
	public void DestroyBaggage(Baggage baggage){
		baggageMoveList.Remove(baggage);
		int index = dropBaggageList.FindIndex(delegate(Baggage obj){
			return obj == baggage;
		});
		if(index != -1){
			dropBaggageList[index] = null;
			dropCount--;
		}
		baggage.mainSprite.color = new Color(1,1,1,1);
		baggage.subSprite.color = new Color(1,1,1,1);
		baggage.mainImage.color = new Color(1,1,1,1);
		baggage.gameObject.SetActive(false);
		baggage.toDropAnim = 0;

		area.sFlag = true;
	}
	// 初期設定でのみ
	public void RemoveBaggageAddDropBaggageInit(Baggage baggage, int place){
		baggageMoveList.Remove(baggage);
		this.dropBaggageList[place] = baggage;
		dropBaggageList[place].toDropAnim = 2;
		dropCount++;
		baggage.transform.SetParent(area.transform.parent.FindChild("UI_Move/Drop"));

		if(!baggage.mainImage.enabled){
			baggage.mainImage.enabled = true;
			baggage.mainSprite.enabled = false;
			baggage.subSprite.enabled = false;
			baggage.GetComponent<BoxCollider>().size = baggage.GetComponent<RectTransform>().sizeDelta * 1.5f;
		}
      
		SetDropBaggagePosition();
	}
	/// <summary>
	/// Picks a random empty slot among the first capacity slots of the current cage level. Scale
	/// comes from posZ: 0 gives 1.5, and -50 gives (0.7+1)*1.5 = 2.55. The item starts at (0, posY)
	/// and then tweens into its slot.
	/// </summary>
	public void RemoveBaggageAddDropBaggage(Baggage baggage, float posY, float posZ){
		baggageMoveList.Remove(baggage);
		// 中身が空いてるリストをつくる
		List<int> emptyIndex = new List<int>();
		for(int i=0; i<SettingData.dropCountMaxList[cageLevel]; i++){
			if(dropBaggageList[i] == null){
				emptyIndex.Add(i);
			}
		}
		if(emptyIndex.Count > 0){
			int random = emptyIndex[Random.Range(0, emptyIndex.Count)];
			// ランダム
			this.dropBaggageList[random] = baggage;
			dropBaggageList[random].toDropAnim = 3;
			dropCount++;
			baggage.transform.SetParent(area.transform.parent.FindChild("UI_Move/Drop"));
			baggage.transform.localScale = (posZ * -0.014f + 1) * 1.5f * Vector2.one;
			baggage.transform.localPosition = new Vector3(0, posY);
			baggage.transform.localRotation = Quaternion.Euler(Vector3.zero);

			if(!baggage.mainImage.enabled){
				baggage.mainImage.enabled = true;
				baggage.mainSprite.enabled = false;
				baggage.subSprite.enabled = false;
				baggage.GetComponent<BoxCollider>().size = baggage.GetComponent<RectTransform>().sizeDelta * 1.5f;
			}
		}

		SetDropBaggagePosition();

		area.sFlag = true;
	}

	/// <summary>
	/// Moves the item under the animation layer instead of the cage, so it takes no slot and
	/// dropCount does not change.
	/// </summary>
	public void RemoveBaggageToAnim(Baggage baggage){
		baggageMoveList.Remove(baggage);
		baggage.transform.SetParent(area.transform.parent.FindChild("UI_Move/MoveBaggage"));
		if(!baggage.mainImage.enabled){
			baggage.mainImage.enabled = true;
			baggage.mainSprite.enabled = false;
			baggage.subSprite.enabled = false;
			baggage.GetComponent<BoxCollider>().size = baggage.GetComponent<RectTransform>().sizeDelta * 1.5f;
		}
	}
	public void RemoveBaggage(Baggage baggage){
		baggageMoveList.Remove(baggage);
	}



	/// <summary>
	/// Advances the motor and oil display timers, changes the driver's frame every 0.0051 of
	/// distance, and bobs the driver 50 units up and down. rot grows 100 degrees per second, so one
	/// bob lasts 3.6 s.
	/// </summary>
	public void SetKing(){
		
		Sprite[] spriteList = rs.kingAnimList;
		GameObject sweat = area.sweatObj;
		bool sweatActive = sweat.activeSelf;

		// モータレベルを運転手に表示
		if(motor_text_non_time == 0){
			if(motor_text_time > 0){
				motor_text_time -= Time.deltaTime;
				if(motor_text_time < 0){
					motor_text_time = 0;
					motor_text_non_time = 3;
				}
			}
		}else{
			motor_text_non_time -= Time.deltaTime;
			if(motor_text_non_time < 0){
				motor_text_non_time = 0;
			}
		}
		// オイルレベルを運転手に表示
		if(oil_text_non_time == 0){
			if(oil_text_time > 0){
				sweatCount++;
				if(sweatCount == 8){
					sweatCount = 0;
					sweatActive = !sweatActive;
				}

				oil_text_time -= Time.deltaTime;
				if(oil_text_time < 0){
					oil_text_time = 0;
					oil_text_non_time = 3;
					sweatActive = false;
				}
			}
		}else{
			oil_text_non_time -= Time.deltaTime;
			if(oil_text_non_time < 0){
				oil_text_non_time = 0;
			}
		}

		// Sweat shows only while the oil display is running.
		if(oil_text_time == 0) sweatActive = false;


		float tempMeter = (float)dMeter - kingTurnMeter;

		if(tempMeter >= 0.0051f){
			// 表示
			kingTurnMeter = (float)dMeter;
			kingNum = (kingNum + 1) % spriteList.Length;
			// Public; it cycles 0 to 3 in step with the driver's frame changes.
			braveNum = (braveNum + 1) % 4;
		}

		area.kingImage.sprite = spriteList[kingNum];
		// 汗表示
		area.sweatObj.SetActive(sweatActive);

		if(initPX == 0){
			initPX = area.kingObj.transform.localPosition.x;
		}
		if(initPY == 0){
			initPY = area.kingObj.transform.localPosition.y;
		}
		rot += Time.deltaTime * 100;
		area.kingObj.transform.localPosition = new Vector3(initPX,initPY + 50 * Mathf.Sin(Mathf.PI/180 * rot)); 
	}

	#endregion

}
