/// <summary>
/// Holds the scene's controllers so that the scripts can reach each other through
/// Singleton&lt;GameController&gt;.
/// </summary>
public class GameController
{
    public GameSceneController GS_Controller;
    public LevelManager L_Manager;
    public LevelContol levelControl;
    public WeaponBehavior weaponBehave;
}
