using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;
using static Xunit.Assert;
using O = UnityEngine.Object;
using P = GamePhase;

// One test per job of DESIGN.md section 6
public class Jobs
{
	[Fact] public void J01_StartShowsBestAsksBanner() {
		Prefs("BestScore", 7); var log = Log(() => Load(false));
		Is(P.MAIN_MENU); Equal("7", SV.m_BestScoreText.text); Contains("[ads] banner", log); Null(SaveMe); }
	[Fact] public void J02_PlayDefaultSetTutoPatterns() {
		Play(); Is(P.GAME); Equal("0", SV.m_ScoreText.text);
		Equal("Bubble", DZ.m_Bubble.material.name); Equal("Monster", DZ.m_Monster.material.name);
		Equal(0f, DZ.m_TrailEffect.C<LineRenderer>().endColor.a); True(DZ.m_TutoBubble.activeSelf); True(Count<Pattern>() > 0); }
	[Fact] public void J03_StruckPushedOutMissileScore() {
		Play(); var ball = Put<PhysicActivator>("Balls"); Hit(ball);
		Equal(1, G.score); Equal(1, Named("ScoreEffect"));
		ball.transform.position = new Vector3(5, 0); var log = Log(() => Wait(.25f));
		Equal(2, G.score); Equal(1, Named("SideEffect")); True(ball == null);
		var m = Put<HomingFire>("Missile"); log += Log(() => { Hit(m); Step(); });
		Equal("3", SV.m_ScoreText.text); Equal(1, Named("TriangleEffect")); True(m == null);
		Contains("Object_OutOfScreen", log); Contains("Missile", log); }
	[Fact] public void J04_SaveMeOnceThenEnd() {
		Play(); Hit(Put<PhysicActivator>("Balls")); Die();
		Is(P.SAVE_ME); Equal(0f, Time.timeScale); Step(); Equal(0, Count<Pattern>());
		SaveMe.OnSaveMeButton(); Is(P.CONTINUE_GAME); Equal(1f, Time.timeScale); Null(SaveMe);
		Step(); Die(); Is(P.NORMAL_END); Contains("interstitial", Log(() => Wait(.6f)));
		Equal("1", SV.m_BestScoreText.text); Equal(1, Pref("ScoreSum")); Equal(1, Pref("DeadCount")); }
	[Fact] public void J05_ChallengeLaunchSuccessContinue() {
		Load().ChangePhase(P.CHALLENGE_MENU); var list = ChallengeView.Instance.transform; var item = list.GetChild(0);
		Equal(3, list.childCount); Equal("Survive 15 seconds at night", item.C<Text>().text); False(item.C<Image>().enabled);
		ChallengeView.Instance.OnChallengeButton(0); Wait(1.5f);
		Is(P.GAME); Equal("BubbleNight", DZ.m_Bubble.material.name); Equal(1.5f, Pattern.m_SpeedMultiplier); Equal("14", SV.m_TimeText.text);
		Wait(13.6f); Is(P.CHALLENGE_END); var end = ChallengeEndView.Instance;
		Equal("Challenge complete!", end.m_Text.text); True(end.m_SuccessImage.enabled); Equal(1, Pref("Challenge_Night15")); Equal(1f, Pattern.m_SpeedMultiplier);
		end.OnContinueButton(); Step(); Is(P.CHALLENGE_MENU); True(list.GetChild(0).C<Image>().enabled); }
	[Fact] public void J06_SkinsRewardUnlocksChoice() {
		Load().ChangePhase(P.SKINS_MENU); var l = SkinView.Instance.transform; Func<int, string, bool> on = (i, n) => l.GetChild(i).Find(n).On();
		Equal(3, l.childCount); True(on(0, "Current")); False(on(0, "Lock")); True(on(1, "Lock"));
		G.LaunchNormalGame(); Hit(Put<Bonus>("PointsBonus")); GameOver();
		G.ChangePhase(P.SKINS_MENU); SkinView.Instance.OnSkinButton(1); Step();
		False(on(1, "Lock")); True(on(1, "Current"));
		Equal(1, Pref("CurrentDieZoneSkin")); Equal("MonsterGreen", DZ.m_Monster.sprite.name); }
	[Fact] public void J07_AchievementOnceWithMessage() {
		Play(); Hit(Put<Bonus>("PointsBonus")); var t = SV.m_BonusText;
		Wait(.6f); Equal(1, Pref("Achievement_Score10")); Equal("+10", t.text);
		Wait(1.5f); Equal("10 points in one run!", t.text); Wait(3); False(t.enabled); }
	[Fact] public void J08_SumUnlocksBackgroundPoppedOnce() {
		Prefs("ScoreSum", 495); Load(false); var f = Earth.Instance.transform.Find("Forest"); False(f.On());
		G.LaunchNormalGame(); Hit(Put<Bonus>("PointsBonus")); GameOver(); Equal(2, Pref("BackgroundSkinCount"));
		G.ChangePhase(P.MAIN_MENU); True(f.On()); Equal(1, Named("PopEffect"));
		var r = f.C<SpriteRenderer>(); True(r.size.x < 1); Wait(.6f); Equal(new Vector2(6, 2), r.size);
		G.ChangePhase(P.MAIN_MENU); Equal(0, Named("PopEffect")); }
	[Fact] public void J09_GrowWidgetCountsDownEnds() {
		Play(); var p = Player.Instance.transform; Hit(Put<Bonus>("GrowBonus"));
		Equal(1.5f, p.localScale.x); Equal("Grow!", SV.m_BonusText.text);
		var w = F<BonusView>(); Equal("GrowIcon", w.m_Sprite.sprite.name); Equal("10", w.m_Text.text);
		Wait(1); Equal("9", w.m_Text.text); Wait(9.1f); Equal(1f, p.localScale.x); True(w == null); }
	[Fact] public void J10_CoinSavedAndShown() {
		Prefs("Currency", 5); Load(false); var text = CurrencyView.Instance.m_Text; Equal("5", text.text);
		var c = Put<Currency>("Coin"); Contains("Currency", Log(() => { Hit(c); Wait(.4f); })); Equal(6, Pref("Currency")); Equal("6", text.text); True(c == null); }
	[Fact] public void J11_ReturnedBulletHurtsBoss() {
		Load(); var boss = Put<DaemonBoss>("Boss", 0, 15); var life = LifeView.Instance.C<Image>();
		True(life.enabled); Equal(1f, life.fillAmount); Wait(2.1f);
		var b = F<BossBullet>(); Hit(b); b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(boss.gameObject, b.transform.position, Vector2.zero)); Step();
		Equal(40, boss.life); Equal(.8f, life.fillAmount); True(b == null); Equal(1, Named("BulletHitEffect")); }
	[Fact] public void J12_French() => Lang("fr-FR", () => {
		Play(); Equal("Protège-moi !", DZ.m_TutoText.text);
		Die(); Equal("Protège-moi !", SaveMe.transform.Find("Title").C<Text>().text); });
	[Fact] public void J13_PatternFalls() { Load(); var r = Put("Rock").transform; Wait(1); InRange(r.position.y, -4.1f, -3.9f); }
}

