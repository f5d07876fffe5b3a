/*
 * A campfire the player can light and cook at. OnTriggerStay opens the action prompt through
 * GuiManager, and Update closes it by distance and reacts to the F key. The SetFire coroutine
 * raises the flame, burns for burningTime, then sets dampFireOrder so that Update lowers the flame
 * and puts it out. While the fire burns, FixedUpdate warms and heals the player on each step they
 * are inside.
 */
using UnityEngine;
using System.Collections;

public class BonfireControl : MonoBehaviour
{
    [HideInInspector]
    public GuiManager guiMng;
    [HideInInspector]
    public Transform flame;
    [HideInInspector]
    public FireControl fireCtrl;
    [HideInInspector]
    public bool burningFire;
    [HideInInspector]
    public ParticleSystem smoke;
    [HideInInspector]
    public float[] flamePos;
    [HideInInspector]
    public GameObject[] fireDetails;
    [HideInInspector]
    public bool dampFireOrder;
    
    public float burningTime = 60f;

    private SphereCollider thisCol;
    private CharacterController plrCc;
    private Transform plrPoint;
    private float plrDistance;
    private bool bonfireAction;
    /// <summary>
    /// Set by every OnTriggerStay and cleared by every FixedUpdate, so warming stops within a step
    /// of the player leaving the zone.
    /// </summary>
    private bool plrInZone;

    void Start()
    {
        thisCol = GetComponent<SphereCollider>();
        flame.localPosition = new Vector3(0f, flamePos[0], 0f);
        smoke.startColor = Color.clear;
    }

    void OnTriggerStay(Collider hit)
    {
        if (hit.tag == "Player")
        {
            if (!plrInZone)
            {
                plrInZone = true;
            }
            if (!bonfireAction)
            {
                bonfireAction = true;
                plrPoint = hit.transform;
                plrCc = hit.GetComponent<CharacterController>();
                guiMng.OpenActionBonfire(this);
            }
        }
    }

    void FixedUpdate()
    {
        if (burningFire && plrInZone)
        {
            // Both changes apply per physics step. For example, regeneration 1 adds 0.02 condition
            // per step, which is 1 per second at 50 steps a second.
            if (guiMng.plrParam.curFreeze > 0f)
            {
                guiMng.plrParam.curFreeze -= guiMng.plrParam.freezeDamage * 10f;
            }
            if (guiMng.plrParam.curCondition < 100f)
            {
                guiMng.plrParam.curCondition += guiMng.plrParam.regeneration / 50f;
            }
            plrInZone = false;
        }
    }

    void Update()
    {
        if (bonfireAction)
        {
            // Distance is measured flat, with the player lifted to the fire's height. With a
            // collider radius of 2 and a capsule radius of 0.5, the prompt closes beyond 2.6.
            Vector3 zoneCenter = new Vector3(plrPoint.position.x, transform.position.y, plrPoint.position.z);
            plrDistance = Vector3.Distance(transform.position, zoneCenter);
            if (plrDistance > thisCol.radius + plrCc.radius + 0.1f)
            {
                bonfireAction = false;
                guiMng.CloseActionBonfire();
            }
            if (Input.GetKeyDown("f"))
            {
                guiMng.weapMng.ChangeWeaponType(0);
                guiMng.CloseActionBonfire();
                if (!burningFire)
                {
                    // Stops any earlier run first, so only one SetFire raises the flame at a time.
                    StopCoroutine("SetFire");
                    StartCoroutine("SetFire");
                }
                else
                {
                    guiMng.OpenCookMenu();
                }
            }
        }
        if (burningFire)
        {
            if (flame.localPosition.y > flamePos[0])
            {
                if (dampFireOrder)
                {
                    // The flame sinks toward y = -2 until it passes flamePos[0]; then the branch
                    // below resets it and ends the burning.
                    flame.localPosition = Vector3.Lerp(flame.localPosition, Vector3.down * 2f, Time.deltaTime * 0.2f);
                }
            }
            else if (dampFireOrder)
            {
                flame.localPosition = new Vector3(0f, flamePos[0], 0f);
                foreach (GameObject go in fireDetails)
                {
                    go.SetActive(false);
                }
                burningFire = false;
                if (bonfireAction)
                {
                    bonfireAction = false;
                    guiMng.CloseActionBonfire();
                }
            }
            if (smoke.startColor != Color.grey)
            {
                smoke.startColor = Color.Lerp(smoke.startColor, Color.grey, Time.deltaTime);
            }
        }
        else if (smoke.startColor != Color.clear)
        {
            smoke.startColor = Color.Lerp(smoke.startColor, Color.clear, Time.deltaTime);
        }
    }

    IEnumerator SetFire()
    {
        foreach (GameObject go in fireDetails)
        {
            go.SetActive(true);
        }
        // The flame rises 0.02 per wait, so going from 0 to 1 takes 50 steps.
        while (flame.localPosition.y < flamePos[1])
        {
            flame.localPosition += Vector3.up * 0.02f;
            yield return new WaitForSeconds(0.01f);
        }
        dampFireOrder = false;
        burningFire = true;
        foreach (SlotControl sc in guiMng.rigMng.lootCtrls)
        {
            if (sc.feedType == "Raw")
            {
                break;
            }
        }
        if (bonfireAction)
        {
            guiMng.OpenActionBonfire(this);
        }
        // After burningTime, 60 seconds by default, Update starts putting the fire out.
        yield return new WaitForSeconds(burningTime);
        dampFireOrder = true;
    }
}
