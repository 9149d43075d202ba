using Core;

/// <summary>
/// Game-wide state shared by the scene's scripts.
/// </summary>
public static class GameManager
{
    public static PlayerProfile Profile;
    public static Board Board;
    public static GameState GameState;
    public static BoardMode BoardMode;
    public static string AuthToken;

    /// <summary>
    /// Address of the game's API; it points at this machine.
    /// </summary>
    public static string API_URL = "http://localhost:1337";

    public static void EnableCameraMovement()
    {
        ObjectPool.Instance.EnableCameraMovement();
    }

    public static void DisableCameraMovement()
    {
        ObjectPool.Instance.DisableCameraMovement();
    }
}
