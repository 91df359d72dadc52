/*
 * The start: loads MainScene, runs 60 frames a second of game time and reads one command a line,
 * standing in for the player's taps and for the physics contacts; after each command it prints
 * what the screens show.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame is 1/60 s, about 0.0167. Every Engine.Step call in this class uses it.
    /// </summary>
    private const float c_Frame = 1f / 60f;

    // A level piece the player bumped is pushed out of the way by the physics: it is touched once.
    private static readonly HashSet<Obstacle> s_Bumped = new HashSet<Obstacle>();

    /// <summary>
    /// The scene is stepped once before the first Print. In the loop, a failed command prints its
    /// message without stepping, while a successful one advances one frame. Print runs after every
    /// command except quit, and the loop ends on end of input.
    /// </summary>
    public static void Main()
    {
        MainScene.Load();
        Engine.Step(c_Frame);
        Console.WriteLine("Commands: play, menu, challenges, challenge N, skins, skin N, saveme, gameover, continue, wait S, hit obstacle|missile|bonus|coin|bullet, boss, die, quit");
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces are dropped, so "  wait   2 " becomes ["wait", "2"], and a blank line
            // is skipped.
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit")
            {
                Engine.Quit();
                return;
            }
            string error = Run(words);
            if (error != null) Console.WriteLine(error);
            else Engine.Step(c_Frame);
            Print();
        }
    }

    /// <summary>
    /// Returns null on success or a message to print. Each branch first checks that the matching
    /// button or object is on screen in the current phase.
    /// </summary>
    private static string Run(string[] _Words)
    {
        GameManager game = GameManager.Instance;
        GamePhase phase = game.gamePhase;
        bool inMenu = phase == GamePhase.MAIN_MENU;
        int number = 0;
        // int.TryParse leaves 0 when the second word is missing or not a number. "challenge" and
        // "skin" without a valid number therefore fail their range check.
        if (_Words.Length > 1) int.TryParse(_Words[1], out number);
        switch (_Words[0])
        {
            case "play":
                if (!inMenu) return "No play button on this screen.";
                game.LaunchNormalGame();
                return null;
            case "menu":
                if (phase == GamePhase.GAME || phase == GamePhase.CONTINUE_GAME || phase == GamePhase.SAVE_ME) return "No menu button during a run.";
                game.ChangePhase(GamePhase.MAIN_MENU);
                return null;
            case "challenges":
                if (!inMenu) return "No challenges button on this screen.";
                game.ChangePhase(GamePhase.CHALLENGE_MENU);
                return null;
            case "skins":
                if (!inMenu) return "No skins button on this screen.";
                game.ChangePhase(GamePhase.SKINS_MENU);
                return null;
            case "challenge":
                if (phase != GamePhase.CHALLENGE_MENU) return "The challenge list is not open.";
                // Numbers are 1-based against the child count of the list, so "challenge 1" opens
                // index 0.
                if (number < 1 || number > ChallengeView.Instance.transform.childCount) return "No such challenge.";
                ChallengeView.Instance.OnChallengeButton(number - 1);
                return null;
            case "skin":
                if (phase != GamePhase.SKINS_MENU) return "The skin list is not open.";
                if (number < 1 || number > SkinView.Instance.transform.childCount) return "No such skin.";
                SkinView.Instance.OnSkinButton(number - 1);
                return null;
            case "saveme":
            case "gameover":
                // FindObjectOfType skips inactive objects, so this is null whenever the save-me
                // view is hidden.
                SaveMeView saveMe = UnityEngine.Object.FindObjectOfType<SaveMeView>();
                if (saveMe == null) return "The save-me screen is not shown.";
                if (_Words[0] == "saveme") saveMe.OnSaveMeButton();
                else saveMe.OnGameOverButton();
                return null;
            case "continue":
                ChallengeEndView end = ChallengeEndView.Instance;
                if (!end.m_Continue.activeSelf) return "No continue button on this screen.";
                end.OnContinueButton();
                return null;
            case "wait":
                float seconds;
                // Invariant culture makes "0.5" parse the same everywhere. Negative values and a
                // missing value print the usage line.
                if (_Words.Length < 2 || !float.TryParse(_Words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f) return "Usage: wait S";
                // The frame count is round(seconds / c_Frame), so "wait 0.5" gives 30 steps and
                // "wait 0.01" gives 1. Main then steps once more, for 31 frames in total.
                for (int i = 0; i < Math.Round(seconds / c_Frame); i++) Engine.Step(c_Frame);
                return null;
            case "hit":
                return _Words.Length < 2 ? "Usage: hit obstacle|missile|bonus|coin|bullet" : Hit(_Words[1]);
            case "boss":
                DaemonBoss boss = UnityEngine.Object.FindObjectOfType<DaemonBoss>();
                // The boss command pairs the boss with the lowest bullet whose collider is
                // enabled. It reports the contact to the bullet only, at the bullet's position
                // with a zero normal.
                BossBullet bullet = Lowest<BossBullet>();
                if (boss == null || bullet == null) return "No boss or no bullet on screen.";
                bullet.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(boss.gameObject, bullet.transform.position, Vector2.zero));
                return null;
            case "die":
                DieZone dieZone = DieZone.Instance;
                if (!dieZone.GetComponent<CircleCollider2D>().enabled) return "The bubble is not in play.";
                // The contact is sent with a null argument, so the DieZone's handler receives no
                // collision data.
                dieZone.gameObject.SendMessage("OnCollisionEnter2D", null);
                return null;
            default:
                return "Unknown command: " + _Words[0];
        }
    }

    // The player touches the lowest target of that kind whose collider is on (an obstacle still in
    // its pattern, or a level piece such as the rock).
    private static string Hit(string _Kind)
    {
        Component target;
        switch (_Kind)
        {
            case "obstacle":
                // Takes the lower of two candidates: the lowest PhysicActivator not yet activated,
                // and the lowest Obstacle not yet bumped, with missing ones dropped. For example,
                // an activator at y = 2 and a rock at y = 1 yields the rock.
                target = new Component[] { Lowest<PhysicActivator>(o => !o.activated), Lowest<Obstacle>(o => !s_Bumped.Contains(o)) }
                    .Where(t => t != null).OrderBy(t => t.transform.position.y).FirstOrDefault();
                // Only Obstacles are recorded, so the next "hit obstacle" skips that rock.
                // Activators drop out once their activated flag is set.
                if (target is Obstacle) s_Bumped.Add((Obstacle)target);
                break;
            case "missile": target = Lowest<HomingFire>(); break;
            case "bonus": target = Lowest<Bonus>(); break;
            case "coin": target = Lowest<Currency>(); break;
            case "bullet": target = Lowest<BossBullet>(); break;
            default: return "Unknown target: " + _Kind;
        }
        if (target == null) return "No " + _Kind + " on screen.";
        Touch(target);
        return null;
    }

    // The player touches the target, as the physics would report it: a trigger gets the trigger
    // message; a solid body and the player each get the contact.
    public static void Touch(Component _Target)
    {
        GameObject player = Player.Instance.gameObject;
        Vector3 point = _Target.transform.position;
        // The target must have a Collider2D. Lowest only returns components whose collider exists
        // and is enabled.
        if (_Target.GetComponent<Collider2D>().isTrigger)
        {
            _Target.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
            return;
        }
        // The target gets a normal pointing from the player to it, and the player gets the
        // opposite. With the player at (0, -1.5) and a target at (0, 0.5), that is (0, 1) and (0,
        // -1).
        Vector2 normal = (point - player.transform.position).normalized;
        _Target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(player, point, normal));
        player.SendMessage("OnCollisionEnter2D", new Collision2D(_Target.gameObject, point, -normal));
    }

    /// <summary>
    /// Only active objects with an enabled Collider2D that pass the filter are kept. They are
    /// ordered by world y, and the smallest is returned, or null when none qualify. Ties keep the
    /// order FindObjectsOfType gave.
    /// </summary>
    private static T Lowest<T>(Func<T, bool> _Filter = null) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>()
            .Where(t => t.GetComponent<Collider2D>() != null && t.GetComponent<Collider2D>().enabled && (_Filter == null || _Filter(t)))
            .OrderBy(t => t.transform.position.y).FirstOrDefault();
    }

    /// <summary>
    /// The first line always shows the phase, score, best, time and coins. Each later line appears
    /// only while its view or object is shown.
    /// </summary>
    private static void Print()
    {
        GameManager game = GameManager.Instance;
        ScoreView score = ScoreView.Instance;
        Console.WriteLine("== " + game.gamePhase + " | score " + score.m_ScoreText.text + " | best " + score.m_BestScoreText.text
            + " | time " + score.m_TimeText.text + " | coins " + CurrencyView.Instance.m_Text.text);
        if (score.m_BonusText.enabled) Console.WriteLine("   bonus text: " + score.m_BonusText.text);
        Transform challenges = ChallengeView.Instance.transform;
        // The passed mark is read from the item's Image enabled state, which ChallengeView.Load
        // sets from the save.
        if (challenges.gameObject.activeSelf)
            for (int i = 0; i < challenges.childCount; i++)
                Console.WriteLine("   challenge " + (i + 1) + ": " + challenges.GetChild(i).GetComponent<Text>().text
                    + (challenges.GetChild(i).GetComponent<Image>().enabled ? " (passed)" : ""));
        Transform skins = SkinView.Instance.transform;
        // Each skin item is named by its sprite and marked by the active state of its Lock and
        // Current children.
        if (skins.gameObject.activeSelf)
            for (int i = 0; i < skins.childCount; i++)
                Console.WriteLine("   skin " + (i + 1) + ": " + skins.GetChild(i).GetComponent<Image>().sprite.name
                    + (skins.GetChild(i).Find("Lock").gameObject.activeSelf ? " (locked)" : "")
                    + (skins.GetChild(i).Find("Current").gameObject.activeSelf ? " (current)" : ""));
        ChallengeEndView end = ChallengeEndView.Instance;
        if (end.m_Text.enabled) Console.WriteLine("   " + end.m_Text.text + " [continue]");
        SaveMeView saveMe = UnityEngine.Object.FindObjectOfType<SaveMeView>();
        if (saveMe != null) Console.WriteLine("   " + saveMe.transform.Find("Title").GetComponent<Text>().text + " [saveme] [gameover]");
        if (DieZone.Instance.m_TutoBubble.activeSelf) Console.WriteLine("   bubble: " + DieZone.Instance.m_TutoText.text);
        foreach (BonusView widget in UnityEngine.Object.FindObjectsOfType<BonusView>())
            Console.WriteLine("   bonus " + widget.m_Sprite.sprite.name + ": " + widget.m_Text.text + " s");
        Transform earth = Earth.Instance.transform;
        // Lists the names of Earth's active children, then whether the floor object is still
        // active.
        Console.WriteLine("   earth: " + string.Join(", ", Enumerable.Range(0, earth.childCount).Select(earth.GetChild)
            .Where(t => t.gameObject.activeSelf).Select(t => t.name)) + (DieZone.Instance.m_Ground.gameObject.activeSelf ? "; floor shown" : "; floor gone"));
        Image life = LifeView.Instance.GetComponent<Image>();
        // fillAmount runs from 0 to 1, so a fill of 0.42 prints as 42%.
        if (life.enabled) Console.WriteLine("   boss life: " + Math.Round(life.fillAmount * 100) + "%");
        // These counts come from FindObjectsOfType, which only sees active objects, so the
        // inactive pattern templates and prefabs are never counted.
        Console.WriteLine("   on screen: " + UnityEngine.Object.FindObjectsOfType<Pattern>().Length + " patterns, "
            + UnityEngine.Object.FindObjectsOfType<PhysicActivator>().Length + " obstacles, "
            + UnityEngine.Object.FindObjectsOfType<Obstacle>().Length + " rocks (" + UnityEngine.Object.FindObjectsOfType<LeftRight>().Length + " sweeping), "
            + UnityEngine.Object.FindObjectsOfType<HomingFire>().Length + " missiles, "
            + UnityEngine.Object.FindObjectsOfType<Bonus>().Length + " bonuses, "
            + UnityEngine.Object.FindObjectsOfType<Currency>().Length + " coins, "
            + UnityEngine.Object.FindObjectsOfType<DaemonBoss>().Length + " bosses, "
            + UnityEngine.Object.FindObjectsOfType<BossBullet>().Length + " bullets");
    }
}
