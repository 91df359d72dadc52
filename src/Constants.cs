/*
 * Shared tuning values for speed, spawning, stacking, score targets and currency timing, followed
 * by the string keys used for saved data.
 */
using UnityEngine;

public class Constants
{

    /* OUTSIDE */
    public const float c_GarbageSafeOffset = 5.0f;
    /// <summary>
    /// HomingFire activates once it is less than twice this value, 8 units, above the die zone.
    /// </summary>
    public const float c_BaseSpeed = 4.0f;
    public const float c_MaxSpeed = 8.0f;
    public const float c_MinGenRateFactor = 0.4f;
    public const float c_GenerationRate = 2f;
    public const int c_ScoreToReachMaxGenRate = 500;
    public const float c_GenerationOffset = 5.0f;
    public const float c_XDestructOffset = 2.0f;
    public const float c_YDestructOffset = 10.0f;
    public const int c_MinStackCount = 10;
    public const int c_FeverStackCount = 25;
    public const int c_TargetScoreSum = 500;
    public const float c_ScoreSumIncFactor = 0.2f;
    public const float c_MinCurrencyTime = 0.5f;
    public const float c_MaxCurrencyTime = 5.0f;
	public const int c_TargetCurrency = 25;
    public const float c_CurrencyFactor = 0.6f;
	public const string c_SpecialPath = "Data/Special/";
	public const string c_NoAdsBundleID = "com.voodoo.keeper.noads";

    /* SAVE */
    public const string c_BestScoreSave = "BestScore";
    public const string c_CurrentCircleSkinSave = "CurrentCircleSkin";
    public const string c_CurrentDieZoneSkinSave = "CurrentDieZoneSkin";
    public const string c_ChallengeCountSave = "ChallengeCount";
    public const string c_DeadCountSave = "DeadCount";
    public const string c_VibrationsEnabledSave = "VibrationsEnabled";
    public const string c_SoundsEnabledSave = "SoundsEnabled";
    public const string c_TutoTriggerSave = "TutoTriggered";
    public const string c_ScoreSumSave = "ScoreSum";
    public const string c_ScoreSumTargetSave = "ScoreSumTarget";
    public const string c_BackgroundValidatedSave = "BackgroundValidated";
    public const string c_BackgroundSkinCountSave = "BackgroundSkinCount";
	/// <summary>
	/// Key for the currency balance that Currency adds to via SaveManager.
	/// </summary>
	public const string c_CurrencySave = "Currency";

}
