/*
 * Every menu button shares this click handler, which plays the click sound, waits 0.3 seconds and
 * then acts by the object's name: it opens social pages, switches MenuManager pages, starts or
 * resumes a game, quits, or passes boxId to one of MenuManager's settings setters. MenuManager
 * reads the per-box fields swypeSens, rendDist and language back from the chosen box.
 */
using UnityEngine;
using System.Collections;

public class MenuButton : MonoBehaviour {
    public int boxId = 0;
    public Vector2 swypeSens;
    public GUITexture thisGui;
    public MenuManager menuMng;
    public int rendDist = 100;
    public string language = "En";

    IEnumerator OnMouseDown () {
        menuMng.click.Play();
        yield return new WaitForSeconds(0.3f);
        if (gameObject.name == "Twitter") Application.OpenURL("https://twitter.com/example_studio");
        if (gameObject.name == "FaceBook") Application.OpenURL("https://www.facebook.com/example.studio/");
        if (gameObject.name == "VKontakt") Application.OpenURL("https://vk.com/example_studio");
        if (gameObject.name == "Settings") menuMng.OpenSettingsMenu();
        if (gameObject.name == "Statistic") menuMng.OpenStatisticMenu();
        if (gameObject.name == "Helping") menuMng.OpenHelpMenu();
        if (gameObject.name == "HelpNext") menuMng.ChangeHelpSites("Next");
        if (gameObject.name == "HelpBack") menuMng.ChangeHelpSites("Back");
        if (gameObject.name == "Return") menuMng.OpenMasterMenu();
        if (gameObject.name == "Newly") menuMng.StartCoroutine("StartNewGame");
        if (gameObject.name == "Resume") menuMng.StartCoroutine("ResumeCurrentGame");
        // boxId indexes the matching MenuManager box array, so it must equal this button's
        // position in that array.
        if (gameObject.name == "ControlBox") menuMng.SetControlType(boxId);
        if (gameObject.name == "RenderBox") menuMng.SetRenderDistance(boxId);
        if (gameObject.name == "SwypeBox") menuMng.SetSwypeSensitivity(boxId);
        if (gameObject.name == "LangBox") menuMng.SetApplicationLanguage(boxId);
        if (gameObject.name == "Close") Application.Quit();
    }
}