// Rules and branches the jobs rest on
public class Rules
{
	static void Launch(int i) { G.ChangePhase(P.CHALLENGE_MENU); ChallengeView.Instance.OnChallengeButton(i); Step(); }
	static void Score(int n) { foreach (var b in Kids(Put("Balls").transform).Take(n)) Hit(b.C<PhysicActivator>()); }

	[Fact] public void BestOnlyHigher_SaveMeEachRun() {
		Play(); Score(3); GameOver(); Is(P.NORMAL_END); Equal(3, Pref("BestScore"));
		G.ChangePhase(P.MAIN_MENU); G.LaunchNormalGame(); Score(1); Die(); Is(P.SAVE_ME); SaveMe.OnGameOverButton();
		Equal(3, Pref("BestScore")); Equal("3", SV.m_BestScoreText.text); Equal(4, Pref("ScoreSum")); Equal(2, Pref("DeadCount")); }
	[Fact] public void ScoreSumTargetGrows() {
		Load(); var s = SaveManager.Instance; s.AddScoreToSum(Constants.c_TargetScoreSum - 1);
		Equal(1, s.GetBackgroundSkinCount()); True(s.IsBackgroundSkinValidated());
		s.AddScoreToSum(1); Equal(2, s.GetBackgroundSkinCount()); False(s.IsBackgroundSkinValidated());
		s.AddScoreToSum(300); Equal(4, s.GetBackgroundSkinCount()); Equal(864, Pref("ScoreSumTarget")); // 800: past 600 and 720
	}
	[Fact] public void ChallengeDoneOnTimeAndScore_CountedOnce() {
		Load(); Launch(2); Wait(19.5f); Is(P.GAME); Wait(.6f); Is(P.CHALLENGE_END);
		for (int i = 0; i < 2; i++) { Launch(1); Wait(1); Is(P.GAME); Hit(Put<Bonus>("PointsBonus")); Step(); Is(P.CHALLENGE_END); }
		Equal(1, Pref("Challenge_Score10")); Equal(2, Pref("ChallengeCount")); }
	[Fact] public void NightSetSpeed_FailureShown() {
		Load(); Launch(0); Equal("MonsterNight", DZ.m_Monster.material.name);
		Equal(.4f, DZ.m_TrailEffect.C<LineRenderer>().startColor.r);
		var r = Put("Rock").transform; Wait(1); InRange(r.position.y, -6.1f, -5.9f);
		Die(); Is(P.SAVE_ME); SaveMe.OnGameOverButton(); Is(P.CHALLENGE_END); var end = ChallengeEndView.Instance;
		Equal("Challenge failed", end.m_Text.text); True(end.m_FailImage.enabled && !end.m_SuccessImage.enabled && end.m_Continue.activeSelf);
		Equal("Bubble", DZ.m_Bubble.material.name); Equal(1f, Pattern.m_SpeedMultiplier); Equal(0, Pref("ChallengeCount")); }
	[Fact] public void SkinNeedsAllAchievements_LockedRefused() {
		Prefs("Achievement_Score10", 1); Load(false).LaunchNormalGame(); GameOver();
		Equal("New skin unlocked!", SV.m_BonusText.text); Equal(1, Pref("Skin_Green")); Equal(0, Pref("Skin_Red"));
		G.ChangePhase(P.SKINS_MENU); SkinView.Instance.OnSkinButton(2);
		Equal(0, Pref("CurrentDieZoneSkin")); Equal("MonsterBlue", DZ.m_Monster.sprite.name); }
	[Fact] public void AchievementCheckedAtEndOnly() {
		Play(); for (int i = 0; i < 3; i++) Hit(Put<Bonus>("PointsBonus"));
		Wait(1); Equal(1, Pref("Achievement_Score10")); Equal(0, Pref("Achievement_Score30"));
		GameOver(); Equal(1, Pref("Achievement_Score30")); Equal(1, Pref("Skin_Red")); }
	[Fact] public void TutoBubbleBlinksFirstRunOnly() {
		Play(); var b = DZ.m_TutoBubble; Equal("Protect me!", DZ.m_TutoText.text);
		True(b.activeSelf); Wait(.6f); False(b.activeSelf); Wait(.2f); True(b.activeSelf); Wait(1.5f); False(b.activeSelf);
		GameOver(); G.LaunchNormalGame(); Step(); False(b.activeSelf); }
	[Fact] public void PatternPickHonoursScoreBounds() {
		Play(); Wait(5); Subset(new[] { "Balls(Clone)", "Coin(Clone)" }.ToHashSet(), O.FindObjectsOfType<Pattern>().Select(p => p.name).ToHashSet());
		Tpl("Balls").C<Pattern>().m_MaxScore = 0; Tpl("Coin").C<Pattern>().m_MaxScore = 2;
		var old = O.FindObjectsOfType<Pattern>(); G.AddScore(3); Wait(5);
		var added = O.FindObjectsOfType<Pattern>().Except(old).Select(p => p.name.Replace("(Clone)", "")).ToHashSet();
		True(added.Count > 0); Subset(new[] { "Missile", "PointsBonus", "GrowBonus", "PowerBonus" }.ToHashSet(), added); }
	[Fact] public void LanguagesFromUiCulture() {
		string[] c = { "es-ES", "ja-JP", "zh-CN", "de-DE" }, t = { "¡Protégeme!", "守って！", "保护我！", "Protect me!" };
		for (int i = 0; i < 4; i++) Lang(c[i], () => { Load(); Equal(t[i], DZ.m_TutoText.text); }); }
	[Fact] public void BonusWidgetSlotReused() {
		Load(); var v = BonusContainerView.Instance; var s = new Sprite(); int a = v.RegisterBonus(s, 5);
		Equal(1, v.RegisterBonus(s, 5)); v.UnregisterBonus(a); Equal(a, v.RegisterBonus(s, 5)); Equal(2, v.RegisterBonus(s, 5));
		Step(); Equal(3, Count<BonusView>()); }
	[Fact] public void PowerKnocksAway_BonusesEndWithRun() {
		Play(); var p = Player.Instance; Hit(Put<Bonus>("PowerBonus")); Hit(Put<Bonus>("GrowBonus"));
		True(p.isPowered); Equal(2, Count<BonusView>());
		var b = Put<PhysicActivator>("Balls", 0, 1); b.gameObject.SendMessage("OnBecameVisible", null);
		var c = b.C<Collider2D>(); True(c.enabled); Hit(b); Equal(1, G.score); False(c.enabled); False(b.activated);
		True(Vector3.Dot(b.C<Rigidbody2D>().velocity.normalized, (b.transform.position - p.transform.position).normalized) > .99f);
		Wait(2); True(p.isPowered); GameOver(); Step();
		False(p.isPowered); Equal(1f, p.transform.localScale.x); Equal(0, Count<BonusView>()); }
	[Fact] public void BossBulletsByLife_BarHidden() {
		Play(); var boss = Put<DaemonBoss>("Boss", 0, 20); int[] hurt = { 0, 25, 1, 14, 1 }, shots = { 1, 1, 2, 2, 3 };
		for (int i = 0; i < 5; i++)
		{
			boss.TakeDamage(hurt[i]); foreach (var o in O.FindObjectsOfType<BossBullet>()) O.Destroy(o.gameObject);
			Step(); for (int f = 0; f < 150 && Count<BossBullet>() == 0; f++) Step();
			Equal(shots[i], Count<BossBullet>());
		}
		var bar = LifeView.Instance.C<Image>(); Equal(.18f, bar.fillAmount, 4); Die(); Step(); False(bar.enabled); }
	[Fact] public void NewCityPopsOnceFromZeroScale() {
		Prefs("BackgroundSkinCount", 3, "BackgroundValidated", 0); Load(false);
		var city = Earth.Instance.transform.Find("City"); True(city.On()); Equal(1, Named("PopEffect"));
		True(city.localScale.x < .1f); Wait(.6f); Equal(Vector3.one, city.localScale);
		G.ChangePhase(P.MAIN_MENU); Equal(0, Named("PopEffect")); }
}

