// The host's part that Unity's scene and prefabs would play: it builds the objects the scripts
// look up, by the names they use, registers the prefabs and the placeholder art with Resources,
// and fills ResourceSprite, SoundManager and Banner with blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class SceneBuilder
{
	public const string BELT_PREFAB = "Prefab/Game/Belt";
	public const string BAGGAGE_PREFAB = "Prefab/Game/Baggage";

	// Placeholders are kept for the whole run, as assets are: Baggage's static table holds them.
	static readonly Dictionary<string, Object> art = new Dictionary<string, Object>();

	/// <summary>
	/// Builds the scene anew, from an empty one, and returns its game root ("Game", the parent of
	/// "Area", "UI" and "UI_Move").
	/// </summary>
	public static GameObject Build()
	{
		Host.Clear();

		// Prefabs and textures are registered under their paths before any script is added, so
		// they are there whenever a script loads them.
		Resources.Add(BELT_PREFAB, BuildBelt());
		Resources.Add(BAGGAGE_PREFAB, BuildBaggage());
		Resources.Add(MainManager.STORY_PREFAB, BuildStory());
		Resources.Add("Texture/tutorialSS", Blank("tutorialSS"));
		Resources.Add("Texture/review", Blank("review"));

		// ResourceSprite first: Baggage's static table reads it.
		GameObject main = new GameObject("Main");
		FillSprites(main.AddComponent<ResourceSprite>());
		SoundManager sound = main.AddComponent<SoundManager>();
		sound.bgmSource = Make<AudioSource>(main, "BGM");
		sound.seSource = Make<AudioSource>(main, "SE");
		// Each list must reach the highest index read from it. The tests read seList[2] and
		// seList[16].
		sound.bgmList = Clips("bgm", 9);
		sound.seList = Clips("se", 24);
		MainManager mm = main.AddComponent<MainManager>();
		mm.mainCamera = Make<Camera>(main, "MainCamera");
		mm.subPersCamera = Make<Camera>(main, "SubPersCamera");

		GameObject game = new GameObject("Game");
		// Level0 and Level1 are the ones and tens digits of the shown level. In the tests, motor
		// level 9 shows "10" and level 3 shows only "4".
		foreach(string part in new string[] { "Motor", "Oil", "Cage" }) {
			Make<Image>(game, "UI/Powerup/" + part + "/Level0");
			Make<Image>(game, "UI/Powerup/" + part + "/Level1");
		}
		Make<Image>(game, "UI_Move/Vessel(Image)");
		Make(game, "UI_Move/Drop");
		Make(game, "UI_Move/MoveBaggage");

		Banner banner = Make<Banner>(game, "UI/Banner");
		banner.gameObject.AddComponent<Image>();
		banner.banner_a01 = Blank("banner_a01");
		banner.banner_a02 = Blank("banner_a02");
		banner.banner_b01 = Blank("banner_b01");
		banner.banner_b02 = Blank("banner_b02");
		banner.banner_c01 = Blank("banner_c01");
		banner.banner_c02 = Blank("banner_c02");
		banner.banner_d01 = Blank("banner_d01");
		banner.banner_d02 = Blank("banner_d02");
		banner.banner_e01 = Blank("banner_e01");
		banner.banner_e02 = Blank("banner_e02");
		Make<Combo>(game, "UI/Combo");
		for(int i = 0; i < 3; i++) {
			Make<Image>(game, "UI/Combo/Cnum" + i);
		}
		Make<Car>(game, "UI/Car");
		Make<Image>(game, "UI/Car/Sign(Image)");

		// This also makes a plain "Area" object. The Make below finds that object, so the Area
		// component joins it instead of a second "Area".
		Make<Conveyor>(game, "Area/Conveyor");
		Area area = Make<Area>(game, "Area");
		area.kingObj = Make(game, "Area/King");
		area.kingImage = Make<Image>(game, "Area/King/King(Image)");
		area.sweatObj = Make(game, "Area/King/Sweat");
		Make<Brave>(game, "Area/BraveA").type = Brave.Type.heroA;
		Make<Image>(game, "Area/BraveA/Brave(Image)");
		Make<Brave>(game, "Area/BraveB").type = Brave.Type.heroB;
		Make<Image>(game, "Area/BraveB/Brave(Image)");
		return game;
	}

	static GameObject BuildBelt()
	{
		GameObject belt = new GameObject("Belt");
		belt.AddComponent<SpriteRenderer>().sprite = Blank("belt");
		return belt;
	}

	static GameObject BuildBaggage()
	{
		GameObject baggage = new GameObject("Baggage");
		// The prefab carries both a SpriteRenderer and an Image. In the tests a baggage on the
		// belt shows through its sprites, and in the basket through its Image.
		baggage.AddComponent<Baggage>();
		baggage.AddComponent<SpriteRenderer>();
		baggage.AddComponent<Image>();
		baggage.AddComponent<BoxCollider>();
		baggage.AddComponent<RectTransform>();
		Make<SpriteRenderer>(baggage, "Sprite");
		Make<SpriteRenderer>(baggage, "Shadow");
		return baggage;
	}

	static GameObject BuildStory()
	{
		GameObject story = new GameObject("Story");
		story.AddComponent<Story>();
		Make<Canvas>(story, "UI");
		string[] images = {
			"Background", "Picture(Image)", "Fade(Image)", "Cursor(Image)", "ScenarioBack(Image)", "PlateBack(Image)",
			"ShareBack/Share(Image)", "RequestReview/Review(Image)", "Outline/Cover(Image)", "Tutorial/Conveyor(Image)",
			"Tutorial/Flick(Image)", "Tutorial/FlickBaggageLeft(Image)", "Tutorial/FlickBaggageRight(Image)",
		};
		foreach(string path in images) {
			Make<Image>(story, "UI/" + path);
		}
		string[] texts = {
			"Scenario(Text)", "Plate(Text)", "Title/Num(Text)", "Title/Title(Text)", "ShareBack/Share(Text)",
			"ShareBack/Continue(Text)", "RequestReview/ReviewDescription(Text)", "Skip/Skip(Text)",
			"Outline/Outline1(Text)", "Outline/Outline2(Text)",
		};
		foreach(string path in texts) {
			Make<Text>(story, "UI/" + path);
		}
		Make<ButtonScale>(story, "UI/Skip");
		Make(story, "UI/Share");
		foreach(string figure in new string[] { "HeroA", "HeroB", "Enemy", "Fairy", "Queen" }) {
			string path = "UI/Character/" + figure + "/";
			Make<Image>(story, path + "Character(Image)");
			// Fairy and Queen only show a picture, with no digits or health bar.
			if(figure == "Fairy" || figure == "Queen") continue;
			// Numbers show as five digits: 91 is laid out as "00091".
			for(int i = 0; i < 5; i++) {
				Make<Image>(story, path + "Num/Num" + i + "(Image)");
			}
			Make<Image>(story, path + "Bar/On");
			if(figure == "Enemy") {
				Make<Image>(story, path + "Eff(Image)");
				Make<Image>(story, path + "Dmg(Image)");
			}
		}
		return story;
	}

	static void FillSprites(ResourceSprite rs)
	{
		rs.monsterFireList = Blanks("monster_fire", 17);
		rs.monsterWaterList = Blanks("monster_water", 17);
		rs.monsterSilhouetteList = Blanks("monster_silhouette", 17);
		rs.monsterBossList = Blanks("monster_boss", 22);
		rs.monsterShadowS = Blank("shadow_S");
		rs.monsterShadowM = Blank("shadow_M");
		rs.monsterShadowL = Blank("shadow_L");
		rs.monsterShadowLL = Blank("shadow_LL");
		rs.treasure = Blank("treasure");
		rs.sign_fire = Blank("sign_fire");
		rs.sign_water = Blank("sign_water");
		rs.sign_other = Blank("sign_other");
		rs.heroAList = Blanks("heroA", 8);
		rs.heroBList = Blanks("heroB", 8);
		rs.numAList = Blanks("numA", 10);
		rs.vesselList = Blanks("vessel", 10);
		rs.kingAnimList = Blanks("king", 4);
		rs.monster_17 = Blank("monster_17");
		rs.monster_18 = Blank("monster_18");
		rs.monster_19 = Blank("monster_19");
		rs.monster_20 = Blank("monster_20");
		rs.monster_21 = Blank("monster_21");
		rs.battleCharaAllList = new Sprite[][] { Blanks("battle_heroA", 5), Blanks("battle_heroB", 5) };
		rs.battleFairyList = Blanks("battle_fairy", 4);
		rs.battleQueenList = Blanks("battle_queen", 2);
		rs.battleCore = Blank("battle_core");
		rs.battleBlow = Blank("battle_blow");
		rs.battleExplosion = Blank("battle_explosion");
		rs.battleBarrier = Blank("battle_barrier");
		rs.battleMeteo = Blank("battle_meteo");
		rs.battleZan = Blank("battle_zan");
	}

	/// <summary>
	/// A blank placeholder sprite, the same one for a name all run long.
	/// </summary>
	public static Sprite Blank(string name)
	{
		// The same object comes back for a name, even across Builds, so tests can compare with
		// Assert.Same.
		if(!art.ContainsKey(name)) art[name] = new Sprite { name = name, size = new Vector2(100, 100) };
		return (Sprite)art[name];
	}

	static Sprite[] Blanks(string name, int count)
	{
		Sprite[] list = new Sprite[count];
		for(int i = 0; i < count; i++) {
			list[i] = Blank(name + "_" + i);
		}
		return list;
	}

	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] list = new AudioClip[count];
		for(int i = 0; i < count; i++) {
			// Clips share the art table with the sprites. Their keys have no underscore, as in
			// "se3".
			if(!art.ContainsKey(name + i)) art[name + i] = new AudioClip { name = name + i };
			list[i] = (AudioClip)art[name + i];
		}
		return list;
	}

	/// <summary>
	/// Makes each object along a '/' path under parent that is not there yet; returns the last.
	/// </summary>
	static GameObject Make(GameObject parent, string path)
	{
		Transform current = parent.transform;
		// Parts that already exist are reused. So Make<T> on a path that was made before adds the
		// component to the existing object.
		foreach(string name in path.Split('/')) {
			Transform child = current.FindChild(name);
			if(child == null) {
				child = new GameObject(name).transform;
				child.SetParent(current);
			}
			current = child;
		}
		return current.gameObject;
	}

	static T Make<T>(GameObject parent, string path) where T : Component, new()
	{
		return Make(parent, path).AddComponent<T>();
	}
}
