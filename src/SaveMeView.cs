/*
 * The save-me screen. Its two buttons hand over to GameManager: watch a video to go on, or end
 * the run.
 */
using UnityEngine;

public class SaveMeView : SingletonMB<SaveMeView>
{
    public void OnSaveMeButton()
    {
        SingletonMB<GameManager>.Instance.OnSaveMeButton();
    }

    public void OnGameOverButton()
    {
        SingletonMB<GameManager>.Instance.OnGameOverButton();
    }
}
