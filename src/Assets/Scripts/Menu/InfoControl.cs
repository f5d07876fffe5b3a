/*
 * Shows a floating notice that, after hideDelay seconds, drifts upward while its text and icon
 * fade together, then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class InfoControl : MonoBehaviour {
    [HideInInspector]
    public GUITexture infoIcon;
    [HideInInspector]
    public GUIText infoText;
    bool hideOrder;
    public float moveSpeed = 0.3f;
    public float fadeSpeed = 3.0f;
    public float hideDelay = 0.5f;
    float alfa = 1.0f;

    IEnumerator Start () {
        yield return new WaitForSeconds(hideDelay);
        hideOrder = true;
    }

    void LateUpdate () {
        if (hideOrder) {
            transform.Translate(Vector3.up * moveSpeed * Time.deltaTime);

            if (alfa > 0.01f) {
                // Lerp toward 0 scales alfa by about 1 - deltaTime*fadeSpeed each frame, e.g. 0.95
                // at 60 fps, so it decays exponentially and the object is destroyed once it falls
                // to 0.01.
                alfa = Mathf.Lerp(alfa, 0, Time.deltaTime * fadeSpeed);
                infoText.color = new Color(infoText.color.r, infoText.color.g, infoText.color.b, alfa);
                infoIcon.color = new Color(infoIcon.color.r, infoIcon.color.g, infoIcon.color.b, alfa);
            }
            else Destroy(gameObject, 0);
        }
    }
}
