/*
 * Runs a two-stage fetch quest. On the start status it shows the briefing in the current language
 * and hides every candidate item. It then reveals one item chosen at random, moves it to a random
 * spawn point and points QuestManager at it. On the final status it hands the reward amount and
 * status to QuestManager and shows the closing dialogue. Start must run before the start stage,
 * because it picks the hint text that the start stage copies into the quest helper.
 */
using UnityEngine;

public class QuestControl_2 : MonoBehaviour
{
    #region Public Vars
    public GuiManager guiMng;
    public QuestManager questMng;
    public QuestMessager questMsg;
    /// <summary>
    /// Candidate quest items. The array needs at least one entry, since the start stage indexes it
    /// with a random value from 0 to Length-1 and an empty array would throw
    /// IndexOutOfRangeException.
    /// </summary>
    public GameObject[] questItems;
    /// <summary>
    /// Possible spawn positions for the chosen item. The same non-empty rule holds, because it is
    /// indexed the same way.
    /// </summary>
    public Transform[] itemsPoints;
    #endregion

    #region Hide Vars
    /// <summary>
    /// Hint text fixed once in Start. It stays null if the language is neither En nor Ru, and the
    /// helper panel then gets null text.
    /// </summary>
    private string curHelper;
    private int questState;
    private int randObject;
    private int randPoint;
    #endregion

    #region Default Vars
    /// <summary>
    /// Per-language hint texts. They default to empty, so the helper panel shows nothing unless
    /// they are filled in the Inspector.
    /// </summary>
    public string helperEn = string.Empty;
    public string helperRu = string.Empty;

    /// <summary>
    /// Reward handed to QuestManager at the final stage and printed in the closing dialogue. For
    /// example, the default 150 appears as "150 EC".
    /// </summary>
    public int priseSum = 150;
    #endregion

