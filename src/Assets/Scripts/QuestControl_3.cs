/*
 * Runs a monster-hunt quest in two stages. The start stage shows the briefing in the current
 * language and moves one scene object onto a fixed hiding point. It then places the monster at a
 * randomly chosen spawn point, enables it, starts its EnemyControl and gives QuestManager a fixed
 * marker to track. The final stage passes the reward amount and status to QuestManager and shows
 * the closing dialogue with that amount. Start has to run before the start stage, because it sets
 * the hint text.
 */
using UnityEngine;

public class QuestControl_3 : MonoBehaviour {
    #region Public Vars
    public GuiManager guiMng;
    /// <summary>
    /// Fixed marker handed to QuestManager. Unlike the monster's spawn position, it is the same on
    /// every run.
    /// </summary>
    public Transform questPoint;
    public QuestManager questMng;
    /// <summary>
    /// Controller of the monster. The start stage calls its Start directly, after the monster has
    /// been placed.
    /// </summary>
    public EnemyControl enemyCtrl;

    /// <summary>
    /// The monster object. It is positioned and then activated on each start stage.
    /// </summary>
    public GameObject questObject;

    /// <summary>
    /// Object moved onto hidePoint when the quest starts. This class overwrites its position and
    /// never moves it back.
    /// </summary>
    public Transform hideObject;
    public Transform hidePoint;

    /// <summary>
    /// Candidate monster spawns. The array needs at least one entry, or the random index 0 is out
    /// of range and throws.
    /// </summary>
    public Transform[] ResPoints;
    #endregion

    #region Hide Vars
    /// <summary>
    /// Chosen once in Start from the En or Ru text. It stays null for any other language.
    /// </summary>
    private string curHelper;
    private int questState;
    private int randIndex;
    #endregion

    #region Default Vars
    public string helperEn = string.Empty;
    public string helperRu = string.Empty;
    /// <summary>
    /// Reward passed to QuestManager at the final stage and written into the dialogue. For example,
    /// 150 shows as "150 EC".
    /// </summary>
    public int priseSum = 150;
    #endregion

