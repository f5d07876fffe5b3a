/*
 * Takes the first water zone the hook stays in as the spinning control's fishing place, as long as
 * none is set yet.
 */
using UnityEngine;

public class HookControl : MonoBehaviour {
    [HideInInspector]
    public SpiningControl spiningCtrl;

    void OnTriggerStay (Collider hit) {
        if (hit.tag == "Water" && !spiningCtrl.fishPlaceCtrl) {
            spiningCtrl.fishPlaceCtrl = hit.GetComponent<FishPlaceControl>();
        }
    }
}
