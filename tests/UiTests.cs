/*
 * Each test builds a fresh game with Play.Fresh, finds one UI component by its path under "UI",
 * and calls its methods. It then steps frames with Play.Frames and checks sprites, positions,
 * scales and whether objects are active. Expected sprites come from the shared sprite store
 * Play.rs. Some tests also switch the game into play mode with Play.ToPlay.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
	[Fact]
	public void CartSignShowsSilhouetteColourOrSign()
	{
		GameObject game = Play.Fresh();
		Car car = game.transform.FindChild("UI/Car").GetComponent<Car>();
		Transform sign = car.transform.FindChild("Sign(Image)");
		ResourceSprite rs = Play.rs;
		Play.Frames(1);

		// An id with no colour gives the silhouette sprite at that index, at full scale 1.
		car.Set(3);
		Assert.Same(rs.monsterSilhouetteList[3], sign.GetComponent<Image>().sprite);
		Assert.Equal(1f, sign.localScale.x);
		// A red colour picks the fire list at scale 0.8, and blue picks the water list at scale
		// 0.9.
		car.Set(15, Baggage.COLOR_RED);
		Assert.Same(rs.monsterFireList[15], sign.GetComponent<Image>().sprite);
		Assert.Equal(0.8f, sign.localScale.x);
		car.Set(14, Baggage.COLOR_BLUE);
		Assert.Same(rs.monsterWaterList[14], sign.GetComponent<Image>().sprite);
		Assert.Equal(0.9f, sign.localScale.x);
		car.Set(Baggage.ID_MONSTER_WATER);
		Assert.Same(rs.sign_water, sign.GetComponent<Image>().sprite);
		// After this call the car reports the id that was set and black as its colour.
		car.Set(Baggage.ID_OTHER);
		Assert.Same(rs.sign_other, sign.GetComponent<Image>().sprite);
		Assert.Equal(Baggage.ID_OTHER, car.GetId());
		Assert.Equal(Baggage.COLOR_BLACK, car.GetColor());
	}

	[Fact]
	public void BannerSlidesInBobsSwapsAndSlidesOut()
	{
		GameObject game = Play.Fresh();
		Play.ToPlay();
		Play.Frames(1);
		Banner banner = game.transform.FindChild("UI/Banner").GetComponent<Banner>();
		Image image = banner.GetComponent<Image>();
		Assert.False(banner.gameObject.activeSelf);

		banner.SetId(Banner.BANNER_2);
		banner.Fadein();
		Play.Frames(1);
		// On the first frame after Fadein the banner sits at (700, 500) and shows banner_b01.
		Assert.Equal(new Vector3(700, 500), banner.transform.localPosition);
		Assert.Same(banner.banner_b01, image.sprite);
		// By frame 62 the sprite has swapped to banner_b02, and by frame 312 the banner has
		// reached Mode.into.
		Play.Frames(61);
		Assert.Same(banner.banner_b02, image.sprite);
		Play.Frames(250);
		Assert.Equal(Banner.Mode.into, banner.GetMode());
		// The bob is sampled over 240 frames; low starts high and high starts low so the first
		// sample replaces both.
		float low = 1000, high = 0;
		for(int i = 0; i < 240; i++) {
			Play.Frames(1);
			low = System.Math.Min(low, banner.transform.localPosition.y);
			high = System.Math.Max(high, banner.transform.localPosition.y);
		}
		// The bob range is about 470 to 530, so it swings 30 units either side of 500.
		Assert.InRange(low, 469f, 471f);
		Assert.InRange(high, 529f, 531f);

		// Outside play everything stands still.
		Area.Instance.SetMode(Area.Mode.none);
		Vector3 held = banner.transform.localPosition;
		Play.Frames(30);
		Assert.Equal(held, banner.transform.localPosition);
		Area.Instance.SetMode(Area.Mode.play);

		banner.Fadeout();
		Play.Frames(310);
		Assert.Equal(Banner.Mode.none, banner.GetMode());
		Assert.False(banner.gameObject.activeSelf);

		// An id of 7 leaves the banner in Mode.none and inactive after Fadein.
		banner.SetId(7);
		banner.Fadein();
		Play.Frames(2);
		Assert.Equal(Banner.Mode.none, banner.GetMode());
		Assert.False(banner.gameObject.activeSelf);
	}

	[Fact]
	public void ComboShowsItsDigitsDriftsAndHides()
	{
		GameObject game = Play.Fresh();
		Combo combo = game.transform.FindChild("UI/Combo").GetComponent<Combo>();
		GameObject[] digits = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			digits[i] = combo.transform.FindChild("Cnum" + i).gameObject;
		}
		combo.Init();

		combo.SetStart(123);
		for(int i = 0; i < 3; i++) {
			Assert.True(digits[i].activeSelf);
			Assert.Same(Play.rs.numAList[i + 1], digits[i].GetComponent<Image>().sprite);
			// For 123 the digits sit at x 40, 90 and 140, and each shows its digit's sprite in
			// red.
			Assert.Equal(40 + 50 * i, digits[i].transform.localPosition.x);
			Assert.Equal(Color.red, digits[i].GetComponent<Image>().color);
		}
		// A single digit uses only slot 2, placed at x 40, and the other slots are hidden.
		combo.SetStart(7);
		Assert.False(digits[0].activeSelf);
		Assert.False(digits[1].activeSelf);
		Assert.Same(Play.rs.numAList[7], digits[2].GetComponent<Image>().sprite);
		Assert.Equal(40, digits[2].transform.localPosition.x);
		combo.SetStart(1);
		Assert.False(digits[2].activeSelf);

		float y = combo.transform.localPosition.y;
		Play.Frames(30);
		// After 30 frames the combo has risen 60 units and is still shown; after 32 more it is
		// hidden.
		Assert.Equal(y + 60, combo.transform.localPosition.y, 3);
		Assert.True(combo.gameObject.activeSelf);
		Play.Frames(32);
		Assert.False(combo.gameObject.activeSelf);
	}

	[Fact]
	public void ButtonShrinksWhilePressedAndComesBack()
	{
		Play.Fresh();
		Play.ToPlay();
		Play.mm.StartSettingManual();
		GameObject skip = Play.UI("Skip");
		skip.transform.localScale = new Vector3(2, 2, 1);
		Play.Frames(2);
		ButtonScale button = skip.GetComponent<ButtonScale>();

		button.OnPointerDown(new PointerEventData());
		Play.Frames(6);
		// Six frames into a press, the scale is part way from 2 to 1.9.
		Assert.InRange(skip.transform.localScale.x, 1.91f, 1.99f);
		Play.Frames(7);
		// After 13 frames the press holds x and y at 0.95 of the start size, and z at 0.95.
		Assert.Equal(new Vector3(1.9f, 1.9f, 0.95f), skip.transform.localScale);
		button.OnPointerUp(new PointerEventData());
		Play.Frames(13);
		Assert.Equal(new Vector3(2, 2, 1), skip.transform.localScale);

		// Leaving the button while it is pressed also brings back the start scale.
		button.OnPointerDown(new PointerEventData());
		Play.Frames(13);
		button.OnPointerExit(new PointerEventData());
		Play.Frames(13);
		Assert.Equal(new Vector3(2, 2, 1), skip.transform.localScale);
	}
}
