/*
 * Three xUnit classes check the game by driving the scene through the Game helpers: Gameplay
 * follows whole player flows, Rules pins scoring, saving, challenge and unlock rules, and Pieces
 * checks single level pieces and effects. Each test starts from a freshly loaded scene, usually
 * with cleared prefs, or seeds prefs with SetPrefs and then calls LoadScene(false) to keep them.
 * Results are read from the game phase, view texts, saved prefs, live object counts and captured
 * console output. Tests share static state such as PlayerPrefs, Time.timeScale and culture, so
 * they depend on running one at a time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;
using static Xunit.Assert;
using Object = UnityEngine.Object;

// One test for each thing the game does, from start to end
public class Gameplay
{
	[Fact]
	public void StartShowsBestAsksBanner()
	{
		SetPrefs("BestScore", 7);
		// Prefs are kept so the seeded best score of 7 is shown, and output is captured during the
		// load itself.
		var log = CaptureOutput(() => LoadScene(false));
		AssertPhase(GamePhase.MAIN_MENU);
		Equal("7", ScoreView.Instance.m_BestScoreText.text);
		Contains("[ads] banner", log);
		Null(SaveMe);
	}

	[Fact]
	public void PlayDefaultSetTutoPatterns()
	{
		Play();
		AssertPhase(GamePhase.GAME);
		Equal("0", ScoreView.Instance.m_ScoreText.text);
		Equal("Bubble", DieZone.Instance.m_Bubble.material.name);
		Equal("Monster", DieZone.Instance.m_Monster.material.name);
		// The trail starts fully transparent at its end and the tutorial bubble is shown on this
		// first run.
		Equal(0f, DieZone.Instance.m_TrailEffect.Get<LineRenderer>().endColor.a);
		True(DieZone.Instance.m_TutoBubble.activeSelf);
		True(CountObjects<Pattern>() > 0);
	}

	[Fact]
	public void StruckPushedOutMissileScore()
	{
		// Each scoring source here adds one point: the touched ball, the same ball leaving the
		// screen, then the returned missile, giving 3.
		Play();
		var ball = Spawn<PhysicActivator>("Balls");
		Hit(ball);
		Equal(1, Manager.score);
		Equal(1, CountClones("ScoreEffect"));
		// At x 5 the ball is off screen; within the 15 frames of Wait(.25f) it scores, spawns a
		// side effect and is destroyed.
		ball.transform.position = new Vector3(5, 0);
		var log = CaptureOutput(() => Wait(.25f));
		Equal(2, Manager.score);
		Equal(1, CountClones("SideEffect"));
		// Unity's overloaded == makes a destroyed object compare equal to null.
		True(ball == null);
		var missile = Spawn<HomingFire>("Missile");
		log += CaptureOutput(() =>
		{
			Hit(missile);
			Step();
		});
		Equal("3", ScoreView.Instance.m_ScoreText.text);
		Equal(1, CountClones("TriangleEffect"));
		True(missile == null);
		Contains("Object_OutOfScreen", log);
		Contains("Missile", log);
	}

	[Fact]
	public void SaveMeOnceThenEnd()
	{
		// A death pauses time at scale 0 and one step clears the patterns; after the save-me is
		// taken a second death goes straight to NORMAL_END, so one save-me is offered per run.
		Play();
		Hit(Spawn<PhysicActivator>("Balls"));
		Die();
		AssertPhase(GamePhase.SAVE_ME);
		Equal(0f, Time.timeScale);
		Step();
		Equal(0, CountObjects<Pattern>());
		SaveMe.OnSaveMeButton();
		AssertPhase(GamePhase.CONTINUE_GAME);
		Equal(1f, Time.timeScale);
		Null(SaveMe);
		Step();
		Die();
		AssertPhase(GamePhase.NORMAL_END);
		// The interstitial is printed within 36 frames of the end, and the single point becomes
		// best score, score sum and one counted death.
		Contains("interstitial", CaptureOutput(() => Wait(.6f)));
		Equal("1", ScoreView.Instance.m_BestScoreText.text);
		Equal(1, GetPref("ScoreSum"));
		Equal(1, GetPref("DeadCount"));
	}

	[Fact]
	public void ChallengeLaunchSuccessContinue()
	{
		// Challenge 0 is not yet done, so its image is off; 1.5 s into its 15-second timer the
		// clock reads 14.
		LoadScene().ChangePhase(GamePhase.CHALLENGE_MENU);
		var list = ChallengeView.Instance.transform;
		var item = list.GetChild(0);
		Equal(3, list.childCount);
		Equal("Survive 15 seconds at night", item.Get<Text>().text);
		False(item.Get<Image>().enabled);
		ChallengeView.Instance.OnChallengeButton(0);
		Wait(1.5f);
		AssertPhase(GamePhase.GAME);
		Equal("BubbleNight", DieZone.Instance.m_Bubble.material.name);
		Equal(1.5f, Pattern.m_SpeedMultiplier);
		Equal("14", ScoreView.Instance.m_TimeText.text);
		// With the 1.5 s already waited this makes 15.1 s, just past the 15-second goal, which
		// ends the challenge, saves it and resets the speed multiplier.
		Wait(13.6f);
		AssertPhase(GamePhase.CHALLENGE_END);
		var end = ChallengeEndView.Instance;
		Equal("Challenge complete!", end.m_Text.text);
		True(end.m_SuccessImage.enabled);
		Equal(1, GetPref("Challenge_Night15"));
		Equal(1f, Pattern.m_SpeedMultiplier);
		end.OnContinueButton();
		Step();
		AssertPhase(GamePhase.CHALLENGE_MENU);
		// After continuing, the first challenge's done image is on.
		True(list.GetChild(0).Get<Image>().enabled);
	}

	[Fact]
	public void SkinsRewardUnlocksChoice()
	{
		LoadScene().ChangePhase(GamePhase.SKINS_MENU);
		var list = SkinView.Instance.transform;
		Func<int, string, bool> shown = (index, part) => list.GetChild(index).Find(part).IsShown();
		// Skin 0 starts current and unlocked while skin 1 starts locked.
		Equal(3, list.childCount);
		True(shown(0, "Current"));
		False(shown(0, "Lock"));
		True(shown(1, "Lock"));
		Manager.LaunchNormalGame();
		// The 10-point bonus followed by game over unlocks skin 1, so choosing it makes it current
		// and saves index 1.
		Hit(Spawn<Bonus>("PointsBonus"));
		GameOver();
		Manager.ChangePhase(GamePhase.SKINS_MENU);
		SkinView.Instance.OnSkinButton(1);
		Step();
		False(shown(1, "Lock"));
		True(shown(1, "Current"));
		Equal(1, GetPref("CurrentDieZoneSkin"));
		Equal("MonsterGreen", DieZone.Instance.m_Monster.sprite.name);
	}

	[Fact]
	public void AchievementOnceWithMessage()
	{
		Play();
		Hit(Spawn<Bonus>("PointsBonus"));
		var text = ScoreView.Instance.m_BonusText;
		// After 36 frames the 10-point achievement is saved while "+10" still shows; 90 frames
		// later its message replaces it and after 3 more seconds the text is off.
		Wait(.6f);
		Equal(1, GetPref("Achievement_Score10"));
		Equal("+10", text.text);
		Wait(1.5f);
		Equal("10 points in one run!", text.text);
		Wait(3);
		False(text.enabled);
	}

	[Fact]
	public void SumUnlocksBackgroundPoppedOnce()
	{
		// 495 plus the bonus's 10 passes the first sum target, so the saved background count goes
		// from 1 to 2.
		SetPrefs("ScoreSum", 495);
		LoadScene(false);
		var forest = Earth.Instance.transform.Find("Forest");
		False(forest.IsShown());
		Manager.LaunchNormalGame();
		Hit(Spawn<Bonus>("PointsBonus"));
		GameOver();
		Equal(2, GetPref("BackgroundSkinCount"));
		Manager.ChangePhase(GamePhase.MAIN_MENU);
		// The new forest appears on the next menu with a pop effect and grows from under 1 wide to
		// 6 by 2 within 36 frames; entering the menu again does not pop it a second time.
		True(forest.IsShown());
		Equal(1, CountClones("PopEffect"));
		var sprite = forest.Get<SpriteRenderer>();
		True(sprite.size.x < 1);
		Wait(.6f);
		Equal(new Vector2(6, 2), sprite.size);
		Manager.ChangePhase(GamePhase.MAIN_MENU);
		Equal(0, CountClones("PopEffect"));
	}

	[Fact]
	public void GrowWidgetCountsDownEnds()
	{
		Play();
		var player = Player.Instance.transform;
		Hit(Spawn<Bonus>("GrowBonus"));
		// Grow scales the player to 1.5 and its widget counts down from 10; 60 frames later it
		// shows 9.
		Equal(1.5f, player.localScale.x);
		Equal("Grow!", ScoreView.Instance.m_BonusText.text);
		var widget = Find<BonusView>();
		Equal("GrowIcon", widget.m_Sprite.sprite.name);
		Equal("10", widget.m_Text.text);
		Wait(1);
		Equal("9", widget.m_Text.text);
		// The total 10.1 s passes the 10-second bonus, so the scale returns to 1 and the widget is
		// destroyed.
		Wait(9.1f);
		Equal(1f, player.localScale.x);
		True(widget == null);
	}

	[Fact]
	public void CoinSavedAndShown()
	{
		// The saved 5 coins are shown at load; one touched coin makes both the pref and the text 6
		// within 24 frames.
		SetPrefs("Currency", 5);
		LoadScene(false);
		var text = CurrencyView.Instance.m_Text;
		Equal("5", text.text);
		var coin = Spawn<Currency>("Coin");
		Contains("Currency", CaptureOutput(() =>
		{
			Hit(coin);
			Wait(.4f);
		}));
		Equal(6, GetPref("Currency"));
		Equal("6", text.text);
		True(coin == null);
	}

	[Fact]
	public void ReturnedBulletHurtsBoss()
	{
		LoadScene();
		// Within 126 frames of spawning, the boss has fired a bullet for the player to touch back.
		var boss = Spawn<DaemonBoss>("Boss", 0, 15);
		var life = LifeView.Instance.Get<Image>();
		True(life.enabled);
		Equal(1f, life.fillAmount);
		Wait(2.1f);
		var bullet = Find<BossBullet>();
		Hit(bullet);
		// the bullet sent back reaches the boss
		bullet.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(boss.gameObject, bullet.transform.position, Vector2.zero));
		Step();
		Equal(40, boss.life);
		// Life 40 filling .8 matches a full bar at 50, so one returned bullet takes 10.
		Equal(.8f, life.fillAmount);
		True(bullet == null);
		Equal(1, CountClones("BulletHitEffect"));
	}

	[Fact]
	public void TextShownInFrench() => WithCulture("fr-FR", () =>
	{
		Play();
		// The French tutorial text and the save-me title share one string.
		Equal("Protège-moi !", DieZone.Instance.m_TutoText.text);
		Die();
		Equal("Protège-moi !", SaveMe.transform.Find("Title").Get<Text>().text);
	});

	[Fact]
	public void PatternFalls()
	{
		LoadScene();
		var rock = Spawn("Rock").transform;
		Wait(1);
		// At multiplier 1 a rock drops to about y -4 in 60 frames; the night challenge checks
		// about -6 for its 1.5 multiplier.
		InRange(rock.position.y, -4.1f, -3.9f);
	}
}

// Rules and branches the game rests on
public class Rules
{
	/// <summary>
	/// Goes through the challenge menu and its button, then steps once so the launch takes effect;
	/// the scene must already be loaded.
	/// </summary>
	static void LaunchChallenge(int index)
	{
		Manager.ChangePhase(GamePhase.CHALLENGE_MENU);
		ChallengeView.Instance.OnChallengeButton(index);
		Step();
	}

	// The player hits the first balls of a new Balls pattern
	static void ScorePoints(int count)
	{
		foreach (var ball in Children(Spawn("Balls").transform).Take(count))
			Hit(ball.Get<PhysicActivator>());
	}

	[Fact]
	public void BestOnlyHigher_SaveMeEachRun()
	{
		// First run: 3 points end the run with best 3; the second run offers a save-me again, its
		// 1 point leaves best at 3, and the sum becomes 3 + 1 = 4 over 2 deaths.
		Play();
		ScorePoints(3);
		GameOver();
		AssertPhase(GamePhase.NORMAL_END);
		Equal(3, GetPref("BestScore"));
		Manager.ChangePhase(GamePhase.MAIN_MENU);
		Manager.LaunchNormalGame();
		ScorePoints(1);
		Die();
		AssertPhase(GamePhase.SAVE_ME);
		SaveMe.OnGameOverButton();
		Equal(3, GetPref("BestScore"));
		Equal("3", ScoreView.Instance.m_BestScoreText.text);
		Equal(4, GetPref("ScoreSum"));
		Equal(2, GetPref("DeadCount"));
	}

	[Fact]
	public void ScoreSumTargetGrows()
	{
		LoadScene();
		var save = SaveManager.Instance;
		// One point short of the target keeps count 1 and the background validated; the next point
		// adds a background that is not yet validated.
		save.AddScoreToSum(Constants.c_TargetScoreSum - 1);
		Equal(1, save.GetBackgroundSkinCount());
		True(save.IsBackgroundSkinValidated());
		save.AddScoreToSum(1);
		Equal(2, save.GetBackgroundSkinCount());
		False(save.IsBackgroundSkinValidated());
		// The 300 extra points raise the count from 2 to 4, so one call can pass more than one
		// growing target.
		save.AddScoreToSum(300);
		Equal(4, save.GetBackgroundSkinCount());
		Equal(864, GetPref("ScoreSumTarget")); // 800: past 600 and 720
	}

	[Fact]
	public void ChallengeDoneOnTimeAndScore_CountedOnce()
	{
		LoadScene();
		// Challenge 2 is still running at 19.5 s and ends by 20.1 s.
		LaunchChallenge(2);
		Wait(19.5f);
		AssertPhase(GamePhase.GAME);
		Wait(.6f);
		AssertPhase(GamePhase.CHALLENGE_END);
		// Challenge 1 ends as soon as the 10-point bonus scores; done twice it stays saved once,
		// and the count of 2 is for challenges 2 and 1.
		for (int i = 0; i < 2; i++)
		{
			LaunchChallenge(1);
			Wait(1);
			AssertPhase(GamePhase.GAME);
			Hit(Spawn<Bonus>("PointsBonus"));
			Step();
			AssertPhase(GamePhase.CHALLENGE_END);
		}
		Equal(1, GetPref("Challenge_Score10"));
		Equal(2, GetPref("ChallengeCount"));
	}

	[Fact]
	public void ChallengeSetsBestOnlyWhenScoreShown()
	{
		LoadScene();
		LaunchChallenge(0);
		// Two points in challenge 0 leave the best score at 0, while the same two points in
		// challenge 1 save it as best.
		ScorePoints(2);
		GameOver();
		Equal(0, GetPref("BestScore"));
		Manager.ChangePhase(GamePhase.MAIN_MENU);
		LaunchChallenge(1);
		ScorePoints(2);
		GameOver();
		Equal(2, GetPref("BestScore"));
	}

	[Fact]
	public void NightSetSpeed_FailureShown()
	{
		LoadScene();
		LaunchChallenge(0);
		Equal("MonsterNight", DieZone.Instance.m_Monster.material.name);
		// Night swaps materials, sets the trail's start red to .4 and speeds rocks 1.5 times, so
		// 60 frames bring one to about -6 instead of -4.
		Equal(.4f, DieZone.Instance.m_TrailEffect.Get<LineRenderer>().startColor.r);
		var rock = Spawn("Rock").transform;
		Wait(1);
		InRange(rock.position.y, -6.1f, -5.9f);
		Die();
		AssertPhase(GamePhase.SAVE_ME);
		// A failed challenge passes through the save-me to CHALLENGE_END, shows the fail image
		// with continue, restores the normal bubble and multiplier and counts no completion.
		SaveMe.OnGameOverButton();
		AssertPhase(GamePhase.CHALLENGE_END);
		var end = ChallengeEndView.Instance;
		Equal("Challenge failed", end.m_Text.text);
		True(end.m_FailImage.enabled && !end.m_SuccessImage.enabled && end.m_Continue.activeSelf);
		Equal("Bubble", DieZone.Instance.m_Bubble.material.name);
		Equal(1f, Pattern.m_SpeedMultiplier);
		Equal(0, GetPref("ChallengeCount"));
	}

	[Fact]
	public void SkinNeedsAllAchievements_LockedRefused()
	{
		SetPrefs("Achievement_Score10", 1);
		LoadScene(false).LaunchNormalGame();
		// With only the 10-point achievement saved, game over unlocks Green but not Red.
		GameOver();
		Equal("New skin unlocked!", ScoreView.Instance.m_BonusText.text);
		Equal(1, GetPref("Skin_Green"));
		Equal(0, GetPref("Skin_Red"));
		Manager.ChangePhase(GamePhase.SKINS_MENU);
		// Choosing locked skin 2 keeps skin 0 current and the blue monster sprite.
		SkinView.Instance.OnSkinButton(2);
		Equal(0, GetPref("CurrentDieZoneSkin"));
		Equal("MonsterBlue", DieZone.Instance.m_Monster.sprite.name);
	}

	[Fact]
	public void AchievementCheckedAtEndOnly()
	{
		Play();
		// Three bonuses make 30 points; the 10-point achievement saves during the run but the
		// 30-point one only at game over, which also unlocks Red.
		for (int i = 0; i < 3; i++)
			Hit(Spawn<Bonus>("PointsBonus"));
		Wait(1);
		Equal(1, GetPref("Achievement_Score10"));
		Equal(0, GetPref("Achievement_Score30"));
		GameOver();
		Equal(1, GetPref("Achievement_Score30"));
		Equal(1, GetPref("Skin_Red"));
	}

	[Fact]
	public void TutoBubbleBlinksFirstRunOnly()
	{
		Play();
		var bubble = DieZone.Instance.m_TutoBubble;
		Equal("Protect me!", DieZone.Instance.m_TutoText.text);
		True(bubble.activeSelf);
		// The tutorial bubble is off at 36 frames, on again at 48 and off from 138, and stays off
		// on the second run of the same session.
		Wait(.6f);
		False(bubble.activeSelf);
		Wait(.2f);
		True(bubble.activeSelf);
		Wait(1.5f);
		False(bubble.activeSelf);
		GameOver();
		Manager.LaunchNormalGame();
		Step();
		False(bubble.activeSelf);
	}

	[Fact]
	public void PatternPickHonoursScoreBounds()
	{
		Play();
		Wait(5);
		// During 5 s at score 0 the generator spawns only Balls and Coin patterns.
		Subset(new[] { "Balls(Clone)", "Coin(Clone)" }.ToHashSet(), Object.FindObjectsOfType<Pattern>().Select(p => p.name).ToHashSet());
		// Setting the templates' max scores to 0 and 2 and raising the score to 3 puts both past
		// their bounds, so only the other four patterns may spawn.
		Template("Balls").Get<Pattern>().m_MaxScore = 0;
		Template("Coin").Get<Pattern>().m_MaxScore = 2;
		var old = Object.FindObjectsOfType<Pattern>();
		Manager.AddScore(3);
		Wait(5);
		var added = Object.FindObjectsOfType<Pattern>().Except(old).Select(p => p.name.Replace("(Clone)", "")).ToHashSet();
		True(added.Count > 0);
		Subset(new[] { "Missile", "PointsBonus", "GrowBonus", "PowerBonus" }.ToHashSet(), added);
	}

	[Fact]
	public void LanguagesFromUiCulture()
	{
		string[] cultures = { "es-ES", "ja-JP", "zh-CN", "de-DE" };
		string[] texts = { "¡Protégeme!", "守って！", "保护我！", "Protect me!" };
		for (int i = 0; i < 4; i++)
		{
			// The lambda runs inside WithCulture before i changes, and each culture reloads the
			// scene; German shows the English text.
			WithCulture(cultures[i], () =>
			{
				LoadScene();
				Equal(texts[i], DieZone.Instance.m_TutoText.text);
			});
		}
	}

	[Fact]
	public void BonusWidgetSlotReused()
	{
		LoadScene();
		var view = BonusContainerView.Instance;
		var sprite = new Sprite();
		// Slots 0 and 1 are taken; freeing the first one makes the next call reuse it, then the
		// call after takes 2, leaving three widgets.
		int first = view.RegisterBonus(sprite, 5);
		Equal(1, view.RegisterBonus(sprite, 5));
		view.UnregisterBonus(first);
		Equal(first, view.RegisterBonus(sprite, 5));
		Equal(2, view.RegisterBonus(sprite, 5));
		Step();
		Equal(3, CountObjects<BonusView>());
	}

	[Fact]
	public void PowerKnocksAway_BonusesEndWithRun()
	{
		Play();
		var player = Player.Instance;
		Hit(Spawn<Bonus>("PowerBonus"));
		Hit(Spawn<Bonus>("GrowBonus"));
		// Power and grow together show two widgets.
		True(player.isPowered);
		Equal(2, CountObjects<BonusView>());
		var ball = Spawn<PhysicActivator>("Balls", 0, 1);
		Step();
		var collider = ball.Get<Collider2D>();
		True(collider.enabled);
		// A powered touch still scores 1 but disables the ball's collider, deactivates it and
		// sends it off.
		Hit(ball);
		Equal(1, Manager.score);
		False(collider.enabled);
		False(ball.activated);
		// knocked away from the player
		True(Vector3.Dot(ball.Get<Rigidbody2D>().velocity.normalized, (ball.transform.position - player.transform.position).normalized) > .99f);
		Wait(2);
		True(player.isPowered);
		// Power lasts past 2 s, and game over ends both bonuses, restoring scale 1 and removing
		// every widget.
		GameOver();
		Step();
		False(player.isPowered);
		Equal(1f, player.transform.localScale.x);
		Equal(0, CountObjects<BonusView>());
	}

	[Fact]
	public void BossBulletsByLife_BarHidden()
	{
		Play();
		var boss = Spawn<DaemonBoss>("Boss", 0, 20);
		// Cumulative damage 0, 25, 26, 40, 41 leaves life 50, 25, 24, 10, 9, and each volley has
		// 1, 1, 2, 2 and 3 bullets.
		int[] damage = { 0, 25, 1, 14, 1 };
		int[] shots = { 1, 1, 2, 2, 3 };
		for (int i = 0; i < 5; i++)
		{
			boss.TakeDamage(damage[i]);
			foreach (var bullet in Object.FindObjectsOfType<BossBullet>())
				Object.Destroy(bullet.gameObject);
			Step();
			// Old bullets are removed first, then up to 150 frames are allowed for the next
			// volley.
			for (int frame = 0; frame < 150 && CountObjects<BossBullet>() == 0; frame++)
				Step();
			Equal(shots[i], CountObjects<BossBullet>());
		}
		var bar = LifeView.Instance.Get<Image>();
		// 9 of 50 life fills .18, and a death hides the bar.
		Equal(.18f, bar.fillAmount, 4);
		Die();
		Step();
		False(bar.enabled);
	}

	[Fact]
	public void NewCityPopsOnceFromZeroScale()
	{
		// Count 3 with validation 0 makes the city pop at load, scaling from under .1 to 1 within
		// 36 frames, and only once.
		SetPrefs("BackgroundSkinCount", 3, "BackgroundValidated", 0);
		LoadScene(false);
		var city = Earth.Instance.transform.Find("City");
		True(city.IsShown());
		Equal(1, CountClones("PopEffect"));
		True(city.localScale.x < .1f);
		Wait(.6f);
		Equal(Vector3.one, city.localScale);
		Manager.ChangePhase(GamePhase.MAIN_MENU);
		Equal(0, CountClones("PopEffect"));
	}
}

// Level pieces and effects at work
public class Pieces
{
	[Fact]
	public void RandomPatternsFill()
	{
		LoadScene();
		var balls = Spawn("Balls", 0, 2).transform;
		var bars = Spawn("Bars").transform;
		var shapes = Spawn("Shapes").transform;
		// Each random pattern has 3 to 6 children; ball radii run .3 to .6 with sprites one
		// diameter wide and sit 0 to 5 above the spawn height of 2.
		InRange(balls.childCount, 3, 6);
		InRange(bars.childCount, 3, 6);
		InRange(shapes.childCount, 3, 6);
		foreach (var ball in Children(balls))
		{
			float radius = ball.Get<CircleCollider2D>().radius;
			InRange(radius, .3f, .6f);
			Equal(2 * radius, ball.Get<SpriteRenderer>().size.x);
			InRange(ball.position.y, 2, 7);
		}
		foreach (var bar in Children(bars))
			InRange(bar.Get<BoxCollider2D>().size.x, .5f, 1.5f);
	}

	[Fact]
	public void RockRandomXDelayBlink()
	{
		LoadScene();
		var rock = Spawn("Rock").transform.GetChild(0);
		// The rock starts between x -2 and 2, stays kinematic for 27 frames, falls by 33 and
		// blinks off at least once in the next 90.
		InRange(rock.position.x, -2, 2);
		var body = rock.Get<Rigidbody2D>();
		Wait(.45f);
		True(body.isKinematic);
		Wait(.1f);
		False(body.isKinematic);
		bool off = false;
		for (int i = 0; i < 90; i++)
		{
			Step();
			off |= !rock.Get<SpriteRenderer>().enabled;
		}
		True(off);
	}

	[Fact]
	public void LeftRightSweepsAfterDelay_StopsWhenTouched()
	{
		LoadScene();
		var rock = Spawn("Rock").transform.GetChild(0);
		float x = rock.position.x, lo = 9, hi = -9;
		Wait(.45f);
		// The sweep waits 27 frames, then within 60 frames reaches past both x -2 and 2 but stays
		// inside 2.32.
		Equal(x, rock.position.x);
		for (int i = 0; i < 60; i++)
		{
			Step();
			lo = Math.Min(lo, rock.position.x);
			hi = Math.Max(hi, rock.position.x);
		}
		InRange(lo, -2.32f, -2);
		InRange(hi, 2, 2.32f);
		// A touch stops the sweep, so x is unchanged 18 frames later.
		Hit(rock);
		Step();
		x = rock.position.x;
		Wait(.3f);
		Equal(x, rock.position.x);
	}

	[Fact]
	public void OutSelfDestruct()
	{
		Play();
		var coin = Spawn<Currency>("Coin");
		// A coin moved off screen goes within one step, and a boss bullet is destroyed by the
		// death.
		coin.transform.position = new Vector3(5, 0);
		var bulletTemplate = InSelfOrChildren<DaemonBoss>(Template("Boss")).m_Bullet;
		var bullet = Object.Instantiate(bulletTemplate);
		Step();
		True(coin == null);
		Die();
		Step();
		True(bullet == null);
		SaveMe.OnSaveMeButton();
		bullet = Object.Instantiate(bulletTemplate);
		Die();
		Step();
		// After the save-me is taken, a new bullet survives the death and has no collider.
		True(bullet != null);
		Null(bullet.Get<Collider2D>());
	}

	[Fact]
	public void HomingMissileSteers()
	{
		LoadScene();
		var missile = Spawn<HomingFire>("Missile", 2, 6).transform;
		Wait(.3f);
		// Spawned at (2, 6), the missile keeps x 2 for 18 frames, then within 72 more reaches x .5
		// to 1.5 facing more than 90 degrees from right.
		Equal(2f, missile.position.x);
		Wait(1.2f);
		InRange(missile.position.x, .5f, 1.5f);
		True(Vector3.Angle(Vector3.right, missile.right) > 90);
	}

	[Fact]
	public void ScoringBarGreenOnPlayer()
	{
		LoadScene();
		var bar = Spawn<ScoringBar>("Bars");
		var sprite = bar.Get<SpriteRenderer>();
		// Spawn finds the first child with ScoringBar; a touch turns it green and moves it to
		// sorting order 5, and moving it to x 3 turns it white again.
		Hit(bar);
		Step();
		Equal(Color.green, sprite.color);
		Equal(5, sprite.sortingOrder);
		bar.transform.position = new Vector3(3, 0);
		Step();
		Equal(Color.white, sprite.color);
	}

	[Fact]
	public void WheelAndShapeTurn()
	{
		LoadScene();
		var wheel = Spawn("Wheel").transform;
		var shape = Spawn<Rotate>("Shapes").transform;
		Vector3 wheelStart = wheel.right, shapeStart = shape.right;
		Wait(1);
		// Over 60 frames the wheel turns about 45 degrees and the shape about 90.
		InRange(Vector3.Angle(wheelStart, wheel.right), 44, 46);
		InRange(Vector3.Angle(shapeStart, shape.right), 89, 91);
	}

	[Fact]
	public void EyesHandCircleAnimate()
	{
		LoadScene();
		var eyes = Find<EyesController>();
		var hand = Find<TutoHand>().Get<RectTransform>();
		Wait(.25f);
		// The hand is at x -50 to -40 after 15 frames and 40 to 55 after 75; both eyes are
		// squeezed below .5 tall at 63.
		InRange(hand.anchoredPosition.x, -50, -40);
		Wait(.8f);
		var size = eyes.m_LeftEye.size;
		True(size.y < .5f);
		Equal(size, eyes.m_RightEye.size);
		Wait(.2f);
		InRange(hand.anchoredPosition.x, 40, 55);
		var center = eyes.transform.localPosition;
		// The eyes' center circles at radius .1 and 2 radians per second of Time.time.
		Equal(.1f * Mathf.Cos(Time.time * 2), center.x, 4);
		Equal(.1f * Mathf.Sin(Time.time * 2), center.y, 4);
	}

	[Fact]
	public void CityEyeBlinks()
	{
		SetPrefs("BackgroundSkinCount", 3);
		LoadScene(false);
		var eye = Find<EarthSkinEye>().Get<SpriteRenderer>();
		bool shut = false, open = false;
		// Over 360 frames the city's eye must shut below .01 tall and then open again above .29.
		for (int i = 0; i < 360; i++)
		{
			Step();
			shut |= eye.size.y < .01f;
			open |= shut && eye.size.y > .29f;
		}
		True(open);
	}

	[Fact]
	public void HitAndScoreEffectsGo()
	{
		LoadScene();
		Hit(Spawn<PhysicActivator>("Balls"));
		var effect = Find<HeavyHitEffect>();
		var sprite = effect.Get<SpriteRenderer>();
		True(sprite.enabled);
		// The hit effect starts .5 wide, grows and fades within 9 frames and is gone by 21, while
		// the score effect goes by 33.
		Equal(.5f, sprite.size.x);
		Wait(.15f);
		InRange(sprite.size.x, .6f, 1.5f);
		True(sprite.color.a < 1);
		Equal(1, CountClones("ScoreEffect"));
		Wait(.2f);
		True(effect == null);
		Wait(.2f);
		Equal(0, CountClones("ScoreEffect"));
	}

	[Fact]
	public void CoinIconTweensAndBack()
	{
		LoadScene();
		var view = CurrencyView.Instance;
		var icon = view.m_Tweener.Get<Image>();
		// An update without the flag leaves the icon white; with it the blue channel drops and is
		// back to white within 27 frames.
		view.SetCurrency(4, false);
		Wait(.05f);
		Equal(Color.white, icon.color);
		view.SetCurrency(4, true);
		Wait(.05f);
		True(icon.color.b < .9f);
		Wait(.2f);
		True(icon.color.b < 1);
		Wait(.2f);
		Equal(Color.white, icon.color);
	}

	[Fact]
	public void BubbleTrailPointsAndReset()
	{
		Play();
		var trail = DieZone.Instance.m_TrailEffect.Get<LineRenderer>();
		Wait(1.5f);
		// After 90 frames the trail holds 20 points starting at the bubble and trailing more than
		// .4 downward; game over clears it.
		Equal(20, trail.positionCount);
		Equal(DieZone.Instance.transform.position, trail.GetPosition(0));
		True(trail.GetPosition(19).y < trail.GetPosition(1).y - .4f);
		GameOver();
		Equal(0, trail.positionCount);
	}
}
