/*
 * Reads and writes the player's progress in PlayerPrefs under the keys of Constants, saving after
 * each write: best score, dead count, summed score and the background skins it unlocks, passed
 * challenges and achievements, tutorial, vibrations, coins and the current monster skin.
 */
using UnityEngine;

public class SaveManager : SingletonMB<SaveManager>
{
    public int GetBestScore()
    {
        return PlayerPrefs.GetInt(Constants.c_BestScoreSave, 0);
    }

    public void SetBestScore(int _Score)
    {
        if (_Score > GetBestScore())
        {
            PlayerPrefs.SetInt(Constants.c_BestScoreSave, _Score);
            PlayerPrefs.Save();
        }
    }

    public void SaveDeadCount()
    {
        PlayerPrefs.SetInt(Constants.c_DeadCountSave, PlayerPrefs.GetInt(Constants.c_DeadCountSave, 0) + 1);
        PlayerPrefs.Save();
    }

    public void AddScoreToSum(int _Score)
    {
        int sum = PlayerPrefs.GetInt(Constants.c_ScoreSumSave, 0) + _Score;
        int target = PlayerPrefs.GetInt(Constants.c_ScoreSumTargetSave, Constants.c_TargetScoreSum);

        // Each target reached unlocks one more background skin, which waits to be validated.
        while (sum >= target)
        {
            PlayerPrefs.SetInt(Constants.c_BackgroundSkinCountSave, GetBackgroundSkinCount() + 1);
            PlayerPrefs.SetInt(Constants.c_BackgroundValidatedSave, 0);
            target = (int)(target * (1 + Constants.c_ScoreSumIncFactor));
        }

        PlayerPrefs.SetInt(Constants.c_ScoreSumSave, sum);
        PlayerPrefs.SetInt(Constants.c_ScoreSumTargetSave, target);
        PlayerPrefs.Save();
    }

    public void PassChallenge(string _Id)
    {
        if (!HasPassedChallenge(_Id))
        {
            PlayerPrefs.SetInt(_Id, 1);
            PlayerPrefs.SetInt(Constants.c_ChallengeCountSave, PlayerPrefs.GetInt(Constants.c_ChallengeCountSave, 0) + 1);
            PlayerPrefs.Save();
        }
    }

    public bool HasPassedChallenge(string _Id)
    {
        // Achievements are saved under their id the same way, so this is true for them as well.
        return PlayerPrefs.GetInt(_Id, 0) == 1;
    }

    public void CompleteAchievement(string _Id)
    {
        PlayerPrefs.SetInt(_Id, 1);
        PlayerPrefs.Save();
    }

    public bool HasTriggerTuto()
    {
        return PlayerPrefs.GetInt(Constants.c_TutoTriggerSave, 0) == 1;
    }

    public void TriggerTuto()
    {
        PlayerPrefs.SetInt(Constants.c_TutoTriggerSave, 1);
        PlayerPrefs.Save();
    }

    public bool AreVibrationsEnabled()
    {
        return PlayerPrefs.GetInt(Constants.c_VibrationsEnabledSave, 1) == 1;
    }

    public int GetBackgroundSkinCount()
    {
        // The first background skin is the base look, so one is always there.
        return PlayerPrefs.GetInt(Constants.c_BackgroundSkinCountSave, 1);
    }

    public bool IsBackgroundSkinValidated()
    {
        return PlayerPrefs.GetInt(Constants.c_BackgroundValidatedSave, 1) == 1;
    }

    public void ValidateBackgroundSkin()
    {
        PlayerPrefs.SetInt(Constants.c_BackgroundValidatedSave, 1);
        PlayerPrefs.Save();
    }

    public void AddCurrency(int _Amount)
    {
        PlayerPrefs.SetInt(Constants.c_CurrencySave, GetCurrency() + _Amount);
        PlayerPrefs.Save();
    }

    public int GetCurrency()
    {
        return PlayerPrefs.GetInt(Constants.c_CurrencySave, 0);
    }

    public int GetCurrentDieZoneSkin()
    {
        return PlayerPrefs.GetInt(Constants.c_CurrentDieZoneSkinSave, 0);
    }

    public void SetCurrentDieZoneSkin(int _Index)
    {
        PlayerPrefs.SetInt(Constants.c_CurrentDieZoneSkinSave, _Index);
        PlayerPrefs.Save();
    }
}
