/*
 * The game's scene, built as the editor would hold it: the camera, the managers, the views, the
 * DieZone with its parts, Earth with a child per background skin, the Player with its effects,
 * and the pattern prefabs as inactive templates. Blank sprites, materials and audio clips stand
 * for the art.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene is created as root objects in a fixed sequence. The camera and the save, sound and
/// localization managers come first, then the UI views, then the game managers, then Earth, the
/// DieZone and the Player. The pattern generator comes last. Every object made here is active,
/// except those made through Template and their children.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Clip names for the SoundManager, added in this order. Each becomes a blank one-sample,
    /// one-channel, 44100 Hz clip that is not streamed.
    /// </summary>
    private static readonly string[] s_Sounds = { "Die", "Missile", "Object_OutOfScreen", "Currency", "SuccessChallenge", "FailedChallenge" };

    /// <summary>
    /// Build is passed to Engine.LoadScene as a callback and is not called directly here.
    /// </summary>
    public static void Load()
    {
        Engine.LoadScene(Build);
    }

    private static void Build()
    {
        Make("Main Camera", null, Vector3.zero, typeof(Camera), typeof(MainCamera));
        Make("SaveManager", null, Vector3.zero, typeof(SaveManager));
        SoundManager sound = Make("SoundManager", null, Vector3.zero, typeof(AudioSource), typeof(SoundManager)).GetComponent<SoundManager>();
        // The list is replaced with a new one before the clips are added, so it holds exactly the
        // s_Sounds entries in their order.
        sound.m_Clips = new List<AudioClip>();
        // The arguments are name, sample count 1, channel count 1, frequency 44100 and stream
        // false, so each clip carries only its name.
        foreach (string name in s_Sounds) sound.m_Clips.Add(AudioClip.Create(name, 1, 1, 44100, false));
        Make("LocalizationManager", null, Vector3.zero, typeof(LocalizationManager));

        BuildViews();

        Make("GameManager", null, Vector3.zero, typeof(GameManager));
        Make("AchievementManager", null, Vector3.zero, typeof(AchievementManager));
        Make("SkinManager", null, Vector3.zero, typeof(SkinManager));
        BonusManager bonus = Make("BonusManager", null, Vector3.zero, typeof(BonusManager)).GetComponent<BonusManager>();
        // These sprites carry nothing but a name, which is all the console output ever reads from
        // a sprite.
        bonus.m_GrowSprite = new Sprite { name = "GrowIcon" };
        bonus.m_PowerSprite = new Sprite { name = "PowerIcon" };
        Make("StackManager", null, Vector3.zero, typeof(StackManager));

        BuildEarth();
        BuildDieZone();
        BuildPlayer();

        // The generator's m_Patterns is filled from the list BuildPatterns returns. That list
        // holds the Pattern component of every pattern template, in creation order.
        PatternGenerator generator = Make("PatternGenerator", null, Vector3.zero, typeof(PatternGenerator)).GetComponent<PatternGenerator>();
        generator.m_Patterns = BuildPatterns();
    }

    /// <summary>
    /// The canvas is a bare RectTransform, and each view is its child. Item prefabs are built with
    /// Template, so they sit inactive at the root rather than under the canvas, and each one is
    /// handed to the view that copies it.
    /// </summary>
    private static void BuildViews()
    {
        GameObject canvas = Make("Canvas", null, Vector3.zero, typeof(RectTransform));
        ScoreView score = Make("ScoreView", canvas.transform, Vector3.zero, typeof(RectTransform), typeof(ScoreView)).GetComponent<ScoreView>();
        score.m_ScoreText = Ui<Text>("Score", score.transform);
        score.m_BestScoreText = Ui<Text>("Best", score.transform);
        score.m_TimeText = Ui<Text>("Time", score.transform);
        score.m_BonusText = Ui<Text>("BonusText", score.transform);
        // The bonus text starts disabled. Program.Print only prints it once something enables it.
        score.m_BonusText.enabled = false;
        score.m_ScoreEffect = Effect("ScoreEffect", 0.5f);

        // ChallengeView.Load instantiates one copy per challenge under itself. It writes the
        // localized title into the Text and enables the Image only for passed challenges.
        GameObject challengeItem = Template("ChallengeItem", typeof(RectTransform), typeof(Text), typeof(Image));
        Make("ChallengeView", canvas.transform, Vector3.zero, typeof(RectTransform), typeof(ChallengeView)).GetComponent<ChallengeView>().m_ItemPrefab = challengeItem;

        GameObject skinItem = Template("SkinItem", typeof(RectTransform), typeof(Image));
        // Program.Print looks up "Lock" and "Current" by these exact names under each skin item,
        // so renaming them breaks that lookup.
        Make("Lock", skinItem.transform, Vector3.zero, typeof(RectTransform), typeof(Image));
        Make("Current", skinItem.transform, Vector3.zero, typeof(RectTransform), typeof(Image));
        Make("SkinView", canvas.transform, Vector3.zero, typeof(RectTransform), typeof(SkinView)).GetComponent<SkinView>().m_ItemPrefab = skinItem;

        GameObject saveMe = Make("SaveMeView", canvas.transform, Vector3.zero, typeof(RectTransform), typeof(SaveMeView));
        // Program.Print finds this child as "Title" and prints its Text while the save-me view is
        // active.
        Make("Title", saveMe.transform, Vector3.zero, typeof(RectTransform), typeof(Text), typeof(LocalizedText)).GetComponent<LocalizedText>().m_LocId = "ProtectMe";

        ChallengeEndView end = Make("ChallengeEndView", canvas.transform, Vector3.zero, typeof(RectTransform), typeof(ChallengeEndView)).GetComponent<ChallengeEndView>();
        end.m_SuccessImage = Ui<Image>("Success", end.transform);
        end.m_FailImage = Ui<Image>("Fail", end.transform);
        end.m_Text = Ui<Text>("Text", end.transform);
        // m_Continue is a plain object. The "continue" command checks its activeSelf to decide
        // whether the button is on screen.
        end.m_Continue = Make("Continue", end.transform, Vector3.zero, typeof(RectTransform));

        // The Icon and Seconds children belong to the inactive template, so every copy made from
        // it carries its own pair.
        GameObject bonusWidget = Template("BonusWidget", typeof(RectTransform), typeof(BonusView));
        BonusView widget = bonusWidget.GetComponent<BonusView>();
        widget.m_Sprite = Ui<Image>("Icon", bonusWidget.transform);
        widget.m_Text = Ui<Text>("Seconds", bonusWidget.transform);
        Make("BonusContainerView", canvas.transform, Vector3.zero, typeof(RectTransform), typeof(BonusContainerView)).GetComponent<BonusContainerView>().m_BonusPrefab = bonusWidget;

        // The boss life bar starts hidden by disabling only its Image. LifeView.SetVisible toggles
        // that same Image, and Print reports the fill only while it is enabled.
        Make("LifeView", canvas.transform, Vector3.zero, typeof(RectTransform), typeof(Image), typeof(LifeView)).GetComponent<Image>().enabled = false;

        CurrencyView currency = Make("CurrencyView", canvas.transform, Vector3.zero, typeof(RectTransform), typeof(CurrencyView)).GetComponent<CurrencyView>();
        currency.m_Text = Ui<Text>("Coins", currency.transform);
        // The icon gets three states: a default State, then a 0.1 s state with color (1, 0.85, 0),
        // then a 0.2 s state with white and the two-key curve. CurrencyView.SetCurrency plays it
        // only when asked to animate.
        Tweener_Color tweener = Make("CoinIcon", currency.transform, Vector3.zero, typeof(RectTransform), typeof(Image), typeof(Tweener_Color)).GetComponent<Tweener_Color>();
        tweener.m_IsUI = true;
        tweener.m_States = new List<Tweener_Color.State>
        {
            new Tweener_Color.State(),
            new Tweener_Color.State { m_Duration = 0.1f, m_Color = new Color(1f, 0.85f, 0f) },
            new Tweener_Color.State { m_Duration = 0.2f, m_Color = Color.white, m_HasCurve = true, m_Curve = Linear() },
        };
        currency.m_Tweener = tweener;

        // The tutorial hand gets an x offset of 100, a duration of 1 and the two-key curve.
        TutoHand hand = Make("TutoHand", canvas.transform, Vector3.zero, typeof(RectTransform), typeof(Image), typeof(TutoHand)).GetComponent<TutoHand>();
        hand.m_XOffset = 100f;
        hand.m_Duration = 1f;
        hand.m_Curve = Linear();
    }

    private static void BuildEarth()
    {
        // Earth is placed at y = -6, and its skins are children at its own position.
        Earth earth = Make("Earth", null, new Vector3(0f, -6f, 0f), typeof(Earth)).GetComponent<Earth>();
        earth.m_PopEffect = Effect("PopEffect", 0.5f);
        string[] names = { "Ground", "Forest", "City" };
        // m_ScaleUp follows the index parity: Ground (i = 0) true, Forest (i = 1) false, City (i =
        // 2) true. Each renderer is sized 6 by 2.
        for (int i = 0; i < names.Length; i++)
        {
            GameObject skin = Make(names[i], earth.transform, Vector3.zero, typeof(SpriteRenderer), typeof(EarthSkin));
            skin.GetComponent<EarthSkin>().m_Renderer = skin.GetComponent<SpriteRenderer>();
            skin.GetComponent<EarthSkin>().m_ScaleUp = i % 2 == 0;
            skin.GetComponent<SpriteRenderer>().size = new Vector2(6f, 2f);
        }
        // The Eye is parented by looking up "City" by name, so this must run after the loop has
        // made it. If the name changed, Find would return null and the Eye would land at the root.
        Make("Eye", earth.transform.Find("City"), new Vector3(0f, 0.5f, 0f), typeof(SpriteRenderer), typeof(EarthSkinEye))
            .GetComponent<SpriteRenderer>().size = new Vector2(0.3f, 0.3f);
    }

    private static void BuildDieZone()
    {
        // The floor sits at y = -4.5. FloorEnd at y = -8 has no components and only supplies the
        // transform given to m_DestGround.
        GameObject floor = Make("Floor", null, new Vector3(0f, -4.5f, 0f), typeof(SpriteRenderer));
        GameObject floorEnd = Make("FloorEnd", null, new Vector3(0f, -8f, 0f));

        // The DieZone sits at y = -3.5. The "die" command only acts while this CircleCollider2D is
        // enabled.
        GameObject go = Make("DieZone", null, new Vector3(0f, -3.5f, 0f), typeof(CircleCollider2D), typeof(DieZone));
        DieZone dieZone = go.GetComponent<DieZone>();
        dieZone.m_Ships = new List<Sprite>();
        // The trail, die effect and bubble are children of the DieZone, so they follow its
        // transform.
        dieZone.m_TrailEffect = Make("Trail", go.transform, Vector3.zero, typeof(LineRenderer), typeof(ManualTrail)).GetComponent<ManualTrail>();
        dieZone.m_TrailEffect.m_Offset = 2f;
        dieZone.m_DieEffect = Make("DieEffect", go.transform, Vector3.zero, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        dieZone.m_Ground = floor.transform;
        dieZone.m_DestGround = floorEnd.transform;
        dieZone.m_GroundDuration = 1f;
        dieZone.m_GroundCurve = Linear();
        dieZone.m_Bubble = Make("Bubble", go.transform, Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();

        // The monster carries its own Rigidbody2D, circular movement (time multiplier 2,
        // amplitudes 0.1) and eye controller.
        GameObject monster = Make("Monster", go.transform, Vector3.zero, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircularMovement), typeof(EyesController));
        dieZone.m_Monster = monster.GetComponent<SpriteRenderer>();
        CircularMovement movement = monster.GetComponent<CircularMovement>();
        movement.m_TimeMult = 2f;
        movement.m_AmpX = 0.1f;
        movement.m_AmpY = 0.1f;
        EyesController eyes = monster.GetComponent<EyesController>();
        // The eyes sit at ±0.1 on x and 0.1 up, as children of the monster.
        eyes.m_LeftEye = Make("LeftEye", monster.transform, new Vector3(-0.1f, 0.1f, 0f), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        eyes.m_RightEye = Make("RightEye", monster.transform, new Vector3(0.1f, 0.1f, 0f), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        eyes.m_CloseCurve = Linear();
        eyes.m_OpenCurve = Linear();

        // The tutorial bubble is a GameObject with a TextMesh. Print shows m_TutoText while the
        // bubble is active.
        dieZone.m_TutoBubble = Make("TutoBubble", go.transform, new Vector3(0f, 1f, 0f), typeof(TextMesh));
        dieZone.m_TutoText = dieZone.m_TutoBubble.GetComponent<TextMesh>();
    }

    private static void BuildPlayer()
    {
        // The player is placed at y = -1.5 and tagged "Player". Program.Touch uses its
        // CircleCollider2D as the other party in every contact.
        GameObject go = Make("Player", null, new Vector3(0f, -1.5f, 0f), typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Player));
        go.tag = "Player";
        Player player = go.GetComponent<Player>();

        // The hit effect is an inactive root template. Its scale starts at 0.5 and ends between 1
        // and 2 on each axis over 0.3 s.
        player.m_HitEffect = Template("HitEffect", typeof(SpriteRenderer), typeof(HeavyHitEffect));
        HeavyHitEffect hit = player.m_HitEffect.GetComponent<HeavyHitEffect>();
        hit.m_Duration = 0.3f;
        hit.m_Curve = Linear();
        hit.m_StartScale = new Vector2(0.5f, 0.5f);
        hit.m_MinEndScale = new Vector2(1f, 1f);
        hit.m_MaxEndScale = new Vector2(2f, 2f);
        player.m_SideEffect = Effect("SideEffect", 0.5f);
        player.m_TriangleEffect = Effect("TriangleEffect", 0.5f);
    }

    /// <summary>
    /// Each PatternTemplate call appends to the list, giving 11 patterns in order: Balls, Bars,
    /// Shapes, Wheel, Rock, Missile, PointsBonus, GrowBonus, PowerBonus, Coin, Boss. The numeric
    /// arguments are, in order, next delay, probability, minimum score and maximum score.
    /// </summary>
    private static List<Pattern> BuildPatterns()
    {
        List<Pattern> patterns = new List<Pattern>();

        // The ball is its own inactive root template, reachable only through m_BallPrefab. Balls
        // are spawned 3 to 6 at a time with a radius up to 0.6.
        GameObject ball = Template("Ball", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D), typeof(PhysicActivator));
        RandomBalls balls = PatternTemplate("Balls", patterns, 1.5f, 4, -1, -1, typeof(RandomBalls)).GetComponent<RandomBalls>();
        balls.m_BallPrefab = ball;
        balls.m_MinBallCount = 3;
        balls.m_MaxBallCount = 6;
        balls.m_MaxRadius = 0.6f;

        // Bar sizes range from 0.5 to 1.5 in x and 0.2 to 0.4 in y, with up to 3 bars per 2-unit
        // line.
        GameObject quad = Template("Bar", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(PhysicActivator), typeof(ScoringBar));
        RandomQuads quads = PatternTemplate("Bars", patterns, 1.5f, 2, 5, -1, typeof(RandomQuads)).GetComponent<RandomQuads>();
        quads.m_QuadPrefab = quad;
        quads.m_MaxQuadPerLine = 3;
        quads.m_LineHeight = 2f;
        quads.m_RandomizeSize = true;
        quads.m_MinXSize = 0.5f;
        quads.m_MaxXSize = 1.5f;
        quads.m_MinYSize = 0.2f;
        quads.m_MaxYSize = 0.4f;

        // The triangle rotates at speed 90 and is the only entry in m_ShapePrefabs.
        GameObject triangle = Template("Triangle", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(PhysicActivator), typeof(Rotate));
        triangle.GetComponent<Rotate>().m_Speed = 90f;
        RandomShapes shapes = PatternTemplate("Shapes", patterns, 1.5f, 2, 10, -1, typeof(RandomShapes)).GetComponent<RandomShapes>();
        shapes.m_ShapePrefabs = new List<GameObject> { triangle };
        shapes.m_MaxShapePerLine = 3;
        shapes.m_LineHeight = 2f;

        // The four blades are children of the wheel template, one unit left, right, up and down.
        // They are copied along with it.
        GameObject wheel = PatternTemplate("Wheel", patterns, 1.5f, 1, 10, -1, typeof(QuadsWheel));
        wheel.GetComponent<QuadsWheel>().m_RotationSpeed = 45f;
        Vector3[] blades = { Vector3.left, Vector3.right, Vector3.up, Vector3.down };
        foreach (Vector3 position in blades)
            Make("Blade", wheel.transform, position, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(PhysicActivator));

        // The Rock pattern gets no extra components. The rock itself is a child carrying an
        // Obstacle with a 0.5 s activation delay and a force of (0, -1) at power 50, plus a
        // RandomizeX range from -2 to 2.
        GameObject rock = Make("Rock", PatternTemplate("Rock", patterns, 1.5f, 2, 5, -1).transform, Vector3.zero,
            typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Obstacle), typeof(RandomizeX), typeof(Blink), typeof(OutSelfDestruct), typeof(LeftRight));
        Obstacle obstacle = rock.GetComponent<Obstacle>();
        obstacle.m_HasActivationDelay = true;
        obstacle.m_ActivationDelay = 0.5f;
        obstacle.m_HasForce = true;
        obstacle.m_Force = new Vector2(0f, -1f);
        obstacle.m_ForcePower = 50f;
        rock.GetComponent<RandomizeX>().m_MinValue = -2f;
        rock.GetComponent<RandomizeX>().m_MaxValue = 2f;
        rock.GetComponent<LeftRight>().m_Curve = Linear();

        // The missile is a child of its pattern, and its trail is a child of the missile.
        GameObject missile = Make("Missile", PatternTemplate("Missile", patterns, 1.5f, 2, 3, -1).transform, Vector3.zero,
            typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(HomingFire), typeof(OutSelfDestruct));
        missile.GetComponent<HomingFire>().m_Curve = Linear();
        missile.GetComponent<HomingFire>().m_Trail = Make("Trail", missile.transform, Vector3.zero, typeof(SpriteRenderer));

        // This single gather-effect template is shared by all four collectibles below.
        GameObject gather = Effect("GatherEffect", 0.5f);
        Collectible(PatternTemplate("PointsBonus", patterns, 1.5f, 1, 3, -1), typeof(BonusPoints), gather).m_Message = "+10";
        Collectible(PatternTemplate("GrowBonus", patterns, 1.5f, 1, 3, -1), typeof(BonusGrowCircle), gather).m_Message = "Grow!";
        Collectible(PatternTemplate("PowerBonus", patterns, 1.5f, 1, 3, -1), typeof(BonusPower), gather).m_Message = "Power!";
        Collectible(PatternTemplate("Coin", patterns, 1.5f, 2, 0, -1), typeof(Currency), gather);

        // The bullet is a root template that only DaemonBoss.m_Bullet refers to. It can be
        // returned, follows the DieZone and deals 10 damage.
        GameObject bullet = Template("Bullet", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(BossBullet), typeof(OutSelfDestruct));
        BossBullet bossBullet = bullet.GetComponent<BossBullet>();
        bossBullet.m_CanBeReturned = true;
        bossBullet.m_FollowDieZone = true;
        bossBullet.m_Damage = 10;
        bossBullet.m_XCurve = Linear();
        bossBullet.m_XTimeToReach = 1f;
        bossBullet.m_MinYSpeed = 2f;
        bossBullet.m_MaxYSpeed = 3f;
        bossBullet.m_HitEffect = Effect("BulletHitEffect", 0.3f);
        bossBullet.m_Trail = Make("Trail", bullet.transform, Vector3.zero, typeof(SpriteRenderer));

        // The boss pattern uses next delay 8, probability 5 and minimum score 20. Its DaemonBoss
        // child is tagged "Boss".
        GameObject boss = Make("DaemonBoss", PatternTemplate("Boss", patterns, 8f, 5, 20, -1).transform, Vector3.zero, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(DaemonBoss));
        boss.tag = "Boss";
        DaemonBoss daemon = boss.GetComponent<DaemonBoss>();
        daemon.m_Life = 50;
        daemon.m_Bullet = bullet;
        // BulletSpot is an empty child 0.5 below the boss. It only provides the transform bullets
        // are fired from.
        daemon.m_BulletSpot = Make("BulletSpot", boss.transform, new Vector3(0f, -0.5f, 0f)).transform;
        daemon.m_MinBulletRate = 1f;
        daemon.m_MaxBulletRate = 2f;

        return patterns;
    }

    /// <summary>
    /// Each collectible gets a trigger collider, so Program.Touch sends it OnTriggerEnter2D instead
    /// of a collision. _Type must be Currency or have a Collectible component, or the gather-effect
    /// assignment dereferences null.
    /// </summary>
    private static Bonus Collectible(GameObject _Pattern, Type _Type, GameObject _Gather)
    {
        // The object is named after the type, for example "BonusPoints", and made a child of the
        // pattern.
        GameObject go = Make(_Type.Name, _Pattern.transform, Vector3.zero, typeof(SpriteRenderer), typeof(CircleCollider2D), _Type, typeof(OutSelfDestruct));
        go.GetComponent<Collider2D>().isTrigger = true;
        if (go.GetComponent<Currency>() != null) go.GetComponent<Currency>().m_GatherEffect = _Gather;
        else go.GetComponent<Collectible>().m_GatherEffect = _Gather;
        return go.GetComponent<Bonus>();
    }

    /// <summary>
    /// Pattern is inserted ahead of the given components, so it is always the first one added. The
    /// template is created inactive and then registered in _Patterns.
    /// </summary>
    private static GameObject PatternTemplate(string _Name, List<Pattern> _Patterns, float _NextDelay, int _Probability, int _MinScore, int _MaxScore, params Type[] _Components)
    {
        List<Type> types = new List<Type>(_Components);
        types.Insert(0, typeof(Pattern));
        GameObject go = Template(_Name, types.ToArray());
        Pattern pattern = go.GetComponent<Pattern>();
        pattern.m_NextDelay = _NextDelay;
        pattern.m_Probability = _Probability;
        pattern.m_MinScore = _MinScore;
        pattern.m_MaxScore = _MaxScore;
        _Patterns.Add(pattern);
        return go;
    }

    /// <summary>
    /// Each effect is an inactive root template with a sprite and a SelfDestruct of the given
    /// duration.
    /// </summary>
    private static GameObject Effect(string _Name, float _Duration)
    {
        GameObject go = Template(_Name, typeof(SpriteRenderer), typeof(SelfDestruct));
        go.GetComponent<SelfDestruct>().m_Duration = _Duration;
        return go;
    }

    /// <summary>
    /// A template is made at the origin with no parent and then deactivated. Unity's
    /// FindObjectOfType calls skip it, so the console counts never include templates.
    /// </summary>
    private static GameObject Template(string _Name, params Type[] _Components)
    {
        GameObject go = Make(_Name, null, Vector3.zero, _Components);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Adds a RectTransform child of _Parent at the origin and returns its T component.
    /// </summary>
    private static T Ui<T>(string _Name, Transform _Parent) where T : Component
    {
        return Make(_Name, _Parent, Vector3.zero, typeof(RectTransform), typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// The constructor adds the components in the given order. Setting localPosition after the
    /// parent makes _Position relative to the parent, or to the world when the parent is null.
    /// </summary>
    private static GameObject Make(string _Name, Transform _Parent, Vector3 _Position, params Type[] _Components)
    {
        GameObject go = new GameObject(_Name, _Components);
        go.transform.parent = _Parent;
        go.transform.localPosition = _Position;
        return go;
    }

    /// <summary>
    /// Two keys, value 0 at time 0 and 1 at time 1, both with the zero tangents that Keyframe(time,
    /// value) gives.
    /// </summary>
    private static AnimationCurve Linear()
    {
        return new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    }
}
