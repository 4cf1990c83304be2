using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's scene and the game's singletons: none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the host and the player do: frames of 1/60 s on the example's scene, and taps.
/// </summary>
static class Play
{
	public const float FRAME = 1f / 60;

	public static MainManager mm { get { return MainManager.Instance; } }
	public static ResourceSprite rs { get { return ResourceSprite.Instance; } }
	public static Conveyor conveyor { get { return Area.Instance.transform.FindChild("Conveyor").GetComponent<Conveyor>(); } }

	/// <summary>
	/// A new scene with nothing saved; returns its game root.
	/// </summary>
	public static GameObject Fresh()
	{
		PlayerPrefs.DeleteAll();
		return SceneBuilder.Build();
	}

	public static void Frames(int count)
	{
		for(int i = 0; i < count; i++) {
			Host.RunFrame(FRAME);
		}
	}

	/// <summary>
	/// Skips the first prologue with its skip button, so that play runs.
	/// </summary>
	public static void ToPlay()
	{
		Frames(2);
		mm.story.ProStoryTutorialSkip();
		Frames(1);
	}

	public static GameObject UI(string path)
	{
		return mm.story.transform.FindChild("UI/" + path).gameObject;
	}

	public static string Text(string path)
	{
		return UI(path).GetComponent<Text>().text;
	}

	public static Image Image(string path)
	{
		return UI(path).GetComponent<Image>();
	}

	/// <summary>
	/// Runs frames until the story waits for a tap.
	/// </summary>
	public static void UntilWait()
	{
		for(int i = 0; i < 5000; i++) {
			Host.RunFrame(FRAME);
			if(mm.story != null && mm.story.GetMode() == Story.Mode.wait) return;
		}
		Assert.Fail("the story never waited");
	}

	/// <summary>
	/// Reads the story on as a hurried player: fast-forward every frame and a tap at each waiting
	/// page, until the story closes, its end screen shows, a tap changes nothing (the last page)
	/// or stop holds. Returns each page read as "plate|text".
	/// </summary>
	public static List<string> ReadOn(Func<bool> stop = null)
	{
		while(mm.story == null) Frames(1);
		Story story = mm.story;
		List<string> pages = new List<string>();
		for(int i = 0; i < 40000; i++) {
			story.PlayAll();
			Host.RunFrame(FRAME);
			if(mm.story != story || (stop != null && stop())) return pages;
			if(story.GetMode() != Story.Mode.wait) continue;
			pages.Add(Text("Plate(Text)") + "|" + Text("Scenario(Text)"));
			if(UI("ShareBack").activeSelf) return pages;
			story.NextPage();
			if(mm.story != story || story.GetMode() == Story.Mode.wait) return pages;
		}
		Assert.Fail("the story never ended");
		return pages;
	}

	/// <summary>
	/// What the engine's log and the ad service printed while action ran: the log, then the errors.
	/// </summary>
	public static (string log, string errors) Printed(Action action)
	{
		TextWriter outWas = Console.Out;
		TextWriter errorWas = Console.Error;
		StringWriter log = new StringWriter();
		StringWriter errors = new StringWriter();
		Console.SetOut(log);
		Console.SetError(errors);
		try {
			action();
		} finally {
			Console.SetOut(outWas);
			Console.SetError(errorWas);
		}
		return (log.ToString(), errors.ToString());
	}
}
