/*
 * Runs a quest that combines a monster and a lost item. The start stage shows the briefing,
 * enables the monster at a random spawn and starts its EnemyControl. It then clones the item
 * prefab at an independently chosen random point under this object and configures its PicupControl
 * with the messager, the GUI manager and a fixed cost. QuestManager is pointed at a fixed marker
 * rather than at either object. The final stage passes the reward and status to QuestManager and
 * shows the closing dialogue with that amount. Start must run first so the hint text is set.
 */
using UnityEngine;

public class QuestControl_4 : MonoBehaviour {
    #region Public Vars
    public GuiManager guiMng;
    /// <summary>
    /// Fixed marker handed to QuestManager, independent of where the monster or the item spawn.
    /// </summary>
    public Transform questPoint;
    public QuestManager questMng;
    /// <summary>
    /// Passed to each cloned item's PicupControl when it is created.
    /// </summary>
    public QuestMessager questMsg;

    public GameObject questObject;
    /// <summary>
    /// Template cloned on every start stage. It must carry a PicupControl, because the
    /// configuration below uses the component without a null check.
    /// </summary>
    public GameObject questPrefab;    

    public EnemyControl enemyCtrl;
    /// <summary>
    /// Candidate monster spawns. The array must be non-empty, or index 0 is out of range.
    /// </summary>
    public Transform[] enemyPoints;

    /// <summary>
    /// Candidate item spawns. The array must be non-empty for the same reason.
    /// </summary>
    public Transform[] itemPoints;
    #endregion

    #region Hide Vars
    private string curHelper;
    private int questState;
    /// <summary>
    /// Reused for two separate draws: first the monster spawn, then the item spawn. The two results
    /// are independent.
    /// </summary>
    private int randIndex;    
    #endregion

    #region Default Vars
    public string helperEn = string.Empty;
    public string helperRu = string.Empty;

    public int priseSum = 150;
    #endregion

