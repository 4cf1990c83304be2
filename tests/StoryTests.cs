/*
 * Plays the story scenes through the Play helpers, reading pages as a hurried player, and checks
 * what each one shows. The tests cover the prologue's title, manual pages and handover to play,
 * the epilogue battle's damage digits and health bars, and the end screen with the chapter and
 * round that follow. They also cover the manual opened from the settings, replays from the
 * collection, and the text tags for pauses and attacks. Chapter, round or saved meter is set after
 * Play.Fresh and before the frames that start the story, so the story that is built reads them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoryTests
{
	[Fact]
	public void PrologueOpensChapterZeroWithScrollAndManualThenStartsPlay()
	{
		Play.Fresh();
		Play.UntilWait();
		Assert.Equal(MainManager.Mode.proStory, Play.mm.GetMode());
		Assert.True(Play.UI("Title").activeSelf);
		// Chapter 0 shows as "1" with storyTitle[0], and the epilogue test later sees chapter 1
		// shown as "2": the screen counts from one.
		Assert.Equal("1", Play.Text("Title/Num(Text)"));
		Assert.Equal(SettingData.storyTitle[0], Play.Text("Title/Title(Text)"));
		Assert.True(Play.UI("Outline").activeSelf);
		Assert.Same(SoundManager.Instance.seList[2], SoundManager.Instance.seSource.clip);

		// ReadOn gives each waiting page as "plate|text", so pages are found by their plate; the
		// manual's two plates appear in the first round.
		List<string> pages = Play.ReadOn();
		Assert.Contains(pages, page => page.StartsWith("はじめに|"));
		Assert.Contains(pages, page => page.StartsWith("何をするゲーム？|"));
		Assert.StartsWith("シャルル|それでは", pages[pages.Count - 2]);
		// After the last page the story is cleared, and both the area and the belt are running.
		Assert.Null(Play.mm.story);
		Assert.Equal(Area.Mode.play, Area.Instance.GetMode());
		Assert.Equal(Conveyor.Mode.move, Play.conveyor.GetMode());
	}

	[Fact]
	public void LaterRoundsDropTheManualLinesFromTheFirstPrologue()
	{
		Play.Fresh();
		// Round 1 is set before any frame, so the prologue built afterwards leaves out the manual
		// pages.
		Play.mm.round = 1;
		List<string> pages = Play.ReadOn();
		Assert.DoesNotContain(pages, page => page.StartsWith("はじめに|") || page.StartsWith("何をするゲーム？|"));
		Assert.DoesNotContain(pages, page => page.Contains("おさらい") || page.Contains("説明は以上"));
		Assert.StartsWith("クラウド|しょうがない", pages[pages.Count - 3]);
	}

	[Fact]
	public void EpilogueBattleFromTheGoalToTheNextChapter()
	{
		Play.Fresh();
		// A saved meter of 5, the goal, sends the game to the epilogue one frame after play
		// begins.
		PlayerPrefs.SetFloat("meter", 5);
		Play.ToPlay();
		Play.Frames(1);
		Assert.Equal(MainManager.Mode.epiStory, Play.mm.GetMode());
		Assert.Equal(Area.Mode.none, Area.Instance.GetMode());

		Play.ReadOn(() => Play.UI("Character/Enemy/Num").activeSelf);
		// 91 fills digits 3 and 4, and the leading zero at digit 2 is hidden.
		Assert.False(Play.UI("Character/Enemy/Num/Num2(Image)").activeSelf);
		Assert.Same(Play.rs.numAList[9], Play.Image("Character/Enemy/Num/Num3(Image)").sprite);
		Assert.Same(Play.rs.numAList[1], Play.Image("Character/Enemy/Num/Num4(Image)").sprite);
		Assert.True(Play.UI("Character/Enemy/Bar").activeSelf);

		// Two hits (91, 453) on 1000, then the enemy's 214 and 224 on the heroes' 500 each.
		Play.ReadOn(() => Play.Text("Plate(Text)") == "イグニス");
		Play.UntilWait();
		// Each bar is the remaining share: (1000 - 91 - 453) / 1000 = 0.456, (500 - 214) / 500 =
		// 0.572 and (500 - 224) / 500 = 0.552.
		Assert.Equal(0.456f, Play.Image("Character/Enemy/Bar/On").fillAmount, 3);
		Assert.Equal(0.572f, Play.Image("Character/HeroA/Bar/On").fillAmount, 3);
		Assert.Equal(0.552f, Play.Image("Character/HeroB/Bar/On").fillAmount, 3);

		Play.ReadOn();
		// At the end the enemy has faded out and its bar is gone, and the end screen offers
		// sharing with the cursor hidden.
		Assert.True(Play.Image("Character/Enemy/Character(Image)").color.a <= 0);
		Assert.False(Play.UI("Character/Enemy/Bar").activeSelf);
		Assert.Equal("つづく", Play.Text("ShareBack/Continue(Text)"));
		Assert.True(Play.UI("ShareBack/Share(Image)").activeSelf);
		Assert.False(Play.UI("Cursor(Image)").activeSelf);

		Story epilogue = Play.mm.story;
		// After chapter 0 the first EpiLastNext shows the review request and keeps the same story;
		// the second replaces it with the next chapter's prologue.
		epilogue.EpiLastNext();
		Assert.True(Play.UI("RequestReview").activeSelf);
		Assert.Same(epilogue, Play.mm.story);
		epilogue.EpiLastNext();
		Assert.NotSame(epilogue, Play.mm.story);
		Assert.Equal(1, Play.mm.chapter);
		Assert.Equal(MainManager.Mode.proStory, Play.mm.GetMode());
		Play.UntilWait();
		Assert.Equal("2", Play.Text("Title/Num(Text)"));
	}

	[Fact]
	public void HitNumbersBounceDigitByDigit()
	{
		Play.Fresh();
		PlayerPrefs.SetFloat("meter", 5);
		Play.ToPlay();
		// 91 shows as "00091": digit 3 bounces first, digit 4 five frames later.
		Play.ReadOn(() => Play.UI("Character/Enemy/Num").activeSelf);
		Assert.True(Play.UI("Character/Enemy/Num/Num3(Image)").transform.localPosition.y > 0);
		Assert.Equal(0, Play.UI("Character/Enemy/Num/Num4(Image)").transform.localPosition.y);
		// The enemy's 214 on hero A: "00214", digits 2, 3 and 4 in turn.
		Play.ReadOn(() => Play.UI("Character/HeroA/Num").activeSelf);
		Assert.True(Play.UI("Character/HeroA/Num/Num2(Image)").transform.localPosition.y > 0);
		Assert.Equal(0, Play.UI("Character/HeroA/Num/Num3(Image)").transform.localPosition.y);
		Play.Frames(5);
		Assert.True(Play.UI("Character/HeroA/Num/Num3(Image)").transform.localPosition.y > 0);
		Assert.Equal(0, Play.UI("Character/HeroA/Num/Num4(Image)").transform.localPosition.y);
	}

	[Fact]
	public void LaterChaptersPlayTheirOwnMovesAndGoOnToTheNextRound()
	{
		Play.Fresh();
		Play.ToPlay();
		bool coreShown = false;
		Play.mm.chapter = 2;
		Play.mm.StartStory(MainManager.Mode.epiStory, 2, true);
		// The callback never stops the reading; it only records whether the Core showed on any
		// frame, since by the end it is hidden again.
		Play.ReadOn(() => {
			coreShown |= Play.UI("Character/Enemy/Character(Image)/Core").activeSelf;
			return false;
		});
		Assert.True(coreShown);
		Assert.False(Play.UI("Character/Enemy/Character(Image)/Core").activeSelf);
		Assert.Equal(Color.white, Play.Image("Background").color);
		// No review request after chapter 2: on at once.
		Play.mm.story.EpiLastNext();
		Assert.Equal(3, Play.mm.chapter);
		Assert.Equal(MainManager.Mode.proStory, Play.mm.GetMode());

		bool barrierShown = false;
		Object.Destroy(Play.mm.story.gameObject);
		Play.mm.StartStory(MainManager.Mode.epiStory, 3, true);
		Play.ReadOn(() => {
			// The Barrier object is looked for first because Play.UI would throw on a child that
			// is not there.
			barrierShown |= Play.mm.story.transform.FindChild("UI/Character/Barrier") != null && Play.UI("Character/Barrier").activeSelf;
			return false;
		});
		Assert.True(barrierShown);
		Assert.False(Play.UI("Character/Barrier").activeSelf);
		Play.mm.story.EpiLastNext();

		bool meteorShown = false;
		Object.Destroy(Play.mm.story.gameObject);
		Play.mm.StartStory(MainManager.Mode.epiStory, 4, true);
		List<string> pages = Play.ReadOn(() => {
			meteorShown |= Play.mm.story.transform.FindChild("UI/Character/Meteo") != null && Play.UI("Character/Meteo").activeSelf;
			return false;
		});
		Assert.True(meteorShown);
		// Chapter 4's epilogue dims the background's blue, ends with "完" instead of "つづく", and
		// after the review request returns to chapter 0 in round 1.
		Assert.True(Play.Image("Background").color.b <= 0.5f);
		Assert.Same(Play.rs.battleFairyList[3], Play.Image("Character/Fairy/Character(Image)").sprite);
		Assert.True(Play.UI("Character/Queen").activeSelf);
		Assert.Contains(pages, page => page.StartsWith("|こうして"));
		Assert.Equal("完", Play.Text("ShareBack/Continue(Text)"));

		Story epilogue = Play.mm.story;
		epilogue.EpiLastNext();
		Assert.True(Play.UI("RequestReview").activeSelf);
		epilogue.EpiLastNext();
		Assert.Equal(0, Play.mm.chapter);
		Assert.Equal(1, Play.mm.round);
		Assert.Equal(MainManager.Mode.proStory, Play.mm.GetMode());
	}

	[Fact]
	public void ManualFromTheSettingsShowsItsArrowsAndClosesWithTheBanner()
	{
		Play.Fresh();
		Play.ToPlay();
		Play.mm.StartSettingManual();
		Play.UntilWait();
		Play.UntilWait();
		Assert.Equal("マニュアル", Play.Text("Plate(Text)"));
		Assert.True(Play.UI("Skip").activeSelf);
		Assert.Same(SceneBuilder.Blank("tutorialSS"), Play.Image("Tutorial/Conveyor(Image)").sprite);
		float skipY = Play.UI("Skip/Skip(Text)").transform.localPosition.y;
		Play.Frames(15);
		// The skip label sinks within 15 frames of the manual page showing.
		Assert.True(Play.UI("Skip/Skip(Text)").transform.localPosition.y < skipY);

		// Page 4's arrow loops from y 250 down 70 each second.
		Play.ReadOn(() => Play.Text("Plate(Text)") == "どんな操作？" && Play.UI("Tutorial/Flick(Image)").activeSelf);
		Transform arrow = Play.UI("Tutorial/Flick(Image)").transform;
		Play.Frames(30);
		// Half a second in, the arrow is about 35 lower, near 215; at 61 frames it has looped back
		// near 250.
		Assert.InRange(arrow.localPosition.y, 213f, 217f);
		Play.Frames(31);
		Assert.InRange(arrow.localPosition.y, 246f, 250f);
		Assert.True(Play.UI("Tutorial").activeSelf);

		// Printed captures the console: closing the manual prints the banner line, and afterwards
		// the arrow no longer moves.
		string log = Play.Printed(() => Play.ReadOn()).log;
		Assert.Null(Play.mm.story);
		Assert.Contains("Advertising: banner shown", log);
		float stoppedY = arrow.localPosition.y;
		Play.Frames(10);
		Assert.Equal(stoppedY, arrow.localPosition.y);
	}

	[Fact]
	public void ReplayFromTheCollectionAsksForAdsAndHidesTheShareButton()
	{
		Play.Fresh();
		Play.ToPlay();
		Play.mm.StartStory(MainManager.Mode.collection, 1, false);
		string log = Play.Printed(() => Play.ReadOn()).log;
		// The replay asks for the full-screen and banner ads while it is read, and the story stays
		// open at its end.
		Assert.Contains("Advertising: interstitial EpiStoryFull", log);
		Assert.Contains("Advertising: banner shown", log);
		Assert.NotNull(Play.mm.story);

		Object.Destroy(Play.mm.story.gameObject);
		// Passing true shows the end screen, but without the share image and text.
		Play.mm.StartStory(MainManager.Mode.collection, 1, true);
		Play.ReadOn();
		Assert.True(Play.UI("ShareBack").activeSelf);
		Assert.False(Play.UI("ShareBack/Share(Image)").activeSelf);
		Assert.False(Play.UI("ShareBack/Share(Text)").activeSelf);
	}

	[Fact]
	public void PlayAllPrintsThePageAtOnceAndSkipEndsTheStory()
	{
		Play.Fresh();
		Play.mm.chapter = 1;
		Play.UntilWait();
		Play.mm.story.NextPage();
		// Waits until at least three characters are printed, so the page is partway through when
		// PlayAll is called.
		for(int i = 0; i < 2000 && Play.Text("Scenario(Text)").Length < 3; i++) {
			Play.Frames(1);
		}
		Assert.Equal("イグニス", Play.Text("Plate(Text)"));
		Assert.Equal(Story.Mode.play, Play.mm.story.GetMode());
		// PlayAll prints the rest of the page within one frame, and the story then waits for a
		// tap.
		Play.mm.story.PlayAll();
		Play.Frames(1);
		Assert.Equal("なんで、大魔導師ハドラスは\n妖精の王女様を連れ去ったんだ？", Play.Text("Scenario(Text)"));
		Assert.Equal(Story.Mode.wait, Play.mm.story.GetMode());

		// ProStoryTutorialSkip ends the prologue at once and starts play.
		Play.mm.story.ProStoryTutorialSkip();
		Assert.Null(Play.mm.story);
		Assert.Equal(Area.Mode.play, Area.Instance.GetMode());
	}

	[Fact]
	public void PauseTagHoldsTheTextForItsTenthsOfASecond()
	{
		Play.Fresh();
		Play.mm.chapter = 1;
		Play.UntilWait();
		// "{t05}{f1}{q}...": the heading stays while the half-second pause runs.
		Play.mm.story.NextPage();
		// 25 frames are within the half-second pause of {t05}, so the title still shows; by 35
		// frames it is gone.
		Play.Frames(25);
		Assert.True(Play.UI("Title").activeSelf);
		Play.Frames(10);
		Assert.False(Play.UI("Title").activeSelf);
	}

	[Fact]
	public void MalformedAttackTagsAreReportedAndTheStoryGoesOn()
	{
		Play.Fresh();
		Play.mm.chapter = 1;
		Play.Frames(1);
		// Reflection reaches the private prologue lists so a crafted line can be put first in
		// chapter 1's prologue before the story reads it.
		List<string>[] prologues = (List<string>[])typeof(Story).GetField("scenarioPrologueList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Play.mm.story);
		prologues[1].Insert(0, "{nテスト}{m11}{a0[c0;d5,u8]}{d[c0;d7,u16]}続く");
		string errors = Play.Printed(() => Play.UntilWait()).errors;
		// Each "Error!!" split adds one part, so Length - 1 counts the two reports; the text after
		// the tags still shows, and hero A's bar stands at 493 of 500.
		Assert.Equal(2, errors.Split("Error!!").Length - 1);
		Assert.Equal("続く", Play.Text("Scenario(Text)"));
		Assert.Equal(493 / 500f, Play.Image("Character/HeroA/Bar/On").fillAmount, 3);
		Assert.Same(SoundManager.Instance.seList[16], SoundManager.Instance.seSource.clip);
	}
}
