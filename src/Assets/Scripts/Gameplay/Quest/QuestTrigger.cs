/*
 * Waypoint zone for path quests. When a collider on layer 12 enters it, the zone either hands the
 * target to nextObject or, on the last step, reports completion after messageDelay and switches
 * the listed objects on or off.
 */
using UnityEngine;
using System.Collections;

public class QuestTrigger : MonoBehaviour
{
    public QuestMessager questMsg;

    public GameObject nextObject;
    public GameObject[] questObjects;
    public GameObject[] hideObjects;

    private bool steepAction;
    public int curSteep = 1;
    public int steepSum = 1;

    public float messageDelay = 1f;

    void OnTriggerStay(Collider hit)
    {
        // OnTriggerStay fires every physics step, so steepAction blocks repeats while the delay
        // runs.
        if (hit.gameObject.layer == 12 && !steepAction)
        {
            steepAction = true;
            // Step numbers are set per trigger. With three triggers numbered 1, 2 and 3 and
            // steepSum 3, the first two pass the target on and the third completes the quest.
            if (curSteep < steepSum)
            {
                if (nextObject)
                {
                    questMsg.questMng.questPoint = nextObject.transform;
                    nextObject.SetActive(true);
                }
                gameObject.SetActive(false);
                steepAction = false;
            }
            else
            {
                StartCoroutine("SendQuestMessage");
            }
        }
    }

    IEnumerator SendQuestMessage()
    {
        yield return new WaitForSeconds(messageDelay);
        questMsg.QuestPathFinding();
        if (questObjects.Length != 0)
        {
            foreach (GameObject go in questObjects)
            {
                go.SetActive(true);
            }
        }
        if (hideObjects.Length != 0)
        {
            foreach (GameObject go in hideObjects)
            {
                go.SetActive(false);
            }
        }
        gameObject.SetActive(false);
        steepAction = false;
    }
}
