/*
 * Spawns monsters from random prefabs at resPoints under enemyRoot and wires each new EnemyControl
 * back to the shared GuiManager and to this spawner. SpawnMonsters places a batch of monsterSum,
 * each at a different point. MonsterReset adds one more after a random delay. DestroyMonsters
 * removes everything recorded in the monsters list.
 */
using UnityEngine;
using System.Collections;

public class SpawnerEnemy : MonoBehaviour {
	[HideInInspector]
	public GuiManager guiMng;
	public Transform enemyRoot;
	public GameObject[] npcPrefabs;
	public Transform[] resPoints;

	public int monsterSum = 3;
	public float resetTime = 20;

	private GameObject tempObj;
	private EnemyControl enemyCtrl;
	private ArrayList points = new ArrayList();
	private ArrayList monsters = new ArrayList();

	void Start(){
		// Caps the batch at the number of spawn points, because SpawnMonsters uses up one point
		// per monster.
		if(resPoints.Length < monsterSum){
			monsterSum = resPoints.Length;
		}
	}

	IEnumerator SpawnMonsters(){
		// Both lists are replaced, so DestroyMonsters afterwards only reaches monsters created
		// since this call.
		points = new ArrayList();
		monsters = new ArrayList();
		foreach(Transform resPoint in resPoints){
			points.Add(resPoint);
		}
		if(points.Count > 0){
			for(int i = 0; i < monsterSum; i++){
				int randPrefInd = Random.Range(0, npcPrefabs.Length);
				int randPointInd = Random.Range(0, points.Count);
				Transform curPoint = points[randPointInd] as Transform;
				tempObj = Instantiate(npcPrefabs[randPrefInd], curPoint.position, curPoint.rotation) as GameObject;
				enemyCtrl = tempObj.GetComponent<EnemyControl>();
				tempObj.name = npcPrefabs[randPrefInd].name;
				tempObj.transform.parent = enemyRoot;
				enemyCtrl.lootScr.guiMng = guiMng;
				enemyCtrl.guiMng = guiMng;
				enemyCtrl.spawnCtrl = this;
				// Removing the used point keeps every monster in a batch on a distinct spawn
				// point.
				points.RemoveAt(randPointInd);
				monsters.Add(tempObj);
			}
		}
		yield return null;
	}
	
	IEnumerator MonsterReset(){
		// The respawn delay is half to one and a half times resetTime, 10 to 30 s for 20.
		float randTime = Random.Range(resetTime*0.5f, resetTime*1.5f);
		yield return new WaitForSeconds(randTime);
		int randPrefInd = Random.Range(0, npcPrefabs.Length);
		// Single respawns choose from all points, so they can land where another monster already
		// stands.
		int randPointInd = Random.Range(0, resPoints.Length);
		Transform curPoint = resPoints[randPointInd];
		tempObj = Instantiate(npcPrefabs[randPrefInd], curPoint.position, curPoint.rotation) as GameObject;
		enemyCtrl = tempObj.GetComponent<EnemyControl>();
		tempObj.name = npcPrefabs[randPrefInd].name;
		tempObj.transform.parent = enemyRoot;
		enemyCtrl.lootScr.guiMng = guiMng;
		enemyCtrl.guiMng = guiMng;
		enemyCtrl.spawnCtrl = this;
		monsters.Add(tempObj);
	}

	IEnumerator DestroyMonsters(){
		foreach(GameObject monster in monsters){
			Destroy(monster, 0);
		}
		yield return null;
	}
}
