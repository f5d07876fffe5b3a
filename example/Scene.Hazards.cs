// The scene, part of the hazards: one of each anomaly in the swamp (world 1), in a row 50 m north of
// its base point (x 40 lightning, 70 poison fog, 130 plasmoid, 160 pulsator), and the mozgolom 75 m south of it.
// The condition itself (PlayerParam) and the death screen are wired with the player and the HUD in Scene.cs.
using UnityEngine;

public static partial class Scene
{
	static LightningControl lightning;
	static PoisonFogControl poisonFog;
	static PlasmoidControl plasmoid;
	static PulsatorControl pulsator;
	static MozgolomControl mozgolom;

	static partial void BuildHazardJobs()
	{
		Transform w = worlds[1].transform;
		// All anomaly positions are offsets from the base point of world 1.
		Vector3 origin = guiMng.basePoints[1].position;
		guiMng.deathHud.texture = Tex("Death");
		// death takes the weapons and outfits (RemovePlayerMunition destroys them and resets the guards):
		// their rig slots are cleared with the backpack's
		SlotControl[] saved = new SlotControl[rigMng.rigSlots.Length + guiMng.saveDataSlots.Length];
		// Only slots already in rigMng.rigSlots are taken here. Any slots added to that array
		// later are not in the list.
		for (int i = 0; i < rigMng.rigSlots.Length; i++)
		{
			saved[i] = rigMng.rigSlots[i].GetComponent<SlotControl>();
		}
		guiMng.saveDataSlots.CopyTo(saved, rigMng.rigSlots.Length);
		guiMng.saveDataSlots = saved;

		// lightning: a ball that rolls about its place (its own body), draws near the player and strikes in its zone
		GameObject lightObj = Obj("Lightning", w, OnGround(origin, -60, 50, 0.5f));
		lightObj.tag = "Lightning";
		lightning = lightObj.AddComponent<LightningControl>();
		lightning.mover = lightObj.AddComponent<CharacterController>();
		lightning.mover.radius = 0.5f;
		Zone(lightObj, 3f);
		lightning.player = player.transform;
		lightning.guiMng = guiMng;
		lightning.sphere = Obj("Sphere", lightObj.transform, new Vector3(0, 0.5f, 0)).transform;
		lightning.powers = new Transform[3];
		lightning.angles = new Vector2[3];
		for (int i = 0; i < lightning.powers.Length; i++)
		{
			lightning.powers[i] = Obj("Power " + i, lightObj.transform).transform;
			// The three powers split the circle into 120-degree arcs: 0–120, 120–240 and 240–360.
			lightning.angles[i] = new Vector2(i * 120, i * 120 + 120);
		}
		// This sound starts looping as soon as the scene is built.
		lightning.sound = Hum("Lightning Sound", lightObj.transform, 2f);

		// poison fog: a cloud ten metres up; its zone (centred down on the ground) poisons who stands under the open sky
		GameObject fogObj = Obj("PoisonFog", w, OnGround(origin, -30, 50, 10));
		fogObj.tag = "PoisonFog";
		poisonFog = fogObj.AddComponent<PoisonFogControl>();
		poisonFog.col = Zone(fogObj, 1f);
		poisonFog.player = player.transform;
		poisonFog.guiMng = guiMng;

		// plasmoid: a glowing ball three metres up with a halo turned at the player
		GameObject plasmaObj = Obj("Plasmoid", w, OnGround(origin, 30, 50, 3));
		plasmaObj.tag = "Plasmoid";
		plasmoid = plasmaObj.AddComponent<PlasmoidControl>();
		plasmoid.col = Zone(plasmaObj, 1f);
		plasmoid.player = player.transform;
		plasmoid.guiMng = guiMng;
		plasmoid.halo = Obj("Halo", plasmaObj.transform).transform;
		plasmoid.halo.localScale = new Vector3(2, 1, 2);
		plasmoid.sound = Hum("Plasmoid Sound", plasmaObj.transform, 2f);

		// pulsator: a flat disc on the ground that flares out now and then and shrinks back to its zone
		GameObject pulsObj = Obj("Pulsator", w, OnGround(origin, 60, 50, 0));
		pulsObj.tag = "Pulsator";
		pulsator = pulsObj.AddComponent<PulsatorControl>();
		pulsator.guiMng = guiMng;
		// The pulsator's resting zone has a radius of 3. Its flares scale to 5, 7 or 9.
		pulsator.col = Zone(pulsObj, 3f);
		pulsator.sphere = Obj("Sphere", pulsObj.transform).transform;
		pulsator.sound = Sound("Pulsator Sound", pulsObj.transform, 1f);
		pulsator.randomScales = new float[] { 5f, 7f, 9f };

		// The mozgolom is placed 75 m south of the swamp's base point, at ground level.
		BuildMozgolom(w, OnGround(origin, 0, -75, 0));
	}

	// the anomaly's zone: a trigger sphere on it
	static SphereCollider Zone(GameObject anomaly, float radius)
	{
		SphereCollider col = anomaly.AddComponent<SphereCollider>();
		col.isTrigger = true;
		col.radius = radius;
		return col;
	}

	// a sound that hums on while its anomaly is there
	static AudioSource Hum(string name, Transform parent, float length)
	{
		AudioSource sound = Sound(name, parent, length);
		sound.loop = true;
		sound.Play();
		return sound;
	}

	// the mozgolom: a monster wired as the quest monsters are, whose MozgolomControl reaches the player's mind
	static void BuildMozgolom(Transform w, Vector3 position)
	{
		EnemyControl enemy = QuestMonster("Mozgolom", w, null);
		enemy.transform.position = position;
		enemy.lootScr.name = "Loot Brain";
		enemy.lootScr.itemInfoEn = "Mozgolom's brain.";
		enemy.lootScr.itemInfoRu = "Мозг мозголома.";
		// The mozgolom is switched on here, once its position and loot are set.
		enemy.gameObject.SetActive(true);
		mozgolom = enemy.gameObject.AddComponent<MozgolomControl>();
		mozgolom.enemyCtrl = enemy;
	}
}