    #region Init
    /// <summary>
    /// The hint language is fixed here, while the dialogue below re-checks the language on every
    /// call.
    /// </summary>
    void Start()
    {
        //Define helpers text
        if (guiMng.curLanguage == CurLanguage.En) {
            curHelper = helperEn;
        } else if (guiMng.curLanguage == CurLanguage.Ru) {
            curHelper = helperRu;
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Only the exact strings QuestStart and QuestFinal do anything. Every other value is ignored.
    /// </summary>
    void QuestNextSteep(string curStatus)
    {
        if (curStatus == "QuestStart")
        {
            guiMng.chiefInfo.color = Color.grey;

            // The hint text is assigned before the helper panel is enabled, so the panel never
            // opens showing the previous quest's hint.
            questMng.questHelp.text = curHelper;
            questMng.questHelper.SetActive(true);

            if (guiMng.curLanguage == CurLanguage.En)
            {
                guiMng.chiefInfo.text = "<color=#FF8000FF>МIHALICH:</color>\nThank God you are here! Just in time! Listen carefully.\nFrom the swamps of the taiga, a creature came out, " +
                    "it's near\nour base. Judging by the claws and fangs it's a dangerous\nthing. Now it's hanging near our base, " +
                    "it can smell us. How\ncould you not see it? Good for you! We barricadeded\nin here, we can't even go upstairs.\nWe thught to wait, " +
                    "but the motherfucker won't leave.\n<color=green>PLAYER;:</color>\nWe must think what to do with it.\nYeah I was lucky not to find it. I wouldn't\nlike to face him unprepared.\n" +
                    "<color=#FF8000FF>МIHALICH:</color>\nWhile we are in there is no danger, it's a resistant house,\nbut i'm not shure that the walls will stand if that thing\n" +
                    "starts to crush them. This can not last long, our work is\ncompletely bolcked. This creature is hungry and it won't \nleave easily.\n<color=green>PLAYER:</color>\n" +
                    "What could we do? We can't kill it from the inside\n<color=#FF8000FF>MIHALICH:</color>\nOk the plan is this: someone must risk and go to kill\nthe beast. And I guess you figured out that it would be you.\n" +
                    "You must take that creature away from the base and\nfinish it. You can rather shoot him, or lure him into the\nplasma shredder. I know it's dangerous,but we can't do\nanythinng about it. The reward will be huge.\n" +
                    "<color=green>PLAYER:</color>\nOk, got you.\nI'll try to get him away from the base and finish it. If\nanything happends, I'll die as a hero, as an honest man.";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                guiMng.chiefInfo.text = "<color=#FF8000FF>МИХАЛЫЧ:</color>\nХорошо что ты здесь! Очень вовремя! Слушай меня внимательно.\n" +
                    "Из тайги, с болот, к нашей базе вышло страшное существо.\nСудя по когтям и клыкам штука довольна опасная. Сейчас оно\n" +
                    "кружится где то вокруг базы, добычу видно вынюхивает. И как ты\nмимо нее проскочил? Счастливчик! Мы тут забарикадировались\nизнутри, носа высунуть не можем наружу, даже до ветру не\n" +
                    "сходить. Думали переждать, но оно зараза, никак не уходит.\nА тут-как назло еще и охранник ушел на дальний пост...\n" +
                    "<color=green>ИГРОК:</color>\nПридется разбираться.\nДа, повезло мне с ним разминуться. Не хотелось\n" +
                    "бы этому существу в лапы попасть.\n<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                    "Пока нам ничего не угрожает, домишко крепкий, но я не уверен\nчто стены выдержат-если эта тварь их начнет крушить. Так долго\n" +
                    "продолжатся не может, наша деятельность полностью заблокирована.\nЭто существо видимо голодное и просто так отсюда не уйдет.\n" +
                    "<color=green>ИГРОК:</color>\nЧто же делать? Изнутри ее никак не достать...\n<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                    "Ладно, слушай, вобщем план такой. Одному из нас придется рискнуть\nи выйти наружу. Сделать это придется, как ты сам понимаеш-тебе.\nНеобходимо увести это существо подальше от базы и попытаться его\nуничтожить. " +
                    "Либо пристрелить, либо заманить его в плазморез.\nПлан рисковый, но ничего не поделать, отблагодарю по королевски.\n" +
                    "<color=green>ИГРОК:</color>\nХорошо, справлюсь.\nПостараюсь увести его от базы и прикончить. Если что\nне поминайте лихом, погибну геройски, как честный человек.";
            }

            // Hides the next control and shows the close control, so the briefing can only be
            // closed.
            guiMng.chiefNext.SetActive(false);
            guiMng.closeChief.SetActive(true);

            // Random.Range with integers excludes the upper bound. With 5 spawns, randIndex is 0
            // to 4.
            randIndex = Random.Range(0, ResPoints.Length);
            // Clears the hidden object out of the way by moving it onto hidePoint before the
            // monster appears.
            hideObject.position = hidePoint.position;

            // The position is set before SetActive, so the monster is enabled already standing at
            // its chosen spawn.
            questObject.transform.position=ResPoints[randIndex].position;
            questObject.SetActive(true);
            // QuestManager tracks the fixed marker, not the moving monster.
            questMng.questPoint = questPoint;

            // Called by hand after positioning and activation, rather than left to Unity's
            // automatic Start call. This way the controller begins from the monster's new spawn on
            // every quest start.
            enemyCtrl.Start();
        }
        // Check the Quest
        else if (curStatus == "QuestFinal")
        {
            // Reward and status go to QuestManager first. The status stored is the literal
            // QuestFinal passed in.
            questMng.curQuestPrise = priseSum;
            questMng.questStatus = curStatus;

            // Resets the dialogue colour before writing, so the colour tags inside the text show
            // against grey.
            guiMng.chiefInfo.color = Color.grey;

            if (guiMng.curLanguage == CurLanguage.En)
            {
                // priseSum is read at call time, so the printed amount equals the reward just
                // stored.
                guiMng.chiefInfo.text = "<color=#FF8000FF>МIHALICH:</color>\nSo, you're alive? Well thank god! Dangeorus creatures live\nhere. " +
                    "I think they multiply here, under the ground, these\nuninvited guests. But we must get used to it. Because, as\na researcher, there are many secrets here, this place has\ntoo much mysteries.\n" +
                    "<color=green>PLAYER:</color>\nYeah,still alive as you can see, it's not the worse that\nhappened to me. I see, most people don't survive here.\n" +
                    "<color=#FF8000FF>МIHALICH:</color>\nIf there only were some...\n<color=green>PLAYER:</color>\nWhat's wrong with this place? Monsters, strange plants,\n" +
                    "glowing balls? Can you even go to shit without being eaten\nfrom an alien? wouldn't it  be better if the world knows\nwhat's happening here ?\n" +
                    "<color=#FF8000FF>MIHALICH:</color>\nIf you value your life, shut up.\nYou will understand with time!\n\n" +
                    "<color=#FFC880FF>Added to your money: " + priseSum.ToString() + " EC</color>\n\n" +
                    "<color=green>PLAYER:</color>\nThanks. But I want to know more\nabout this hell of a place. I think I'm going to rest.\nOh, I took a skin example of the beast.\nI'm going to give it to the supply chief. Not free\nof course. Call me for another assignment.";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                guiMng.chiefInfo.text = "<color=#FF8000FF>МИХАЛЫЧ:</color>\nНу как, жив? Ну слава богу!\n" +
                    "<color=green>ИГРОК:</color>\nДа жив-жив, не из таких передряг целым выходил. Я вижу,\nчто случайный человек тут и не выживет.\n<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                    "Случайные люди тут ни к чему...Опасные твари тут обитают.\nДумаю плодят их тут, под землей, эти незванные гости.\n" +
                    "Но приходится мирится. Потому, как для исследователя,\nтут много тайн сокрыто, много загадок скрывает эта земля.\n" +
                    "<color=green>ИГРОК:</color>\nА что тут вообще происходит, монстры, растительность странная,\nшары светящиеся? Может следует мировой общественности\nсообщить?\n" +
                    "<color=#FF8000FF>МИХАЛЫЧ:</color>\nЕсли жизнь тебе дорога, помалкивай. Со временем поймешь!\n\n" +
                    "<color=#FFC880FF>К вашим деньгам добавлено: " + priseSum.ToString() + " EC</color>\n\n" +
                    "<color=green>ИГРОК:</color>\nСпасибо за вознаграждение. Но хотелось бы больше узнать\n" +
                    "об этой местности. Пойду отдыхать, да в себя приду.\nДа, кстати я там с этого существа образец кожи\nсрезал. Пойду заодно сдам нашему завхозу. Не бесплатно\n" +
                    "разумеется. Давай, зови если что.";
            }
        }
    }
    #endregion
}
