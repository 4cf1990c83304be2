/*
 * Drives a freshly built scene frame by frame through the Play helper and checks the conveyor
 * belt. The tests cover the state it restores from PlayerPrefs, flick acceleration and braking,
 * fever speed up to the goal, the pool of monsters and the basket they slip into, upgrade levels
 * and their digits, and the hero and driver sprites that follow it. Each test starts from
 * Play.Fresh, which clears PlayerPrefs and rebuilds the scene, so saved values are set after it
 * and before the first frame. The helper loops carry frame caps, so a belt that never reaches the
 * expected state fails an assertion instead of running on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ConveyorTests
{
	/// <summary>
	/// Tests compare seSource.clip with entries of seList to tell which effect played last.
	/// </summary>
	static SoundManager sound { get { return SoundManager.Instance; } }

	/// <summary>
	/// A saved basket: the given slots first, then empty ones up to the largest basket's 50.
	/// </summary>
	static string Basket(params string[] slots)
	{
		// Each slot is five characters, so the result is always 50 slots or 250 characters:
		// Basket("01002") gives the one slot followed by 49 copies of "ee000". More than 50 slots
		// would make the Repeat count negative, and Enumerable.Repeat throws on that.
		return string.Concat(slots) + string.Concat(Enumerable.Repeat("ee000", 50 - slots.Length));
	}

	static void FlickToTopSpeed(Conveyor conveyor)
	{
		// At most 30 flicks, ten frames apart, stopping early once the top speed is reached; if it
		// never is, the assertion after the loop fails.
		for(int i = 0; i < 30 && conveyor.GetSpeed() < conveyor.GetSpeedMax(); i++) {
			// A downward drag of 20 is the flick these tests use; the first test shows that a
			// mostly sideways drag or an upward one leaves the speed unchanged.
			conveyor.AddAccel(new Vector2(0, -20));
			Play.Frames(10);
		}
		Assert.Equal(conveyor.GetSpeedMax(), conveyor.GetSpeed());
	}

	/// <summary>
	/// Runs the belt at fever speed until the monster has slipped off it.
	/// </summary>
	static void UntilSlipped(Baggage baggage)
	{
		// Fever at the high speed moves the monster along, and the 600-frame cap bounds the wait
		// at ten simulated seconds.
		Area.Instance.feverCarFlag = true;
		Area.Instance.feverSpeed = SettingData.FEVER_SPEED_HIGH;
		for(int i = 0; i < 600 && Play.conveyor.GetBaggageMoveList().Contains(baggage); i++) {
			Play.Frames(1);
		}
		Assert.DoesNotContain(baggage, Play.conveyor.GetBaggageMoveList());
	}

	[Fact]
	public void BeltRestoresItsStateThenFlicksBrakesAndStopsAtTheGoal()
	{
		// The saved values are written after Fresh and before the first frame, and the asserts
		// after that frame show the new belt has read them.
		Play.Fresh();
		PlayerPrefs.SetFloat("meter", 1.5f);
		PlayerPrefs.SetInt("motorLevel", 1);
		PlayerPrefs.SetInt("cageLevel", 3);
		// Two filled slots around an empty "ee000" one: the drop count of 2 below counts only the
		// filled slots.
		PlayerPrefs.SetString("dropList", Basket("01002", "ee000", "30050"));
		Play.Frames(1);
		Conveyor conveyor = Play.conveyor;
		Assert.Equal(1.5f, conveyor.GetMeter());
		Assert.Equal(2, conveyor.GetDropCount());
		// Cage level 3 gives 20 slots; the other tests see 5 at level 0 and 25 at level 4, that is
		// five per level plus five.
		Assert.Equal(20, conveyor.GetDropCountMax());
		// Motor level 1 gives a top speed of 0.65; the upgrade test sees 0.95 at level 3.
		Assert.Equal(0.65f, conveyor.GetSpeedMax());
		Assert.Equal(Conveyor.Mode.stop, conveyor.GetMode());

		Play.ToPlay();
		// Entering play starts the belt at its least speed, 0.10.
		Assert.Equal(0.10f, conveyor.GetSpeed());
		conveyor.AddAccel(new Vector2(-30, -5));
		conveyor.AddAccel(new Vector2(0, 30));
		Play.Frames(1);
		Assert.Equal(0.10f, conveyor.GetSpeed());
		conveyor.AddAccel(new Vector2(5, -20));
		Play.Frames(1);
		Assert.True(conveyor.GetSpeed() > 0.10f);
		// A flick that raises the speed plays the inertia effect, while one made at top speed
		// plays the access effect instead.
		Assert.Same(sound.seList[SoundManager.se.SE_CONVEYOR_INERTIA], sound.seSource.clip);
		FlickToTopSpeed(conveyor);
		conveyor.AddAccel(new Vector2(0, -20));
		Play.Frames(1);
		Assert.Same(sound.seList[SoundManager.se.SE_CONVEYOR_ACCESS], sound.seSource.clip);

		// Three seconds without the brake after a flick, and up to half a second more at the top
		// (oil level 0), then the brake down to the least speed.
		Play.Frames(170);
		Assert.Equal(0.65f, conveyor.GetSpeed());
		Play.Frames(60);
		// By 230 frames, past three and a half seconds, the brake has started.
		Assert.True(conveyor.GetSpeed() < 0.65f);
		Play.Frames(120);
		// 120 more frames take the speed down to the 0.10 floor.
		Assert.Equal(0.10f, conveyor.GetSpeed());

		// Better oil holds the top speed longer: 30 s at level 9.
		conveyor.oilLevel = 9;
		FlickToTopSpeed(conveyor);
		// 600 frames are ten seconds, well inside the 30 s hold at oil level 9, so the top speed
		// remains.
		Play.Frames(600);
		Assert.Equal(0.65f, conveyor.GetSpeed());

		Area.Instance.feverCarFlag = true;
		Area.Instance.feverSpeed = SettingData.FEVER_SPEED_HIGH;
		Play.Frames(1);
		// Fever replaces the flicked speed with the fever speed from the very next frame.
		Assert.Equal(SettingData.FEVER_SPEED_HIGH, conveyor.GetSpeed());
		// The loop runs until the belt leaves move mode, capped at 5000 frames.
		for(int i = 0; i < 5000 && conveyor.GetMode() == Conveyor.Mode.move; i++) {
			Play.Frames(1);
		}
		// The goal is at meter 5, where the belt stops with zero speed.
		Assert.Equal(5f, conveyor.GetMeter());
		Assert.Equal(0f, conveyor.GetSpeed());
		Assert.Equal(Conveyor.Mode.stop, conveyor.GetMode());
	}

	[Fact]
	public void MonstersComeFromThePoolAndSlipIntoTheBasket()
	{
		GameObject game = Play.Fresh();
		Play.ToPlay();
		Conveyor conveyor = Play.conveyor;
		ResourceSprite rs = Play.rs;

		// MoveBaggage takes an id and a colour, plus an item id for the treasure, and returns a
		// Baggage from the pool on the belt; red id 3 takes its sprite from monsterFireList and
		// gets the small shadow.
		Baggage fire = conveyor.MoveBaggage(3, Baggage.COLOR_RED);
		Assert.Same(rs.monsterFireList[3], fire.subSprite.sprite);
		Assert.Same(rs.monsterShadowS, fire.shadowSprite.sprite);
		Assert.Equal(-0.15f, fire.shadowSprite.transform.localPosition.y);
		// Black id 20 is a boss: its main sprite comes from monsterBossList and it gets the
		// largest shadow.
		Baggage boss = conveyor.MoveBaggage(20, Baggage.COLOR_BLACK);
		Assert.Same(rs.monsterBossList[20], boss.mainSprite.sprite);
		Assert.Same(rs.monsterShadowLL, boss.shadowSprite.sprite);
		Baggage chest = conveyor.MoveBaggage(Baggage.ID_TREASURE, Baggage.COLOR_BLACK, 7);
		Assert.Same(rs.treasure, chest.mainImage.sprite);
		Assert.Equal(7, (int)chest.GetSpecial()["id"]);
		// toDropAnim starts at 1; the asserts below see 4 during the drop, 2 once settled and 0
		// after DestroyBaggage.
		Assert.Equal(1, fire.toDropAnim);

		// A combo, a fever count and the monster's fever flag are set here so the slip can be seen
		// to reset all three.
		Area.Instance.combo = 5;
		fire.fever = true;
		Area.Instance.feverBaggageCount = 1;
		UntilSlipped(fire);
		Assert.Equal(0, Area.Instance.combo);
		Assert.Equal(0, Area.Instance.feverBaggageCount);
		Assert.False(fire.fever);
		Assert.Equal(3, conveyor.GetDropCount());
		// Once in the basket the monster sits under UI_Move/Drop, shows its main image instead of
		// the belt sprite and has a 150 by 150 collider.
		Assert.Same(game.transform.FindChild("UI_Move/Drop"), fire.transform.parent);
		Assert.True(fire.mainImage.enabled);
		Assert.False(fire.subSprite.enabled);
		Assert.Equal(new Vector3(150, 150), fire.GetComponent<BoxCollider>().size);

		// The drop animation: 0.2 s to the slot, a squash and a rebound, then settled.
		Play.Frames(18);
		Assert.Equal(4, fire.toDropAnim);
		Play.Frames(8);
		Assert.Equal(2, fire.toDropAnim);
		int slot = conveyor.GetDropList().IndexOf(fire);
		// Five slots to a row at cage level 0: columns -2 to 2, 52 apart and widened 1.2% per row,
		// and rows 30 lower each from -610. Slot 0 gives (-104, -610), as the upgrade test also
		// checks.
		Assert.Equal(new Vector3((slot % 5 - 2) * 52 * (1 + 0.012f * (slot / 5)), -610 - 30 * (slot / 5)), fire.transform.localPosition);
		// Scale grows 0.020 per row from 0.29, then is multiplied by 1.5: slot 0 gets 0.435.
		Assert.Equal(Vector3.one * (0.29f + 0.020f * (slot / 5)) * 1.5f, fire.transform.localScale);

		// DestroyBaggage empties the slot without moving the other monsters up, and leaves the
		// monster inactive.
		conveyor.DestroyBaggage(fire);
		Assert.Null(conveyor.GetDropList()[slot]);
		Assert.Equal(2, conveyor.GetDropCount());
		Assert.Equal(0, fire.toDropAnim);
		Assert.False(fire.gameObject.activeSelf);
	}

	[Fact]
	public void PoolOfEightyAndAFullBasketSayNo()
	{
		Play.Fresh();
		Play.ToPlay();
		Conveyor conveyor = Play.conveyor;
		// Eighty requests over ids 0 to 16 (i % 17) all succeed, and the 81st returns null, so the
		// pool holds 80.
		Baggage[] all = Enumerable.Range(0, 80).Select(i => conveyor.MoveBaggage(i % 17, Baggage.COLOR_BLUE)).ToArray();
		Assert.DoesNotContain(null, all);
		Assert.Null(conveyor.MoveBaggage(0, Baggage.COLOR_RED));

		// Five slots at cage level 0: the other 75 leave the belt with no slot.
		UntilSlipped(all[0]);
		// Only the first monster is awaited, but the belt is empty afterwards: five took the slots
		// and the rest left with toDropAnim still 1.
		Assert.Equal(5, conveyor.GetDropCount());
		Assert.Equal(75, all.Count(baggage => baggage.toDropAnim == 1));
		Assert.Empty(conveyor.GetBaggageMoveList());
		conveyor.AddAccel(new Vector2(0, -20));
		Play.Frames(1);
		// With all five slots taken, a flick plays the sorting-failure effect.
		Assert.Same(sound.seList[SoundManager.se.SE_SORTING_FAILURE], sound.seSource.clip);
	}

	[Fact]
	public void BaggageKeepsItsItemAndFallsBackToTheFirstBoss()
	{
		Play.Fresh();
		Play.ToPlay();
		Baggage chest = Play.conveyor.MoveBaggage(Baggage.ID_TREASURE, Baggage.COLOR_BLACK, 7);
		// A second SetSpecial leaves the item id the chest was given when it was placed.
		chest.SetSpecial(99);
		Assert.Equal(7, (int)chest.GetSpecial()["id"]);
		Assert.Equal(Baggage.ID_MONSTER_20, Baggage.GetBossId(3));
		Assert.Equal(Baggage.ID_MONSTER_17, Baggage.GetBossId(9));
		Assert.True(Baggage.IsBoss(21));
		Assert.False(Baggage.IsBoss(Baggage.ID_TREASURE));
	}

	[Fact]
	public void UpgradesSetLevelsDigitsVesselAndBasketLayout()
	{
		GameObject game = Play.Fresh();
		// One saved monster in slot 0 is settled at its slot position after the first frame.
		PlayerPrefs.SetString("dropList", Basket("01002"));
		Play.Frames(1);
		Conveyor conveyor = Play.conveyor;
		Transform ui = game.transform.FindChild("UI/Powerup");
		Baggage settled = conveyor.GetDropList()[0];
		Assert.Equal(new Vector3(-104, -610), settled.transform.localPosition);

		// The digits show the level plus one: level 9 reads 10, with Level1 on showing 1 and
		// Level0 showing 0.
		conveyor.motorLevel = 9;
		Assert.True(ui.FindChild("Motor/Level1").gameObject.activeSelf);
		Assert.Same(Play.rs.numAList[1], ui.FindChild("Motor/Level1").GetComponent<Image>().sprite);
		Assert.Same(Play.rs.numAList[0], ui.FindChild("Motor/Level0").GetComponent<Image>().sprite);
		conveyor.motorLevel = 3;
		// Values out of range, 10 and -1, are ignored, so the level stays at 3, which reads 4 with
		// Level1 hidden.
		conveyor.motorLevel = 10;
		conveyor.motorLevel = -1;
		Assert.Equal(3, conveyor.motorLevel);
		Assert.Equal(0.95f, conveyor.GetSpeedMax());
		Assert.False(ui.FindChild("Motor/Level1").gameObject.activeSelf);
		Assert.Same(Play.rs.numAList[4], ui.FindChild("Motor/Level0").GetComponent<Image>().sprite);

		conveyor.oilLevel = 2;
		// Oil and cage follow the same rule: 10 is ignored, and levels 2 and 4 show digits 3 and
		// 5.
		conveyor.oilLevel = 10;
		Assert.Equal(2, conveyor.oilLevel);
		Assert.Same(Play.rs.numAList[3], ui.FindChild("Oil/Level0").GetComponent<Image>().sprite);

		conveyor.cageLevel = 4;
		conveyor.cageLevel = 10;
		Assert.Equal(4, conveyor.cageLevel);
		// Cage level 4 gives 25 slots and its own vessel sprite, and the settled monster in slot 0
		// moves to (-120, -550) because the slot layout depends on the cage level.
		Assert.Equal(25, conveyor.GetDropCountMax());
		Assert.Same(Play.rs.vesselList[4], game.transform.FindChild("UI_Move/Vessel(Image)").GetComponent<Image>().sprite);
		Assert.Same(Play.rs.numAList[5], ui.FindChild("Cage/Level0").GetComponent<Image>().sprite);
		Assert.Equal(new Vector3(-120, -550), settled.transform.localPosition);
	}

	[Fact]
	public void BasketIsSavedWhenItChangesAndANewBeltRestoresIt()
	{
		Play.Fresh();
		Play.ToPlay();
		Conveyor conveyor = Play.conveyor;
		Baggage water = conveyor.MoveBaggage(5, Baggage.COLOR_BLUE);
		Baggage chest = conveyor.MoveBaggage(Baggage.ID_TREASURE, Baggage.COLOR_BLACK, 7);
		// The chest was placed after the water monster, and the two-slot count on restore shows
		// both reached the basket.
		UntilSlipped(chest);
		float meter = conveyor.GetMeter();
		Play.Frames(1);
		Assert.False(Area.Instance.sFlag);
		int waterSlot = conveyor.GetDropList().IndexOf(water);
		int chestSlot = conveyor.GetDropList().IndexOf(chest);
		string saved = PlayerPrefs.GetString("dropList");
		Assert.Equal(250, saved.Length);
		// The water monster, id 5 in blue, saves as "05002" and the treasure holding item 7 as
		// "30070"; the other 48 slots stay "ee000".
		Assert.Equal("05002", saved.Substring(waterSlot * 5, 5));
		Assert.Equal("30070", saved.Substring(chestSlot * 5, 5));
		Assert.Equal(48, Enumerable.Range(0, 50).Count(i => saved.Substring(i * 5, 5) == "ee000"));
		// The meter is saved along with the basket.
		Assert.Equal(meter, PlayerPrefs.GetFloat("meter"));

		// A new scene built without clearing PlayerPrefs restores what was just saved: the
		// monsters come back settled (toDropAnim 2), and the chest's item 7 is marked in
		// itemStageInList.
		SceneBuilder.Build();
		Play.Frames(1);
		Baggage restored = Play.conveyor.GetDropList()[waterSlot];
		Assert.Equal(5, restored.GetId());
		Assert.Equal(Baggage.COLOR_BLUE, restored.GetColor());
		Assert.Equal(2, restored.toDropAnim);
		Assert.Equal(7, (int)Play.conveyor.GetDropList()[chestSlot].GetSpecial()["id"]);
		Assert.True(Area.Instance.itemStageInList[7]);
		Assert.Equal(2, Play.conveyor.GetDropCount());
	}

	[Fact]
	public void DriverAndHeroesFollowTheDistance()
	{
		GameObject game = Play.Fresh();
		Play.Frames(2);
		Brave heroA = game.transform.FindChild("Area/BraveA").GetComponent<Brave>();
		Image imageA = heroA.transform.FindChild("Brave(Image)").GetComponent<Image>();
		Image imageB = game.transform.FindChild("Area/BraveB/Brave(Image)").GetComponent<Image>();
		// Hero A has no sprite until the belt first moves, then shows the heroAList frame for
		// braveNum.
		Assert.Null(imageA.sprite);
		Play.conveyor.SetMode(Conveyor.Mode.move);
		Play.Frames(1);
		Assert.Same(Play.rs.heroAList[Play.conveyor.braveNum], imageA.sprite);

		Play.mm.story.ProStoryTutorialSkip();
		Area.Instance.feverCarFlag = true;
		Area.Instance.feverSpeed = SettingData.FEVER_SPEED_HIGH;
		Image king = Area.Instance.kingImage;
		var kings = new System.Collections.Generic.HashSet<Sprite>();
		var braveNums = new System.Collections.Generic.HashSet<int>();
		// Over 60 fever frames the driver passes through four sprites and braveNum through four
		// values, while hero B always shows the heroBList frame for the current braveNum.
		for(int i = 0; i < 60; i++) {
			Play.Frames(1);
			kings.Add(king.sprite);
			braveNums.Add(Play.conveyor.braveNum);
			Assert.Same(Play.rs.heroBList[Play.conveyor.braveNum], imageB.sprite);
		}
		Assert.Equal(4, kings.Count);
		Assert.Equal(4, braveNums.Count);

		// Stopped, the driver keeps its frame, and it bobs all the same.
		Play.conveyor.SetMode(Conveyor.Mode.stop);
		Play.Frames(1);
		Sprite still = king.sprite;
		float y = Area.Instance.kingObj.transform.localPosition.y;
		Play.Frames(20);
		Assert.Same(still, king.sprite);
		Assert.NotEqual(y, Area.Instance.kingObj.transform.localPosition.y);

		// SetSword shows frame 4, then frame 5 after 12 frames, and after 12 more returns to the
		// running frame; with fever on it shows frame 6 instead.
		heroA.SetSword();
		Play.Frames(1);
		Assert.Same(Play.rs.heroAList[4], imageA.sprite);
		Play.Frames(12);
		Assert.Same(Play.rs.heroAList[5], imageA.sprite);
		Play.Frames(12);
		Assert.Same(Play.rs.heroAList[Play.conveyor.braveNum], imageA.sprite);
		heroA.SetFever(true);
		heroA.SetSword();
		Play.Frames(1);
		Assert.Same(Play.rs.heroAList[6], imageA.sprite);

		// Outside play with the belt stopped the heroes pause.
		Area.Instance.SetMode(Area.Mode.none);
		// The sprite is cleared by hand so that any update by the hero would show; it stays null
		// for five frames.
		imageA.sprite = null;
		Play.Frames(5);
		Assert.Null(imageA.sprite);
	}
}
