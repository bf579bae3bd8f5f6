/// <summary>
/// Game mode that CareerMode selects after a match when the league is not awarding; it is playable
/// only when SaveData reports a paid app. On selection it shows the audience, turns the boxers from
/// each other, stops the camera following the player, applies and exhausts the saved condition,
/// shows only the player, enters the menu state and brings in the league panel; its popup check
/// tries only achievement notices.
/// </summary>
public class CareerManageMode : GameMode
{
    public CareerManageMode()
    {
        _modeID = GameModeID.CAREER_MANAGE;
    }

    public void Start()
    {
    }

    public override bool IsPlayable()
    {
        return SaveData.IsPaidApp();
    }

    public override void OnGameStart()
    {
        enabled = true;
    }

    public override void OnLeaveMode()
    {
        base.OnLeaveMode();
    }

    public override void OnSelected()
    {
        AudienceManager.instance.Show(true);
        GameManager.instance.LookAtEachOther(false);
        GameCamera.instance.followToPlayer = false;
        GameManager.instance.player.SetCondition(SaveData.GetCondition());
        GameManager.instance.player.Exhaust();
        GameManager.instance.player.Show(true);
        GameManager.instance.enemy.Show(false);
        GameManager.instance.StateInput(GameManager.GameStateID.GAME_MENU);
        GameManager.eventHandler.OnGameSelect();
        GUIEventHandler.instance.BringLeaguePanel();
    }

    public override void CheckPopupNotice()
    {
        if (CheckPopupNoticeAchievements())
            return;
    }
}
