/*
 * The phases the game moves through. GameManager.ChangePhase sets one and announces it through
 * its onPhaseChanged event.
 */
public enum GamePhase
{
    MAIN_MENU,
    GAME,
    CONTINUE_GAME,
    SAVE_ME,
    NORMAL_END,
    CHALLENGE_MENU,
    CHALLENGE_END,
    SKINS_MENU
}
