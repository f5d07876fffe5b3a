/*
 * Runs a paged intro story in the chosen language, where each page pairs a screen texture from
 * skrins with a text object and a page number at the same index. Start opens page 0 behind a
 * half-dark fader and fades it out. NextHistorySite and BackHistorySite, which HistoryButton
 * starts by name, darken the fader, switch every page array to the new historyIndex, then fade
 * back. Paging past the last page hides this object, shows the game GUI and starts guiMng's
 * StartGame coroutine.
 */
using UnityEngine;
using System.Collections;

public class HistoryManager : MonoBehaviour {
    [HideInInspector]
    public GUITexture skrin;
    [HideInInspector]
    public GUITexture fader;
    [HideInInspector]
    public GUITexture btnBack;
    [HideInInspector]
    public Texture backNorm;
    [HideInInspector]
    public Texture backHide;
    [HideInInspector]
    public GuiManager guiMng;
    [HideInInspector]
    public GameObject guiGame;
    [HideInInspector]
    public GameObject guiFinal;
    [HideInInspector]
    public AudioSource click;
    [HideInInspector]
    public GameObject historyEn;
    [HideInInspector]
    public GameObject historyRu;
    [HideInInspector]
    public GameObject[] sitesEn;
    [HideInInspector]
    public GameObject[] sitesRu;
    [HideInInspector]
    public GameObject[] numbers;
    [HideInInspector]
    public Texture[] skrins;
    /// <summary>
    /// Current page, kept in 0..skrins.Length-1, so sitesEn, sitesRu and numbers each need at least
    /// skrins.Length entries.
    /// </summary>
    int historyIndex = 0;

    IEnumerator Start () {
        fader.enabled = true;
        fader.color = new Color (0, 0, 0, 0.5f);

        // Only the root of the current language is activated; a language that is neither En nor Ru
        // leaves both roots as they were.
        if (guiMng.curLanguage == CurLanguage.En) {
            historyRu.SetActive(false);
            historyEn.SetActive(true);
        }
        else if (guiMng.curLanguage == CurLanguage.Ru) {
            historyEn.SetActive(false);
            historyRu.SetActive(true);
        }

        foreach (GameObject site in sitesEn) {
            site.SetActive(false);
        }

        foreach (GameObject site in sitesRu) {
            site.SetActive(false);
        }

        foreach (GameObject histNum in numbers) {
            histNum.SetActive(false);
        }

        // Both language arrays are kept on the same page index.
        skrin.texture = skrins[0];
        sitesEn[0].SetActive(true);
        sitesRu[0].SetActive(true);
        numbers[0].SetActive(true);

        // Each step removes 0.0025 alpha, so going from 0.5 takes 200 steps; WaitForSeconds
        // resumes no sooner than the next frame, so the fade lasts at least about 200 frames.
        while (fader.color.a > 0) {
            fader.color -= new Color (0, 0, 0, 0.0025f);
            yield return new WaitForSeconds(0.0025f);
        }

        fader.enabled = false;
    }

    IEnumerator NextHistorySite () {
        fader.enabled = true;

        // The fader darkens before the index is checked, so on the last page the screen is already
        // half dark and the fader still enabled when the game starts.
        while (fader.color.a < 0.5f) {
            fader.color += new Color (0, 0, 0, 0.0025f);
            yield return new WaitForSeconds(0.0025f);
        }

        if (historyIndex < skrins.Length - 1) {
            historyIndex++;

            foreach (GameObject site in sitesEn) {
                site.SetActive(false);
            }

            foreach (GameObject site in sitesRu) {
                site.SetActive(false);
            }

            foreach (GameObject histNum in numbers) {
                histNum.SetActive(false);
            }

            skrin.texture = skrins[historyIndex];
            sitesEn[historyIndex].SetActive(true);
            sitesRu[historyIndex].SetActive(true);
            numbers[historyIndex].SetActive(true);
            // Leaving page 0 makes Back usable, so its normal texture returns.
            btnBack.texture = backNorm;
            fader.enabled = true;

            while (fader.color.a > 0) {
                fader.color -= new Color (0, 0, 0, 0.0025f);
                yield return new WaitForSeconds(0.0025f);
            }

            fader.enabled = false;
        }
        else {
            gameObject.SetActive(false);
            guiGame.SetActive(true);
            guiMng.StartCoroutine("StartGame");
        }
    }

    IEnumerator BackHistorySite () {        
        // On page 0 Back does nothing, not even a fade.
        if (historyIndex > 0) {
            fader.enabled = true;

            while (fader.color.a < 0.5f) {
                fader.color += new Color (0, 0, 0, 0.0025f);
                yield return new WaitForSeconds(0.0025f);
            }

            historyIndex--;

            foreach (GameObject site in sitesEn) {
                site.SetActive(false);
            }

            foreach (GameObject site in sitesRu) {
                site.SetActive(false);
            }

            foreach (GameObject histNum in numbers) {
                histNum.SetActive(false);
            }

            skrin.texture = skrins[historyIndex];
            sitesEn[historyIndex].SetActive(true);
            sitesRu[historyIndex].SetActive(true);
            numbers[historyIndex].SetActive(true);

            // Back hides its texture again only on reaching page 0.
            if (historyIndex == 0) btnBack.texture = backHide;            
            fader.enabled = true;

            while (fader.color.a > 0) {
                fader.color -= new Color (0, 0, 0, 0.0025f);
                yield return new WaitForSeconds(0.0025f);
            }

            fader.enabled = false;
        }
    }
}
