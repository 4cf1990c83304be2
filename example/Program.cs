// The host's part of a run: frames of 1/60 s from MainManager's start (round 0, chapter 0). As a
// player would, it reads each page that waits and taps on, and during play flicks the belt down
// now and then. It ends once chapter 1's prologue has begun.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const float FRAME = 1f / 60;

	public static void Main()
	{
		GameObject game = SceneBuilder.Build();
		MainManager mm = MainManager.Instance;
		Conveyor conveyor = game.transform.FindChild("Area/Conveyor").GetComponent<Conveyor>();
		string shownOutline = "";
		int playFrames = 0;

		while(true) {
			Host.RunFrame(FRAME);
			Story story = mm.story;

			// The goal line prints once, on the first frame after play ends. Setting playFrames to
			// zero stops it repeating and restarts the flick count for the next play.
			if(Area.Instance.GetMode() != Area.Mode.play && playFrames > 0) {
				Console.WriteLine("[play] goal reached: meter " + conveyor.GetMeter().ToString("F2"));
				playFrames = 0;
			}
			if(Area.Instance.GetMode() == Area.Mode.play) {
				playFrames++;
				// A downward flick every 20 frames, a third of a second, keeps the belt going as a
				// player's thumb would.
				if(playFrames % 20 == 0) conveyor.AddAccel(new Vector2(0, -30));
				if(playFrames % 300 == 0) Console.WriteLine("[play] meter " + conveyor.GetMeter().ToString("F2") + " / " + Area.Instance.GetGoalMeter() + ", speed " + conveyor.GetSpeed().ToString("F2"));
			}

			if(story == null || story.GetMode() != Story.Mode.wait) continue;

			Transform ui = story.transform.FindChild("UI");
			if(ui.FindChild("Title").gameObject.activeSelf) {
				Console.WriteLine("== " + Say(ui, "Title/Num(Text)") + " " + Say(ui, "Title/Title(Text)") + " ==");
			}
			if(ui.FindChild("Outline").gameObject.activeSelf) {
				foreach(string path in new string[] { "Outline/Outline1(Text)", "Outline/Outline2(Text)" }) {
					string text = Say(ui, path);
					// The outline stays up across pages, so only text not printed before is
					// printed.
					if(text != "" && !shownOutline.Contains(text)) {
						Console.WriteLine(text.Replace("\n\n", "\n").TrimEnd());
						shownOutline += text;
					}
				}
			}
			string plate = Say(ui, "Plate(Text)");
			string page = Say(ui, "Scenario(Text)");
			if(plate != "" || page != "") {
				Console.WriteLine((plate == "" ? "" : "[" + plate + "] ") + page.Replace("\n", " "));
			}

			// This check comes after printing, so the first page of chapter 1's prologue is shown
			// before the run ends.
			if(mm.chapter == 1 && mm.GetMode() == MainManager.Mode.proStory) {
				Console.WriteLine("-- chapter 1's prologue has begun --");
				return;
			}
			if(ui.FindChild("ShareBack").gameObject.activeSelf) {
				Console.WriteLine("[end screen] " + Say(ui, "ShareBack/Continue(Text)"));
				story.EpiLastNext();
				// The first call may already have moved on to a new story. If so, the second call
				// must not go to the old one.
				if(ui.FindChild("RequestReview").gameObject.activeSelf && mm.story == story) {
					Console.WriteLine("[review request]");
					story.EpiLastNext();
				}
			} else {
				story.NextPage();
			}
		}
	}

	static string Say(Transform ui, string path)
	{
		return ui.FindChild(path).GetComponent<Text>().text;
	}
}
