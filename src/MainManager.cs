using UnityEngine;

/// <summary>
/// Keeps the game's mode, round and chapter and runs the stories: the current chapter's prologue
/// at start, play after it, its epilogue at the goal and the next chapter's prologue after that.
/// </summary>
public class MainManager : MonoBehaviour
{
	public enum Mode
	{
		proStory,
		epiStory,
		collection,
		setting,
	}

	public const string STORY_PREFAB = "Prefab/Story";

	public static MainManager Instance;

	public Camera mainCamera;
	public Camera subPersCamera;

	[HideInInspector]
	public int round;
	[HideInInspector]
	public int chapter;
	[HideInInspector]
	public Story story;		// the story on screen, null when none

	private Mode mode;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		StartStory(Mode.proStory, chapter, false);
	}

	public Mode GetMode()
	{
		return mode;
	}

	// ストーリーを開始
	public void StartStory(Mode mode, int chapter, bool epilogue)
	{
		MakeStory(mode).Init(chapter, epilogue);
	}

	// 設定画面からマニュアルを開始
	public void StartSettingManual()
	{
		MakeStory(Mode.setting).InitSettingManual();
	}

	private Story MakeStory(Mode mode)
	{
		this.mode = mode;
		story = Instantiate((GameObject)Resources.Load(STORY_PREFAB)).GetComponent<Story>();
		return story;
	}

	private void CloseStory()
	{
		Destroy(story.gameObject);
		story = null;
	}

	public void EndProStory()
	{
		CloseStory();
		Area.Instance.SetMode(Area.Mode.play);
	}

	/// <summary>
	/// Goes on to the next chapter's prologue; after the last chapter, to chapter 0 of the next
	/// round.
	/// </summary>
	public void EndEpiStory()
	{
		CloseStory();
		chapter++;
		if(chapter >= SettingData.chapterDataList.Count) {
			chapter = 0;
			round++;
		}
		StartStory(Mode.proStory, chapter, false);
	}

	public void EndSettingStory()
	{
		CloseStory();
	}

	public void ShowAdvertisingInterstitial(int timing)
	{
		AdvertisingManager.ShowInterstitial((AdvertisingManager.AdvertisingTimingMode)timing);
	}

	public void SetVisibilityAdvertisingBanner(bool visible)
	{
		AdvertisingManager.SetBannerVisible(visible);
	}
}
