/*
 * Posts masterCommand to the event server and stores the reply text, or "Error" on failure, in the
 * static tempText; read it only after the coroutine has finished.
 */
using UnityEngine;
using System.Collections;

public class Script_DatabaseHandler : MonoBehaviour {
    /// <summary>
    /// Shared by every call, so overlapping requests overwrite each other's result.
    /// </summary>
    public static string tempText;
    public static string serverURL = "https://www.publisher.example/apps/MonsterChaosServer/Database/MonsterChaosEvent.php";

    public static IEnumerator databaseInteraction(int masterCommand = 0)
    {
        WWWForm form = new WWWForm();
        form.AddField("masterCommand", masterCommand);

        WWW request = new WWW(serverURL, form);
        yield return request;

        if (request.error != null)
        {
            Debug.Log(request.error);
            tempText = "Error";
        }
        else
        {
            tempText = request.text;
        }

        request.Dispose();
    }
}