    #region Init
    /// <summary>
    /// The language is read only here for the hint. A later language switch still changes the
    /// dialogue, which is checked on every call, but not this hint.
    /// </summary>
    void Start()
    {
        //Defining helpers text
        if (guiMng.curLanguage == CurLanguage.En) {
            curHelper = helperEn;
        } else if (guiMng.curLanguage == CurLanguage.Ru) {
            curHelper = helperRu;
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Acts only on the exact, case-sensitive strings QuestStart and QuestFinal. Any other status,
    /// or null, falls through both branches and changes nothing.
    /// </summary>
    void QuestNextSteep(string curStatus)
    {
        if (curStatus == "QuestStart")
        {
            // Resets the dialogue colour before new text is written, so rich-text colour tags
            // inside the text stand out against grey.
            guiMng.chiefInfo.color = Color.grey;
            questMng.questHelp.text = curHelper;
            // The helper panel is enabled only after its text is assigned, so it opens already
            // showing this quest's hint.
            questMng.questHelper.SetActive(true);

            if (guiMng.curLanguage == CurLanguage.En)
            {
                guiMng.chiefInfo.text = "<color=#FF8000FF>MIHALICH:</color>\n" +
                    "Tell me tramp, ? You want another assignment?(with humor).\nLook here then. Today I was speacking with the heads of the\ncenter. " +
                    "We need to deliver immediately some secret samples.\nThere are no descriptions. Our leaders\nare interested why nothing is delivered in this days.\n" +
                    "Everything we find, strange and inexplicable, is necesarry\nto wrap it up safely and with a chopper, sending it to\nthe big world.\n" +
                    "<color=green>PLAYER:</color>\nAh, as always... Go there: don't know where, find that:\ndo not know what... " +
                    "Where do I have to look for it?\nHow does it look like? What do I have to find?\n" +
                    "<color=#FF8000FF>МIHALICH:</color>\nEverything you find take it here. Any sample will be\nperfect. As they explained me, testings are going fast.\nAnd they always need samples. " +
                    "For where to find them, just\ngo around the base, look around, check under your feet.\ncertainly understand it's it, When you find it.\nDon't go too far... " +
                    "Might be dangeorus. Based on this\ninformation it must not be too far from here. Just bring\nhere everything you can, we shall clear it\nout when you come back.\n" +
                    "<color=green>PLAYER:</color>\nOk then... I got it... I'm going...";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                guiMng.chiefInfo.text = "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                    "Ну что бродяга, говориш застоялся без дела? Говориш задания\nтебе подавай?(с усмешкой). Ну тогда слушай сюда. Сегодня\nобщался с начальством из центра. Нужно срочно доставить\n" +
                    "несколько секретных образцов.\nОписания или примет к сожалению нет. Сверху\nинтересуются- почему долго ничего не поступало.\nВсе что найдем, странного и необьяснимого, необходимо\n" +
                    "надежно упаковать и очередным вертолетом, срочно отправить\nна большую землю.\n<color=green>ИГРОК:</color>\nАга, как всегда... пойди туда-не знаю куда, найди то-не знаю\n" +
                    "что... Где примерно искать? Как оно выглядет то? Что искать?\n<color=#FF8000FF>МИХАЛЫЧ:</color>\nВсе, что найдешь -неси. Их интересуют любые образцы.\n" +
                    "Вообщем, как мне обьяснили, активно идут испытания\nи им постоянно нужны образцы. По поводу где искать-просто поброди\nвокруг базы, поищи, под ноги внимательно смотри. А вот что,\n" +
                    "искать-это ты уже сам наверно поймешь, когда найдешь.\nОсобо далеко не уходи-опасно. Судя по информации должно быть\nгде-то в нашем районе, в окрестностях нашей базы. Вобщем тащи\n" +
                    "сюда все что найдешь, тут на месте разберемся.\n<color=green>ИГРОК:</color>\nНу ладно... задача понятна... тогда я пошел...(растерянно).";
            }

            // Hides the next control and shows the close control, leaving closing as the only way
            // out of the briefing.
            guiMng.chiefNext.SetActive(false);
            guiMng.closeChief.SetActive(true);
            // Every candidate is deactivated first, so only the one picked below is active, even
            // if an earlier run left a different item visible.
            foreach (GameObject qItems in questItems)
            {
                qItems.SetActive(false);
            }
            // The integer overload of Random.Range excludes its upper bound. With 3 items it
            // returns 0, 1 or 2, which keeps the index in range.
            randObject = Random.Range(0, questItems.Length);

            questItems[randObject].SetActive(true);
            // The spawn point is drawn independently of the item, so any item can land at any
            // point. For example, 3 items and 4 points give 12 possible outcomes.
            randPoint = Random.Range(0, itemsPoints.Length);
            questItems[randObject].transform.position = itemsPoints[randPoint].position;

            // QuestManager gets the item's own transform rather than the spawn point, so it tracks
            // the item itself.
            questMng.questPoint = questItems[randObject].transform;
        }
        // Final of Quest
        else if (curStatus == "QuestFinal")
        {
            // Reward and status are stored before the text is built. The status written is the
            // incoming string, which is always QuestFinal here.
            questMng.curQuestPrise = priseSum;
            questMng.questStatus = curStatus;

            guiMng.chiefInfo.color = Color.grey;

            if (guiMng.curLanguage == CurLanguage.En)
            {
                // priseSum is read when the text is built, so the amount shown matches the value
                // just passed to QuestManager.
                guiMng.chiefInfo.text = "<color=#FF8000FF>МIHALICH:</color>\nSo, how are we proceeding?\nWe thought you wouldn't come back...\n" +
                    "<color=green>PLAYER:</color>\nYeah had to cross the swamps and bumps. Once I even\nthought it was going to be the end for me... Your tasks\n" +
                    "are to complicated...serched all the vicinity, Fuck that...\nit's dangeorus here...\n<color=#FF8000FF>MIHALICH:</color>\n" +
                    "But... Have you find something?\n<color=green>PLAYER:</color>\nMihalich please, let me breath!(angry). As I told you,\nI serched everywhere in the vicinity, Walked ahed," +
                    "\nthere was nothing under my feet or anywhere apart from\ngrass and stones. I thoughtthat there was nothing strange,\neverything as always... and then I saw a strange plant...\n" +
                    "literally inexplicable. There I thought that this is what\nwe are looking for! Look! Have you ever seen\nthis kind of shit?(smiling).\n" +
                    "<color=#FF8000FF>МIHALICH:</color>\nYes, I think this is what we are looking for! We'll call\nthem Florums. I think, this is a very rare plant, people\n" +
                    "will pay good money for it. Remember the places, maybe we\nfind more of this Florums. Here Is your reward for the good\njob. Give the Florums to the supply chief for keeping it.\n\n" +
                    "<color=#FFC880FF>Added to your money: " + priseSum.ToString() + " EC</color>\n\n" +
                    "<color=green>PLAYER:</color>\nExcellent! Thank you for everything! At least my work\nwas not in vain. Okay Mihalich, I must go to wash my \n" +
                    "self, eat and sleep, if you need me... You know where I am";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                guiMng.chiefInfo.text = "<color=#FF8000FF>МИХАЛЫЧ:</color>\nНу как успехи?\nМы уже опасаться начали, не случилось ли чего лихого...\n" +
                    "<color=green>ИГРОК:</color>\nДа уж пришлось помотаться по кочкам и болотам. Даже разок\nтак застрял в трясине-думал уже не выберусь...\n" +
                    "Задачи ставишь-непонятные...Всю округу облазил, е..мать\nОпасно тут...\n<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                    "Ну и как? Нашел что нибудь?\n" +
                    "<color=green>ИГРОК:</color>\nДа погоди ты Михалыч, дай отдышаться то!(сердито).\n" +
                    "Вобщем как и говорил-облазил я всю округу, ходил-под ноги\nсебе все смотрел. Кроме камушков да травы ничего не замечал.\n" +
                    "Ну думаю нет ничего странного, все обычное-привычное...\nИ тут смотрю,  растение странное... Вообще\n" +
                    "непонятно, что и непонятно откуда. Сразу понял-оно! Оно самое!\nВот смотри, ты такое вообще когда нибудь видел?(улыбаясь).\n" +
                    "<color=#FF8000FF>МИХАЛЫЧ:</color>\nДа, судя по всему самое то! Мы называем это-Флорумы.\nЯ думаю, что на болоте есть споры этой внеземной растительности.\nЗапоминай места, может еще пригодится.\n" +
                    "Забирай свои заслуженные премиальные. Обьект сдашь завхозу\nна хранение, у него же и свои кровные-экспедиционные получишь.\n\n" +
                    "<color=#FFC880FF>К вашим деньгам добавлено: " + priseSum.ToString() + " EC</color>\n\n" +
                    "<color=green>ИГРОК:</color>\nОтлично! За премию и трудовые тебе Михалыч-огромное спасибо!\n" +
                    "Не зря я сегодня намучался. Ну все Михалыч, бывай, надо пойти\nхорошенько помытся, поесть и передохнуть, если что-вызывай.";
            }
        }
    }
    #endregion
}
