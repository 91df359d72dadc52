/*
 * Loads the monster skins and the background skins from Resources, each in m_Index order. A skin
 * is unlocked when bought or once its achievements are all passed, which CheckRewards records
 * and announces. On Start the current skin is put on the DieZone.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinManager : SingletonMB<SkinManager>
{
    private const string c_SkinPath = "Data/Skins";
    private const string c_BackgroundSkinPath = "Data/BackgroundSkins";

    private List<SkinData> m_Skins;
    private List<BackgroundSkinData> m_BackgroundSkins;

    public List<SkinData> skins { get { return m_Skins; } }
    public List<BackgroundSkinData> backgroundSkins { get { return m_BackgroundSkins; } }

    private void Awake()
    {
        // Resources.LoadAll promises no order, so both lists are sorted by m_Index. A list
        // position then follows m_Index order, which matters because the saved current skin index
        // is used as a position in m_Skins.
        m_Skins = new List<SkinData>(Resources.LoadAll<SkinData>(c_SkinPath));
        m_Skins.Sort((_A, _B) => _A.m_Index.CompareTo(_B.m_Index));

        m_BackgroundSkins = new List<BackgroundSkinData>(Resources.LoadAll<BackgroundSkinData>(c_BackgroundSkinPath));
        m_BackgroundSkins.Sort((_A, _B) => _A.m_Index.CompareTo(_B.m_Index));
    }

    private void Start()
    {
        // Start follows every Awake, so m_Skins is already loaded. With nothing saved the index is
        // 0, which is the skin with the lowest m_Index.
        int current = SingletonMB<SaveManager>.Instance.GetCurrentDieZoneSkin();
        SingletonMB<DieZone>.Instance.ChangeSkin(m_Skins[current].m_SkinImage);
    }

    public bool IsSkinUnlocked(SkinData _Skin)
    {
        // CheckRewards marks a skin earned through achievements under the skin's own m_SaveId.
        // HasPassedChallenge reads that flag the same way it reads a challenge flag.
        return _Skin.m_IsBought || SingletonMB<SaveManager>.Instance.HasPassedChallenge(_Skin.m_SaveId);
    }

    public void CheckRewards()
    {
        SaveManager saveManager = SingletonMB<SaveManager>.Instance;

        for (int i = 0; i < m_Skins.Count; ++i)
        {
            SkinData skin = m_Skins[i];
            if (IsSkinUnlocked(skin))
            {
                continue;
            }

            bool allPassed = true;
            // A skin with an empty achievement list keeps allPassed true, so the first check
            // unlocks it even when it is not bought.
            for (int j = 0; j < skin.m_Achievements.Count; ++j)
            {
                if (!saveManager.HasPassedChallenge(skin.m_Achievements[j].m_SaveId))
                {
                    allPassed = false;
                    break;
                }
            }

            if (allPassed)
            {
                // Once this is saved, IsSkinUnlocked is true for the skin, so the skip above keeps
                // the NewSkin text from being queued a second time.
                saveManager.CompleteAchievement(skin.m_SaveId);
                SingletonMB<ScoreView>.Instance.QueueBonusText(SingletonMB<LocalizationManager>.Instance.GetText("NewSkin"));
            }
        }
    }
}
