// The quests: the chief Mihalych in the base world, the QuestManager with his dialog and the eleven quests
// (QuestControl, then QuestControl_0 .. _9 as quests[0..10]) with what each shows, moves and hides.
// The quests live under QuestsFree (active once the game starts), each quest object holds its QuestMessager.
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// NewQuest and QuestBase copy this manager into every quest, so it has to be assigned before
	/// any BuildQuestN runs.
	/// </summary>
	static QuestManager questMng;
	/// <summary>
	/// It is kept so that BuildQuest10 can list the chief's object among the farm trigger's
	/// hideObjects, which is why the chief is built before that call.
	/// </summary>
	static QuesterControl chiefCtrl;
	// the fish a fishing place gives: "Loot Fish" counts its weight for the fishing quest (quests[1])
	static PicupControl questFish;

	/// <summary>
	/// The order matters. The manager is created and the quests array allocated before the eleven
	/// BuildQuestN calls, because NewQuest stores each quest object into questMng.quests by index
	/// and hands questMng to each messager.
	/// </summary>
	static partial void BuildQuestJobs()
	{
		Transform free = guiMng.questsFree.transform;
		GameObject mngObj = Obj("QuestManager", free);
		Transform q = mngObj.transform;
		guiMng.quests = mngObj;
		questMng = mngObj.AddComponent<QuestManager>();
		guiMng.questMng = questMng;
		questMng.guiMng = guiMng;
		questMng.questStatus = "QuestNone";
		questMng.questStates = new string[] { "QuestStart", "QuestNone" };
		// These are the chief's four English lines; the Russian array below holds the same four in
		// the same order, one per index.
		questMng.dialogSitesEn = new string[]
		{
			"<color=#FF8000FF>MIHALICH:</color>\nSo you are the new one. I am Mihalych, the chief of this base.",
			"<color=#FF8000FF>MIHALICH:</color>\nThe Zone feeds us and kills us. Keep your eyes open.",
			"<color=#FF8000FF>MIHALICH:</color>\nThe trader buys what you find, the store keeps your weapons.",
			"<color=#FF8000FF>MIHALICH:</color>\nHere is some food and money to start. Come back for work."
		};
		questMng.dialogSitesRu = new string[]
		{
			"<color=#FF8000FF>МИХАЛЫЧ:</color>\nЗначит ты новенький. Я Михалыч, начальник этой базы.",
			"<color=#FF8000FF>МИХАЛЫЧ:</color>\nЗона нас кормит и нас же убивает. Смотри в оба.",
			"<color=#FF8000FF>МИХАЛЫЧ:</color>\nТорговец купит что найдешь, на складе хранится оружие.",
			"<color=#FF8000FF>МИХАЛЫЧ:</color>\nВот тебе еда и деньги на первое время. Заходи за работой."
		};
		// There are three short replies: no work yet, a job on offer, and finish the current job
		// first. The Russian array that follows matches them entry by entry.
		questMng.repliquesEn = new string[] { "<color=#FF8000FF>MIHALICH:</color>\nNo work for now, come later.", "<color=#FF8000FF>MIHALICH:</color>\nI have a job for you.", "<color=#FF8000FF>MIHALICH:</color>\nFinish your job first." };
		questMng.repliquesRu = new string[] { "<color=#FF8000FF>МИХАЛЫЧ:</color>\nРаботы пока нет, заходи позже.", "<color=#FF8000FF>МИХАЛЫЧ:</color>\nЕсть для тебя работа.", "<color=#FF8000FF>МИХАЛЫЧ:</color>\nСначала закончи начатое." };

		// the current quest's helper under "Current quest:" on the HUD
		questMng.questHelper = questHelper.gameObject;
		// The helper text starts empty at (20, 615) under questHelper, and the whole helper is
		// hidden right after.
		questMng.questHelp = Text("QuestHelp", questHelper.transform, 20, 615, "");
		questHelper.gameObject.SetActive(false);
		// distance and arrow to the quest point, over the player's head
		questMng.distRoot = Obj("QuestDistRoot", player.transform, new Vector3(0, 1.4f, 0)).transform;
		questMng.distText = Obj("QuestDistText", questMng.distRoot, new Vector3(0, 0.3f, 1)).AddComponent<TextMesh>();
		GameObject arrow = Obj("QuestArrow", questMng.distRoot, new Vector3(0, 0.2f, 1));
		// The arrow starts hidden.
		arrow.SetActive(false);
		questMng.questArrow = arrow.transform;
		questMng.guiFinal = guiMng.guiFinal;
		// The closing text is a child of guiFinal, so it is only in the hierarchy's active part
		// when guiFinal is.
		Text("FinalText", guiMng.guiFinal.transform, 440, 400, "The expedition is over. The Zone is yours.");

		// the chief in the base; the chief's talk shows the start objects
		GameObject chief = Obj("Chief", worlds[0].transform, OnGround(Vector3.zero, 0, 14, 0));
		chief.AddComponent<SphereCollider>().isTrigger = true;
		chiefCtrl = chief.AddComponent<QuesterControl>();
		chiefCtrl.guiMng = guiMng;
		// The chief uses soundOrder, while the letter built in BuildQuest10 uses hideOrder.
		chiefCtrl.soundOrder = true;
		chiefCtrl.questerTypeEn = "Mihalych";
		chiefCtrl.questerTypeRu = "Михалыч";
		// Two food items lie beside the chief at x = 2 and x = -2, two units short of his z of 14,
		// each with a one-unit pickup trigger.
		questMng.startObjects = new GameObject[]
		{
			QuestItem("Feed Bread", worlds[0].transform, OnGround(Vector3.zero, 2, 12, 0.3f), ItemType.Food, PicupType.Common, null, true).gameObject,
			QuestItem("Feed Canned", worlds[0].transform, OnGround(Vector3.zero, -2, 12, 0.3f), ItemType.Food, PicupType.Common, null, true).gameObject
		};
		// supplies left in the attic: there from the second start on
		questMng.freePlayObjects = new GameObject[] { QuestItem("Feed Attic Supplies", worlds[0].transform, OnGround(Vector3.zero, -4, 16, 0.3f), ItemType.Food, PicupType.Common, null, true).gameObject };
		// Start and free-play objects are built inactive, so none of them appears until something
		// activates it.
		foreach (GameObject go in questMng.startObjects) go.SetActive(false);
		questMng.freePlayObjects[0].SetActive(false);

		// There are eleven slots, indexes 0 to 10, one for each BuildQuestN call below; each call
		// fills its own slot through NewQuest.
		questMng.quests = new GameObject[11];
		BuildQuest0(q);
		BuildQuest1(q);
		BuildQuest2(q);
		BuildQuest3(q);
		BuildQuest4(q);
		BuildQuest5(q);
		BuildQuest6(q);
		BuildQuest7(q);
		BuildQuest8(q);
		BuildQuest9(q);
		BuildQuest10(q);
		// Every slot is filled by this point; an empty one would make this loop throw on a null
		// entry. All quest objects start inactive, and so do their children, such as steps,
		// monsters and items.
		foreach (GameObject quest in questMng.quests) quest.SetActive(false);
	}

	// a quest object: named, with its messager ("Quest done! Return to Mihalych.")
	static QuestMessager NewQuest(int index, Transform parent, string title)
	{
		// For example, index 3 with "Samples" gives "Quest 3 Samples".
		GameObject go = Obj("Quest " + index + " " + title, parent);
		QuestMessager msg = go.AddComponent<QuestMessager>();
		msg.questMng = questMng;
		msg.messageIcon = Tex("Quest Icon");
		msg.messageEn = "Quest done! Return to Mihalych.";
		msg.messageRu = "Задание выполнено! Вернись к Михалычу.";
		msg.msgColor = Color.yellow;
		// This registers the object at its index and replaces anything stored there before.
		questMng.quests[index] = go;
		return msg;
	}

	// an item for a quest: with a trigger to pick it up (or none, when the quest hands it over)
	static PicupControl QuestItem(string name, Transform parent, Vector3 position, ItemType type, PicupType picup, QuestMessager msg, bool trigger)
	{
		GameObject go = Obj(name, parent, position);
		// An item without a trigger can't be walked into, which suits items that a quest hands
		// over or a monster drops.
		if (trigger)
		{
			SphereCollider col = go.AddComponent<SphereCollider>();
			col.isTrigger = true;
			col.radius = 1f;
		}
		PicupControl pcp = go.AddComponent<PicupControl>();
		pcp.picupType = picup;
		pcp.itemType = type;
		// Food gets rigId "Feed" and ammoType "25"; every other type gets empty strings for both.
		pcp.rigId = type == ItemType.Food ? "Feed" : "";
		pcp.ammoType = type == ItemType.Food ? "25" : "";
		// Every quest item costs 100 unless it is changed afterwards, as questFish is set to 20.
		pcp.itemCost = 100;
		// The icon is looked up by "Icon " plus the full name, e.g. "Icon Feed Ration".
		pcp.icon = Tex("Icon " + name);
		// The info text is the part of the name after its first space, plus a full stop, so "Loot
		// Sample Green" gives "Sample Green.". A name without a space has IndexOf -1, so the whole
		// name is kept.
		pcp.itemInfoEn = name.Substring(name.IndexOf(' ') + 1) + ".";
		// The Russian info copies the English text unless it is set later, as the geologist's note
		// does.
		pcp.itemInfoRu = pcp.itemInfoEn;
		pcp.guiMng = guiMng;
		pcp.questMsg = msg;
		return pcp;
	}

	// a step of a quest path: the player walks into it
	static QuestTrigger QuestStep(string name, Transform parent, Vector3 position, QuestMessager msg, int steep, int sum)
	{
		GameObject go = Obj(name, parent, position);
		SphereCollider col = go.AddComponent<SphereCollider>();
		col.isTrigger = true;
		// A step's trigger is twice the radius of a quest item's.
		col.radius = 2f;
		QuestTrigger step = go.AddComponent<QuestTrigger>();
		step.questMsg = msg;
		// curSteep is the step's number counted from 1 and steepSum is the path's length; the
		// tower's last step has 2 and 2.
		step.curSteep = steep;
		step.steepSum = sum;
		// These are empty arrays rather than null; quests 8 and 10 replace them with their own
		// objects.
		step.questObjects = new GameObject[0];
		step.hideObjects = new GameObject[0];
		// Every step starts inactive; the tower and marsh paths link their steps through
		// nextObject.
		go.SetActive(false);
		return step;
	}

	static Transform QuestPoint(string name, Transform parent, float x, float z)
	{
		// Quest points stand 0.5 above the ground at x, z and carry no collider; they only mark
		// positions.
		return Obj(name, parent, OnGround(Vector3.zero, x, z, 0.5f)).transform;
	}

	// a quest monster: killed through its DamageManager as a shot does; its death finishes the quest when it has a messager
	static EnemyControl QuestMonster(string name, Transform parent, QuestMessager msg)
	{
		GameObject go = Obj(name, parent);
		go.tag = "Body";
		go.layer = 9;
		EnemyControl enemy = go.AddComponent<EnemyControl>();
		enemy.mover = go.AddComponent<CharacterController>();
		enemy.mover.radius = 0.6f;
		enemy.mover.center = new Vector3(0, 1, 0.1f);
		go.AddComponent<DamageManager>().enemyScr = enemy;
		enemy.enemyType = EnemyType.Loot;
		enemy.panicType = EnemyType.Loot;
		// Both are one-bit masks: enemyMask holds layer 12 only (1 << 12 = 4096) and barrierMask
		// holds layer 0 only.
		enemy.enemyMask = (LayerMask)(1 << 12);
		enemy.barrierMask = (LayerMask)(1 << 0);
		enemy.guiMng = guiMng;
		enemy.questMsg = msg;
		enemy.animator = go.AddComponent<Animation>();
		foreach (string clip in new string[] { "Idle", "Walk", "Run", "Attack0", "Hit0", "Die" })
		{
			// Each clip name starts with the monster's name, e.g. "Quest BeastDie". The Die clip
			// gets 1.5 and every other clip gets 1.
			AddClip(enemy.animator, name + clip, clip == "Die" ? 1.5f : 1f);
		}
		// The dropped meat is a child of the monster, with no trigger and no messager.
		enemy.lootScr = QuestItem("Loot Meat", go.transform, Vector3.zero, ItemType.Loot, PicupType.Quest, null, false);
		enemy.lootCol = go.AddComponent<CapsuleCollider>();
		enemy.marker = Obj("Marker", go.transform, new Vector3(0, 2.5f, 0)).AddComponent<Renderer>();
		enemy.actionSound = Sound("ActionSound", go.transform, 1f);
		enemy.steepSound = Sound("StepSound", go.transform, 0.4f);
		enemy.steepClips = new AudioClip[] { Clip("Beast Step", 0.4f) };
		enemy.attackClips = new AudioClip[] { Clip("Beast Roar", 1f), Clip("Beast Bite", 0.5f) };
		enemy.damageClips = new AudioClip[] { Clip("Beast Death", 1f), Clip("Beast Hurt", 0.5f) };
		enemy.msgColor = Color.white;
		// Like a step, the monster is returned inactive.
		go.SetActive(false);
		return enemy;
	}

	static void QuestBase(MonoBehaviour quest, string en, string ru)
	{
		// The fields are set by reflection, by name. Each quest type must declare public fields
		// guiMng, questMng, helperEn and helperRu; otherwise GetField returns null and the
		// SetValue call throws.
		quest.GetType().GetField("guiMng").SetValue(quest, guiMng);
		quest.GetType().GetField("questMng").SetValue(quest, questMng);
		quest.GetType().GetField("helperEn").SetValue(quest, en);
		quest.GetType().GetField("helperRu").SetValue(quest, ru);
	}

	// 0 QuestControl: a path of two steps; it hands over a ration, shows a crate at a random point, moves the flag
	static void BuildQuest0(Transform q)
	{
		QuestMessager msg = NewQuest(0, q, "Old Tower");
		Transform t = msg.transform;
		QuestControl quest = t.gameObject.AddComponent<QuestControl>();
		QuestBase(quest, "Walk the path to the old tower.", "Пройди тропой к старой вышке.");
		quest.dialogEn = new string[] { "<color=#FF8000FF>MIHALICH:</color>\nWalk the old path to the tower and look around. Take this ration.", "<color=green>PLAYER:</color>\nThe tower is quiet, the path is clear." };
		quest.dialogRu = new string[] { "<color=#FF8000FF>МИХАЛЫЧ:</color>\nПройди старой тропой к вышке и осмотрись. Возьми паек.", "<color=green>ИГРОК:</color>\nНа вышке тихо, тропа чиста." };
		quest.addMoneyEn = "<color=#FFC880FF>Added to your money: +</color>";
		quest.addMoneyRu = "<color=#FFC880FF>К деньгам добавлено: +</color>";
		quest.priseSum = 300;
		// The ration has no trigger, since it is handed over rather than found.
		quest.priseItems = new PicupControl[] { QuestItem("Feed Ration", t, Vector3.zero, ItemType.Food, PicupType.Quest, null, false) };
		QuestTrigger step1 = QuestStep("Tower Path", t, OnGround(Vector3.zero, 18, -18, 0.5f), msg, 1, 2);
		QuestTrigger step2 = QuestStep("Old Tower", t, OnGround(Vector3.zero, 30, -30, 0.5f), msg, 2, 2);
		// Only step1 is listed as a free object and as a quest point; step2 is reached through
		// step1's nextObject.
		step1.nextObject = step2.gameObject;
		quest.freeObjects = new GameObject[] { step1.gameObject };
		quest.questPoints = new Transform[] { step1.transform };
		GameObject crate = Obj("Tower Crate", t);
		crate.SetActive(false);
		quest.appearObjects = new GameObject[] { crate };
		// These are the two candidate points for the hidden crate.
		quest.appearPoints = new Transform[] { QuestPoint("Crate Point 0", t, -18, -30), QuestPoint("Crate Point 1", t, -30, -18) };
		// The flag starts at (0, -60), 2 above the ground. Flag Point at (30, -32) lies beside the
		// second step at (30, -30).
		quest.dragObjects = new GameObject[] { Obj("Tower Flag", t, OnGround(Vector3.zero, 0, -60, 2)) };
		quest.dragPoints = new Transform[] { QuestPoint("Flag Point", t, 30, -32) };
		quest.hideObjects = new GameObject[0];
	}

	// 1 QuestControl_0: fishing; the spinning rod shows; questObjSum kilos of "Loot Fish" finish it
	static void BuildQuest1(Transform q)
	{
		QuestMessager msg = NewQuest(1, q, "Fishing");
		Transform t = msg.transform;
		QuestControl_0 quest = t.gameObject.AddComponent<QuestControl_0>();
		QuestBase(quest, "Catch 12 kg of fish.", "Налови 12 кг рыбы.");
		quest.dialogEn = new string[] { "<color=#FF8000FF>MIHALICH:</color>\nThe base is hungry. Take the rod and catch us some fish.", "<color=green>PLAYER:</color>\nHere is your fish, enough for a week." };
		quest.dialogRu = new string[] { "<color=#FF8000FF>МИХАЛЫЧ:</color>\nБаза голодает. Бери удочку и налови рыбы.", "<color=green>ИГРОК:</color>\nВот рыба, на неделю хватит." };
		// The rod stands near the chief at (4, 12) and starts hidden.
		quest.spining = Obj("Quest Spining", t, OnGround(Vector3.zero, 4, 12, 0.3f));
		quest.spining.SetActive(false);
		quest.questPoints = new Transform[] { QuestPoint("Fishing Point", t, -35, 35) };
		// The fish is parented to questsFree rather than to the quest, so it stays active when the
		// quests are hidden. It carries the fishing quest's messager and is of type Real.
		questFish = QuestItem("Loot Fish", guiMng.questsFree.transform, Vector3.zero, ItemType.Loot, PicupType.Real, msg, false);
		questFish.itemCost = 20;
	}

	// 2 QuestControl_1: the beast at a random point; killing it finishes
	static void BuildQuest2(Transform q)
	{
		QuestMessager msg = NewQuest(2, q, "Beast");
		Transform t = msg.transform;
		QuestControl_1 quest = t.gameObject.AddComponent<QuestControl_1>();
		QuestBase(quest, "Find and kill the beast.", "Найди и убей зверя.");
		quest.enemyCtrl = QuestMonster("Quest Beast", t, msg);
		quest.questObject = quest.enemyCtrl.gameObject;
		// These are the two candidate spawn points for the beast.
		quest.ResPoints = new Transform[] { QuestPoint("Beast Point 0", t, -25, 15), QuestPoint("Beast Point 1", t, -15, 25) };
	}

	// 3 QuestControl_2: one of the samples at a random point; picking it up finishes
	static void BuildQuest3(Transform q)
	{
		QuestMessager msg = NewQuest(3, q, "Samples");
		Transform t = msg.transform;
		QuestControl_2 quest = t.gameObject.AddComponent<QuestControl_2>();
		QuestBase(quest, "Find a strange sample.", "Найди странный образец.");
		quest.questMsg = msg;
		quest.questItems = new GameObject[]
		{
			QuestItem("Loot Sample Green", t, Vector3.zero, ItemType.Loot, PicupType.Quest, msg, true).gameObject,
			QuestItem("Loot Sample Blue", t, Vector3.zero, ItemType.Loot, PicupType.Quest, msg, true).gameObject
		};
		// Both samples start hidden.
		foreach (GameObject go in quest.questItems) go.SetActive(false);
		quest.itemsPoints = new Transform[] { QuestPoint("Sample Point 0", t, 12, -30), QuestPoint("Sample Point 1", t, -12, -30) };
	}

	// 4 QuestControl_3: the thief at a random point, its stolen bag moved to its lair; killing it finishes
	static void BuildQuest4(Transform q)
	{
		QuestMessager msg = NewQuest(4, q, "Thief");
		Transform t = msg.transform;
		QuestControl_3 quest = t.gameObject.AddComponent<QuestControl_3>();
		QuestBase(quest, "Kill the thief at its lair.", "Убей вора у его логова.");
		quest.enemyCtrl = QuestMonster("Quest Thief", t, msg);
		quest.questObject = quest.enemyCtrl.gameObject;
		quest.ResPoints = new Transform[] { QuestPoint("Thief Point 0", t, 40, 20), QuestPoint("Thief Point 1", t, 20, 40) };
		// The lair at (30, 30) and the bag point at (31, 31) are one unit apart on each axis; the
		// bag itself starts far off at (0, -70).
		quest.questPoint = QuestPoint("Thief Lair", t, 30, 30);
		quest.hideObject = Obj("Stolen Bag", t, OnGround(Vector3.zero, 0, -70, 0)).transform;
		quest.hidePoint = QuestPoint("Bag Point", t, 31, 31);
	}

	// 5 QuestControl_4: a guard beast at a random point and a copy of the case at another; picking up the case finishes
	static void BuildQuest5(Transform q)
	{
		QuestMessager msg = NewQuest(5, q, "Case");
		Transform t = msg.transform;
		QuestControl_4 quest = t.gameObject.AddComponent<QuestControl_4>();
		QuestBase(quest, "Bring back the lost case.", "Принеси потерянный кейс.");
		quest.questMsg = msg;
		// Unlike the beast and the thief, the guard carries no messager.
		quest.enemyCtrl = QuestMonster("Quest Guard Beast", t, null);
		quest.questObject = quest.enemyCtrl.gameObject;
		quest.enemyPoints = new Transform[] { QuestPoint("Guard Point 0", t, -40, -10), QuestPoint("Guard Point 1", t, -10, -40) };
		// The case is a template under prefabs, outside the quest, with a pickup trigger and no
		// messager of its own.
		quest.questPrefab = QuestItem("Loot Case", prefabs, Vector3.zero, ItemType.Loot, PicupType.Quest, null, true).gameObject;
		quest.itemPoints = new Transform[] { QuestPoint("Case Point 0", t, -30, -14), QuestPoint("Case Point 1", t, -14, -30) };
		quest.questPoint = QuestPoint("Case Area", t, -22, -22);
	}

	// 6 QuestControl_5: a note at a random point points to the geologist's box (buried half a metre); picking it up finishes
	static void BuildQuest6(Transform q)
	{
		QuestMessager msg = NewQuest(6, q, "Geologist");
		Transform t = msg.transform;
		QuestControl_5 quest = t.gameObject.AddComponent<QuestControl_5>();
		QuestBase(quest, "Find the geologist's note and his box.", "Найди записку геолога и его ящик.");
		quest.questMsg = msg;
		// The box carries the messager; the note has none.
		PicupControl box = QuestItem("Loot Geologist Box", t, Vector3.zero, ItemType.Loot, PicupType.Quest, msg, true);
		box.gameObject.SetActive(false);
		quest.questItem = box.gameObject;
		PicupControl note = QuestItem("Note Geologist", t, Vector3.zero, ItemType.Note, PicupType.Quest, null, true);
		note.itemInfoEn = "I left my box with the samples at the broken fence.";
		note.itemInfoRu = "Я оставил ящик с образцами у сломанного забора.";
		// The note's prefabHud points at the box object.
		note.prefabHud = box.gameObject;
		note.gameObject.SetActive(false);
		quest.questObject = note.gameObject;
		// The note and the box each have two candidate points.
		quest.notePoints = new Transform[] { QuestPoint("Geologist Note Point 0", t, 15, 15), QuestPoint("Geologist Note Point 1", t, -15, -15) };
		quest.itemPoints = new Transform[] { QuestPoint("Geologist Box Point 0", t, 45, -10), QuestPoint("Geologist Box Point 1", t, 10, -45) };
	}

	// 7 QuestControl_6: a path of three steps through the marsh
	static void BuildQuest7(Transform q)
	{
		QuestMessager msg = NewQuest(7, q, "Marsh Path");
		Transform t = msg.transform;
		QuestControl_6 quest = t.gameObject.AddComponent<QuestControl_6>();
		QuestBase(quest, "Walk the marsh path.", "Пройди тропой через болото.");
		quest.questMsg = msg;
		// The steps are numbered 1 to 3 of 3, each about 14 units from the last along a diagonal.
		QuestTrigger s1 = QuestStep("Marsh Path 1", t, OnGround(Vector3.zero, -40, 25, 0.5f), msg, 1, 3);
		QuestTrigger s2 = QuestStep("Marsh Path 2", t, OnGround(Vector3.zero, -50, 35, 0.5f), msg, 2, 3);
		QuestTrigger s3 = QuestStep("Marsh Path 3", t, OnGround(Vector3.zero, -60, 45, 0.5f), msg, 3, 3);
		s1.nextObject = s2.gameObject;
		s2.nextObject = s3.gameObject;
		// Only the first step is given to the quest, both as its object and as its point.
		quest.questObject = s1.gameObject;
		quest.questPoint = s1.transform;
	}

	// 8 QuestControl_7: the crash site; reaching it shows the wreck and clears the smoke
	static void BuildQuest8(Transform q)
	{
		QuestMessager msg = NewQuest(8, q, "Crash Site");
		Transform t = msg.transform;
		QuestControl_7 quest = t.gameObject.AddComponent<QuestControl_7>();
		QuestBase(quest, "Find the crash site.", "Найди место крушения.");
		quest.questMsg = msg;
		// The site is a one-step path, numbered 1 of 1.
		QuestTrigger site = QuestStep("Crash Site", t, OnGround(Vector3.zero, 50, 50, 0.5f), msg, 1, 1);
		GameObject wreck = Obj("Copter Wreck", t, OnGround(Vector3.zero, 52, 52, 0));
		wreck.SetActive(false);
		// Reaching the site shows the wreck, which starts hidden, and hides the smoke that stands
		// 5 above the ground.
		site.questObjects = new GameObject[] { wreck };
		site.hideObjects = new GameObject[] { Obj("Crash Smoke", t, OnGround(Vector3.zero, 50, 50, 5)) };
		quest.questObject = site.gameObject;
		quest.questPoint = site.transform;
	}

	// 9 QuestControl_8: hands over canned food; the expedition's journal found finishes it
	static void BuildQuest9(Transform q)
	{
		QuestMessager msg = NewQuest(9, q, "Expedition");
		Transform t = msg.transform;
		QuestControl_8 quest = t.gameObject.AddComponent<QuestControl_8>();
		QuestBase(quest, "Find the lost expedition.", "Найди пропавшую экспедицию.");
		quest.questMsg = msg;
		// The canned food has no trigger, since the quest hands it over.
		quest.priseItem = QuestItem("Feed Expedition Canned", t, Vector3.zero, ItemType.Food, PicupType.Quest, null, false);
		// The journal lies at (-70, -40) with a trigger and the messager, and starts hidden.
		quest.questObject = QuestItem("Loot Journal", t, OnGround(Vector3.zero, -70, -40, 0.3f), ItemType.Loot, PicupType.Quest, msg, true).gameObject;
		quest.questObject.SetActive(false);
	}

	// 10 QuestControl_9: the old farm (the final trigger): reaching it hides the chief and leaves his letter at his place
	static void BuildQuest10(Transform q)
	{
		QuestMessager msg = NewQuest(10, q, "Old Farm");
		Transform t = msg.transform;
		QuestControl_9 quest = t.gameObject.AddComponent<QuestControl_9>();
		QuestBase(quest, "Go to the old farm.", "Иди на старый хутор.");
		quest.questMsg = msg;
		QuestTrigger farm = QuestStep("Old Farm", t, OnGround(Vector3.zero, -40, -60, 0.5f), msg, 1, 1);
		// The letter stands at (0, 14), the chief's own spot, under world 0 rather than under the
		// quest, so hiding the quests doesn't affect it.
		GameObject letter = Obj("Letter", worlds[0].transform, OnGround(Vector3.zero, 0, 14, 0));
		letter.AddComponent<SphereCollider>().isTrigger = true;
		QuesterControl letterCtrl = letter.AddComponent<QuesterControl>();
		letterCtrl.guiMng = guiMng;
		// The letter uses hideOrder where the chief uses soundOrder.
		letterCtrl.hideOrder = true;
		letterCtrl.questerTypeEn = "Letter from Mihalych";
		letterCtrl.questerTypeRu = "Письмо от Михалыча";
		letter.SetActive(false);
		farm.questObjects = new GameObject[] { letter };
		// The farm trigger hides the chief's object and shows the letter in its place.
		farm.hideObjects = new GameObject[] { chiefCtrl.gameObject };
		quest.questObject = farm.gameObject;
		// Sergeich stands near the farm step at (-42, -62) and starts hidden.
		quest.otherObjects = new GameObject[] { Obj("Sergeich", t, OnGround(Vector3.zero, -42, -62, 0)) };
		quest.otherObjects[0].SetActive(false);
		// The manager keeps the farm step as its finalTrigger.
		questMng.finalTrigger = farm;
	}
}