    #region Init
    void Start()
    {
        // The hint language is fixed once here and stays null for any language other than En or
        // Ru.
        if (guiMng.curLanguage == CurLanguage.En) {
            curHelper = helperEn;
        } else if (guiMng.curLanguage == CurLanguage.Ru) {
            curHelper = helperRu;
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Only the exact, case-sensitive strings QuestStart and QuestFinal act. Anything else leaves
    /// the quest untouched.
    /// </summary>
    void QuestNextSteep(string curStatus)
    {
        if (curStatus == "QuestStart")
        {
            guiMng.chiefInfo.color = Color.grey;

            // The hint text is set before the panel is shown, so it opens with this quest's text.
            questMng.questHelp.text = curHelper;
            questMng.questHelper.SetActive(true);

            if (guiMng.curLanguage == CurLanguage.En)
            {
                guiMng.chiefInfo.text = "<color=#FF8000FF>МIHALICH:</color>\nYou are here, good, just in time! We have a tak for you,\nit's dangerous, as you like them. Are you ready for it?\n" +
                    "<color=green>PLAYER:</color>\nI'm always ready, Mihalich.\n<color=#FF8000FF>МIHALICH</color>\nJoke while you can. Listen... Yesterday I made a\nscheduled round near our base. I runned in\na very interesting object,we never found those before...\n" +
                    "It's obviously unearthly... It's an electronic device.\nI don't know what it's for...\n<color=green>PLAYER:</color>\nDo you mind me looking at the divice.\n<color=#FF8000FF>МIHALICH:</color>\n" +
                    "That's the problem, I lost it somewhere coming here...\n<color=green>PLAYER:</color>\nHow that's possible? You had to be more careful.\n" +
                    "<color=#FF8000FF>МIHALICH:</color>\nThat's the point. I decided to climb on our tower guard.\nAnd I sarted to feel dizzy! I began to feel bad,\nmy head was spinning. " +
                    "I thought that was the end for me.\nI started to run with all the strenght I had. I came\nto myself only near the base. I'm almost shure that\nI lost the device there, somewhere near there.\n" +
                    "Your task is to go there, check what happened,\nfind the monster and possibly kill it.\nDon't forget to try to find that thing.\nHope you find it. It's a rare exemplar.\n" +
                    "<color=green>PLAYER:</color>\nI can handle with it Mihalich.\nDon't worry, I won't disappoint you.";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                guiMng.chiefInfo.text = "<color=#FF8000FF>МИХАЛЫЧ:</color>\nПришел? Хорошо, во время! Есть задание для тебя, опасное,\nкак ты любишь. Ты как, готов?\n" +
                    "<color=green>ИГРОК:</color>\nЭх, Михалыч-ты же знаеш, я всегда готов.\n<color=#FF8000FF>МИХАЛЫЧ:</color>\nШутишь? Это хорошо. Ну тогда слушай. Вчера я совершал плановый\nобход окрестностей в районе нашей базы. Кстати наткнулся на\n" +
                    "очень интересный обьект, таких мы еще не находили... Вещь явно\nне природного происхождения... какое то техническое-судя по\nвиду устройство. Что это и для чего я разумеется не понял...\n" +
                    "<color=green>ИГРОК:</color>\nНу ка показывай интересно глянуть на это чудо техники.\n<color=#FF8000FF>МИХАЛЫЧ:</color>\nВ том то и дело, не донес я его до базы, потерял где то...\n" +
                    "<color=green>ИГРОК:</color>\nНу ты даешь Михалыч, это как же так? Руки у тебя вроде ровные.\n<color=#FF8000FF>МИХАЛЫЧ:</color>\nВ этом то и вся суть. Я напоследок при обходе решил на вышку\nнашу сторожевую заглянуть. И тут скрутило меня, виски сдавило!\n" +
                    "Начало меня мутить, трясти и кругами водить.\nТут я понял-еще немножко и мне конец. Вообщем как дал я оттуда\nдеру, еле ноги унес. Пришел в себя только возле базы.\nВот там то видимо я этот предмет то и обронил, где то возле вышки.\n" +
                    "Твоя задача-сходить в тот район, посмотреть что к чему,\nобнаружить монстра и по возможности уничтожить.\nНе забудь, так же поискать там, вокруг вышки, может\nнайдешь ту штуку, что я потерял. Эта вещь редкая и ценная.\n" +
                    "<color=green>ИГРОК:</color>\nХорошо Михалыч, задача понятна, схожу осмотрю\nместность возле вышки.";
            }

            // Hides the next control and shows the close control, so the briefing ends by closing.
            guiMng.chiefNext.SetActive(false);
            guiMng.closeChief.SetActive(true);

            // Randomize
            randIndex = Random.Range(0, enemyPoints.Length);
            // Turn on monster and set its position
            questObject.transform.position = enemyPoints[randIndex].position;
            // Activated after being moved, so the monster appears directly at its spawn.
            // EnemyControl's Start is then called by hand instead of waiting for Unity's call.
            questObject.SetActive(true);
            // Start monster
            enemyCtrl.Start();

            // Randomize placing of item
            randIndex = Random.Range(0, itemPoints.Length);
            // Clone and set position of item
            GameObject go = Instantiate(questPrefab, itemPoints[randIndex].position, Quaternion.identity) as GameObject;
            // GetComponent returns null if the clone has no PicupControl, and the assignments
            // below would then throw NullReferenceException.
            PicupControl itemCtrl = go.GetComponent<PicupControl>();
            // Parents the clone under this quest object. Every start stage adds another clone, and
            // this method removes none.
            go.transform.parent = this.transform;
            // Unity names clones after the prefab with "(Clone)" appended. Copying the prefab name
            // drops that suffix, so the clone carries the same name as the template.
            go.name = questPrefab.name;            

            // Set QuestManager point
            questMng.questPoint = questPoint;

            // The messager and GUI manager are handed over right after cloning. Before these
            // assignments, the item holds whatever references came from the prefab.
            itemCtrl.questMsg = questMsg;
            itemCtrl.guiMng = guiMng;
            // The item's cost is fixed here and is separate from priseSum. With defaults, the
            // quest reward is 150 while the item carries 500.
            itemCtrl.itemCost = 500;
        }
        else if (curStatus == "QuestFinal")
        {
            // Stores reward and status before the text is built. The status is the literal
            // QuestFinal received.
            questMng.curQuestPrise = priseSum;
            questMng.questStatus = curStatus;

            // Resets the dialogue colour, so the embedded colour tags contrast with grey.
            guiMng.chiefInfo.color = Color.grey;

            if (guiMng.curLanguage == CurLanguage.En)
            {
                // priseSum is read when the text is built, so the amount shown always matches the
                // reward just passed to QuestManager.
                guiMng.chiefInfo.text = "<color=green>PLAYER:</color>\nI'm finally back. Reporting: the task is completed. I solved\nyour mystery. I went where you told me to, I was approaching\nthe tower when it began, " +
                    "it was exactly as you told me.\nSomething was in my head. I decided that I had to do\nsomething with it. I saw it remotely. It was creepy...\nIt was a transmutant... I was over it, weapons atilt,\n" +
                    "at close range I shot the motherfucker. Strangely, he died\nquickly, he must be strong only controlling other minds,\ncertainly no physically. But it was very dangerous...\n" +
                    "<color=#FF8000FF>МIHALICH:</color>\nExcellent job, as always! I got your point ha ha ha.\nYou'll have your reward! Here's your prize, it's from\nmy part. Give the prey to the supply chief. " +
                    "He'll recompense\nyou. It's a considerable amount of money, it recompense\nthe difficulty of the task. I hope you are happy now?\n" +
                    "\n<color=#FFC880FF>Added to your money:: " + priseSum.ToString() + " EC</color>\n\n" +
                    "<color=green>PLAYER:</color>\nThank you, Mihalich! I was in need of money right now.\nI'm going to the supply chief to give him the prey.\n" +
                    "We must celebrate. On my expence to night. You know what\nto do if there are other missions, see you, Mihalich.";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                guiMng.chiefInfo.text = "<color=green>ИГРОК:</color>\nМихалыч я вернулся, встречай. Докладываю-задача выполнена.\n" +
                    "Решил я твою задачку. Рассказываю-вышел в назначеный район,\nтолько начал к вышке подходить и тут началось, как ты и\n" +
                    "рассказывал. Что-то стало с головой твориться. Ну я\nтуда-сюда, мечусь, чую надо быстрее что то решать. И тут\nя его заметил-вдалеке. Ну тварь жуткая... Трансмутант...\n" +
                    "Короче рванул я к нему с оружием наперевес и в упор\nрасстрелял. Вот тут удивительно, быстро он помер.\nВидать силен он на чужие мозги, а физически как то\nне очень. " +
                    "Но было опасно, очень опасно.\n" +
                    "<color=#FF8000FF>МИХАЛЫЧ:</color>\nНу что тут скажешь, как всегда молодец! А насчет опасности\n" +
                    "задания намек понял, премия будет сответсвенно! Держи свои\nпремиальные, это лично от меня. Ну и ступай к завхозу\n" +
                    "сдавай добычу. Он тебе тоже деньжат подкинет. Сумма немалая\nвыходит, и вполне соответсвует опасности задачи.\nНу как, надеюсь ты доволен?\n\n" +
                    "<color=#FFC880FF>К вашим деньгам добавлено: " + priseSum.ToString() + " EC</color>\n\n" +
                    "<color=green>ИГРОК:</color>\nСпасибо, Михалыч! Доволен! Деньги о как-позарез нужны были.\n" +
                    "Ну я пошел к Семенычу добычу сдавать и расчитыватся.\nЭх была-не была Раз такое дело-закатим сегодня вечером пьянку,\n" +
                    "сегодня за мой счет. Бывай Михалыч, пошел я,\n как будут новые задания, зови.";
            }
        }
    }
    #endregion
}
