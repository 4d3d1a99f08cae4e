/// <summary>
/// The login data cached for the session; ExitGame clears it when the application quits.
/// </summary>
public class LoginData
{
    private static LoginData sInstance;

    public static void ClearInstance()
    {
        sInstance = null;
    }
}