// Job 13: level pieces and effects at work
public class Pieces
{
	[Fact] public void RandomPatternsFill() {
		Load(); Transform a = Put("Balls", 0, 2).transform, q = Put("Bars").transform, s = Put("Shapes").transform;
		InRange(a.childCount, 3, 5); InRange(q.childCount, 3, 6); InRange(s.childCount, 3, 6);
		foreach (var b in Kids(a)) { float r = b.C<CircleCollider2D>().radius; InRange(r, .3f, .6f); Equal(2 * r, b.C<SpriteRenderer>().size.x); InRange(b.position.y, 2, 7); }
		foreach (var b in Kids(q)) InRange(b.C<BoxCollider2D>().size.x, .5f, 1.5f); }
	[Fact] public void RockRandomXDelayBlink() {
		Load(); var r = Put("Rock").transform.GetChild(0); InRange(r.position.x, -2, 2); var b = r.C<Rigidbody2D>();
		Wait(.45f); True(b.isKinematic); Wait(.1f); False(b.isKinematic);
		bool off = false; for (int i = 0; i < 90; i++) { Step(); off |= !r.C<SpriteRenderer>().enabled; } True(off); }
	[Fact] public void LeftRightSweepsAfterActivate() {
		Load(); var r = Put("Rock").transform.GetChild(0); float x = r.position.x, lo = 9, hi = -9;
		Wait(.5f); Equal(x, r.position.x); r.C<LeftRight>().Activate();
		for (int i = 0; i < 60; i++) { Step(); lo = Math.Min(lo, r.position.x); hi = Math.Max(hi, r.position.x); }
		InRange(lo, -2.32f, -2); InRange(hi, 2, 2.32f); }
	[Fact] public void OutSelfDestruct() {
		Play(); var c = Put<Currency>("Coin"); c.transform.position = new Vector3(5, 0);
		var tpl = In<DaemonBoss>(Tpl("Boss")).m_Bullet; var b = O.Instantiate(tpl); Step(); True(c == null);
		Die(); Step(); True(b == null); SaveMe.OnSaveMeButton();
		b = O.Instantiate(tpl); Die(); Step(); True(b != null); Null(b.C<Collider2D>()); }
	[Fact] public void HomingMissileSteers() {
		Load(); var m = Put<HomingFire>("Missile", 2, 6).transform; Wait(.3f); Equal(2f, m.position.x);
		Wait(1.2f); InRange(m.position.x, .5f, 1.5f); True(Vector3.Angle(Vector3.right, m.right) > 90); }
	[Fact] public void ScoringBarGreenOnPlayer() {
		Load(); var bar = Put<ScoringBar>("Bars"); var r = bar.C<SpriteRenderer>();
		Hit(bar); Step(); Equal(Color.green, r.color); Equal(5, r.sortingOrder);
		bar.transform.position = new Vector3(3, 0); Step(); Equal(Color.white, r.color); }
	[Fact] public void WheelAndShapeTurn() {
		Load(); Transform w = Put("Wheel").transform, s = Put<Rotate>("Shapes").transform; Vector3 w0 = w.right, s0 = s.right;
		Wait(1); InRange(Vector3.Angle(w0, w.right), 44, 46); InRange(Vector3.Angle(s0, s.right), 89, 91); }
	[Fact] public void EyesHandCircleAnimate() {
		Load(); var e = F<EyesController>(); var h = F<TutoHand>().C<RectTransform>();
		Wait(.25f); InRange(h.anchoredPosition.x, -50, -40);
		Wait(.8f); var size = e.m_LeftEye.size; True(size.y < .5f); Equal(size, e.m_RightEye.size);
		Wait(.2f); InRange(h.anchoredPosition.x, 40, 55); var c = e.transform.localPosition;
		Equal(.1f * Mathf.Cos(Time.time * 2), c.x, 4); Equal(.1f * Mathf.Sin(Time.time * 2), c.y, 4); }
	[Fact] public void CityEyeBlinks() {
		Prefs("BackgroundSkinCount", 3); Load(false); var e = F<EarthSkinEye>().C<SpriteRenderer>();
		bool shut = false, open = false; for (int i = 0; i < 360; i++) { Step(); shut |= e.size.y < .01f; open |= shut && e.size.y > .29f; } True(open); }
	[Fact] public void HitAndScoreEffectsGo() {
		Load(); Hit(Put<PhysicActivator>("Balls")); var h = F<HeavyHitEffect>(); var r = h.C<SpriteRenderer>();
		True(r.enabled); Equal(.5f, r.size.x); Wait(.15f); InRange(r.size.x, .6f, 1.5f); True(r.color.a < 1);
		Equal(1, Named("ScoreEffect")); Wait(.2f); True(h == null); Wait(.2f); Equal(0, Named("ScoreEffect")); }
	[Fact] public void CoinIconTweensAndBack() {
		Load(); var v = CurrencyView.Instance; var i = v.m_Tweener.C<Image>();
		v.SetCurrency(4, false); Wait(.05f); Equal(Color.white, i.color);
		v.SetCurrency(4, true); Wait(.05f); True(i.color.b < .9f); Wait(.2f); True(i.color.b < 1); Wait(.2f); Equal(Color.white, i.color); }
	[Fact] public void BubbleTrailPointsAndReset() {
		Play(); var l = DZ.m_TrailEffect.C<LineRenderer>(); Wait(1.5f);
		Equal(20, l.positionCount); Equal(DZ.transform.position, l.GetPosition(0)); True(l.GetPosition(19).y < l.GetPosition(1).y - .4f);
		GameOver(); Equal(0, l.positionCount); }
}
