/*
 * On click, plays the shared click sound and acts by its object name: Next or Back start
 * HistoryManager's page coroutines, and FreePlay calls CloseFinalMenu.
 */
using UnityEngine;

public class HistoryButton : MonoBehaviour {
    public HistoryManager historyMng;

    void OnMouseDown () {
        historyMng.click.Play();
        if (gameObject.name == "Next") historyMng.StartCoroutine("NextHistorySite");
        else if (gameObject.name == "Back") historyMng.StartCoroutine("BackHistorySite");
        else if (gameObject.name == "FreePlay") historyMng.guiMng.CloseFinalMenu();
    }
}
