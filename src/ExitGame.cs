/*
 * Quit-confirmation dialog: Yes closes the application and No destroys the dialog. The static
 * instance set in Awake lets other code check whether a dialog exists.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    private static ExitGame instance;

    public static ExitGame GetInstance()
    {
        return instance;
    }

    public static bool Exsit()
    {
        return instance != null;
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {

    }

    public void Yes()
    {
        Application.Quit();
    }

    public void No()
    {
        Destroy(gameObject);
    }
}
