using UnityEngine;

/// <summary>
/// Plays the music and the sound effects by index, through two AudioSources and the clip lists
/// that the scene fills.
/// </summary>
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Sound effect indexes into seList, for PlaySE.
	/// </summary>
	public static class se
	{
		public const int SE_SORTING_FAILURE = 10;
		public const int SE_CONVEYOR_ACCESS = 11;
		public const int SE_CONVEYOR_INERTIA = 12;
		public const int SE_BATTLE_BOSS_DIE = 19;
		public const int SE_BATTLE_BARRIRE = 20;
		public const int SE_BATTLE_EXPLOSION = 21;
		public const int SE_BATTLE_STAR = 22;
	}

	public static SoundManager Instance;

	public AudioSource bgmSource;
	public AudioSource seSource;
	public AudioClip[] bgmList;
	public AudioClip[] seList;

	void Awake()
	{
		Instance = this;
	}

	public void PlayBGM(int id)
	{
		bgmSource.clip = bgmList[id];
		bgmSource.Play();
	}

	public void StopBGM()
	{
		bgmSource.Stop();
	}

	public void PlaySE(int id)
	{
		seSource.clip = seList[id];
		seSource.Play();
	}

	public void StopSE()
	{
		seSource.Stop();
	}
}
