using UnityEngine;
using UnityEngine.UI;
using System.Text;

/// <summary>
/// The play area: its mode, the chapter's goal, the state the belt shares with the rest of play,
/// and the saving of the basket when it changes.
/// </summary>
public class Area : MonoBehaviour
{
	public enum Mode
	{
		none,
		play,
	}

	public static Area Instance;

	public GameObject sweatObj;
	public Image kingImage;
	public GameObject kingObj;

	[HideInInspector]
	public bool[] itemStageInList = new bool[SettingData.collectionGoodsList.Length];	// by collection item id
	[HideInInspector]
	public bool feverCarFlag;
	[HideInInspector]
	public float feverSpeed;
	[HideInInspector]
	public int combo;
	[HideInInspector]
	public int feverBaggageCount;
	[HideInInspector]
	public bool sFlag;		// the basket changed and is to be saved

	private Mode mode;
	private Conveyor conveyor;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		conveyor = transform.FindChild("Conveyor").GetComponent<Conveyor>();
	}

	void Update()
	{
		conveyor.SetKing();

		// ゴールに着いたらエピローグ
		if(mode == Mode.play && conveyor.GetMeter() >= GetGoalMeter()) {
			SetMode(Mode.none);
			MainManager.Instance.StartStory(MainManager.Mode.epiStory, MainManager.Instance.chapter, true);
		}

		if(sFlag) {
			sFlag = false;
			SaveDropList();
		}
	}

	public Mode GetMode()
	{
		return mode;
	}

	/// <summary>
	/// Play sets the belt moving.
	/// </summary>
	public void SetMode(Mode mode)
	{
		this.mode = mode;
		if(mode == Mode.play) {
			conveyor.SetMode(Conveyor.Mode.move);
		}
	}

	public float GetGoalMeter()
	{
		return (int)SettingData.chapterDataList[MainManager.Instance.chapter]["goalMeter"];
	}

	/// <summary>
	/// Saves the basket in the form Conveyor.Start reads: five characters a slot (two-digit id,
	/// two-digit collection item id, one-digit colour), "ee000" for an empty slot; and the meter.
	/// </summary>
	private void SaveDropList()
	{
		StringBuilder list = new StringBuilder();
		foreach(Baggage baggage in conveyor.GetDropList()) {
			if(baggage == null) {
				list.Append("ee000");
			} else {
				int specialId = baggage.GetSpecial() == null ? 0 : (int)baggage.GetSpecial()["id"];
				list.Append(baggage.GetId().ToString("D2") + specialId.ToString("D2") + baggage.GetColor());
			}
		}
		PlayerPrefs.SetString("dropList", list.ToString());
		PlayerPrefs.SetFloat("meter", conveyor.GetMeter());
	}
}
