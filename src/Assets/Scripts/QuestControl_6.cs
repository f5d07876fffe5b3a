/*
 * Runs a reconnaissance quest in two stages picked by a status string. On start, it shows a
 * localized briefing in the chief dialogue panel, displays a helper hint, points the quest manager
 * at a fixed target transform and activates the quest object. On finish, it stores the prize and
 * the status on the quest manager and shows a localized report that prints the prize amount. The
 * hint is chosen once in Start from the GUI manager's language, whereas the dialogue language is
 * checked on every QuestNextSteep call. Shared state lives on the GUI manager (panel text, colour,
 * buttons) and on the quest manager (helper widget, target point, prize, status).
 */
using UnityEngine;

public class QuestControl_6 : MonoBehaviour {

    public GuiManager guiMng;

    /// <summary>
    /// Hint texts for the two supported languages, set in the Inspector; Start copies only the one
    /// matching the current language.
    /// </summary>
    public string helperEn = string.Empty;
    public string helperRu = string.Empty;

    public QuestManager questMng;
    public QuestMessager questMsg;
    /// <summary>
    /// Fixed target set in the Inspector; QuestStart passes it to the quest manager unchanged, so
    /// every start points at the same place.
    /// </summary>
    public Transform questPoint;
    public GameObject questObject;

    /// <summary>
    /// Hint chosen in Start; it stays null when the language is neither En nor Ru, and that null is
    /// then written into the helper text.
    /// </summary>
    private string curHelper;
    private int questState;

    /// <summary>
    /// Reward amount, replaced by the Inspector value when one is set; it is both stored on the
    /// quest manager and printed in the final dialogue.
    /// </summary>
    public int priseSum = 600;

    // Use this for initialization
    void Start()
    {

        // The language is read only here, so a later language change leaves the hint as it was,
        // while the dialogue below follows the current setting.
        if (guiMng.curLanguage == CurLanguage.En)
        {
            curHelper = helperEn;
        }
        else if (guiMng.curLanguage == CurLanguage.Ru)
        {
            curHelper = helperRu;
        }

    }

    /// <summary>
    /// Handles only the exact strings QuestStart and QuestFinal; any other value, null included,
    /// matches neither branch and leaves all state unchanged. It relies on Start having run first
    /// so that curHelper is set.
    /// </summary>
    private void QuestNextSteep(string curStatus)
    {
        if (curStatus == "QuestStart")
        {
            // The panel text is greyed before its content is replaced; this class never restores
            // the colour.
            guiMng.chiefInfo.color = Color.grey;

            // The hint text is written before the helper becomes active, so the widget shows the
            // new hint from its first frame.
            questMng.questHelp.text = curHelper;
            questMng.questHelper.SetActive(true);

            // Dialogue exists only for En and Ru; with any other language, chiefInfo.text keeps
            // its previous content.
            if (guiMng.curLanguage == CurLanguage.En)
            {

                // Speaker names are wrapped in Unity rich-text color tags, which render as colours
                // only when rich text is enabled on chiefInfo.
                guiMng.chiefInfo.text = "<color=#FF8000FF>MIHALICH:</color>\n"+
                                        "Thank god you are here! Good, just in time. I have a very\n"+
                                        "important task for you. You must do a recognition. I hope\n"+
                                        "you know how to orientate in this place now. We thought\n"+
                                        "that we lived in a closed area, surrounded by swamp. But\n"+
                                        "today we got a good news from the info Center. From the\n"+
                                        "fotos made by the satellite we found two passages in the\n"+
                                        "near area. This means, that our disappeard group, that we\n"+
                                        "couldn't  find on our quadrant, they might have gone fether\n"+
                                        "than we thought. Your task: go in one of the two passages\n"+
                                        "and check if you can go there walking. I gave you the estimeted\n"+
                                        "coordinates on the map (it's hanging on the wall near the door)\n"+
                                        "it's marked with a red marker. unfortunately I can't let you map,\n"+
                                        "we оnly have one. Just go in front of the map and try to remember\n"+
                                        "the locations. I think you can make it. You say you are always\n"+
                                        "ready heh. Just remember to visit the nearest passage first. If\n"+
                                        "you manage to reach the close location, don't go too far...\n"+
                                        "We don't know what may happen, I'm almost sure it's a dangerous\n"+
                                        "place. Your task is to scout the road, come back and report\n"+
                                        "everything. Did you get my point?\n"+
                                        "<color=green>PLAYER:</color>\n"+
                                        "Yes I got it, do you think i'm a sucide? How about the payment?\n"+
                                        "Will it correspond to the complexity of the job ?\n"+
                                        "<color=#FF8000FF>MIHALICH:</color>\n"+
                                        "Go already, don't worry, you know me... heh.";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {

                guiMng.chiefInfo.text = "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Пришел? Отлично, как раз вовремя. Есть для тебя срочное задание.\n" +
                                        "Придется тебе немного прогуляться на разведку. И я надеюсь\n" +
                                        "что ты уже неплохо ориентируешься по здешней местности. До сих\n" +
                                        "пор мы считали что находимся в замкнутой области - которая по\n" +
                                        "границам полностью отсечена болотами. Сегодня поступила новая\n" +
                                        "информация из центра. При анализе фотографий со спутника были\n" +
                                        "обнаружены рельефы как минимум двух сухих проходов в другие\n" +
                                        "близлежащие области. А это означает что наша пропавшая бесследно\n" +
                                        "группа, следы которой мы не смогли обнаружить в нашем квадрате -\n" +
                                        "возможно продвинулась дальше чем мы считали и вышла в одну из\n" +
                                        "внешних областей. Твоя задача - добраться до ближайшего из двух\n" +
                                        "предполагаемых проходов и проверить - можно ли там пройти в иную\n" +
                                        "область пешим ходом. Предполагаемые координаты проходов я нанес\n" +
                                        "на карту (она висит на стене возле дверей) красным маркером.\n" +
                                        "К сожалению дать тебе карту унести с собой я не могу, она у нас\n" +
                                        "одна и мы ее используем. Ты сходи к карте и хорошенько запомни\n" +
                                        "свой маршрут, идти придется по памяти. Ну думаю ты справишься.\n" +
                                        "Тебе ведь не привыкать к трудным задачам хех. Вобщем запоминай,\n" +
                                        "для начала тебе нужно проверить ближний от базы проход. Если\n" +
                                        "получится пройти в соседнюю область, ни в коем случае не заходи\n" +
                                        "туда глубоко... Мы вообще не знаем что там происходит, наверняка\n" +
                                        "это очень опасные места. Твоя задача разведать дорогу и сразу\n" +
                                        "обратно - доложить. Излишне рисковать не нужно, тебе все понятно?\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Да понятно Михалыч - понятно, что я самоубийца что ли?\n" +
                                        "А как с оплатой? Сумма соответствует сложности задачи?\n" +
                                        "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Да иди уже жмотяра, не боись - не обижу, ты меня знаешь... хех.";
            }

            // Swaps the next-page button for the close button, so the player can only close the
            // panel after this briefing.
            guiMng.chiefNext.SetActive(false);
            guiMng.closeChief.SetActive(true);
            // The target is set before the quest object is activated; this class never moves the
            // object, so it stays where the scene placed it.
            questMng.questPoint = questPoint;
            // Calling QuestStart again re-activates an already active object and rewrites the same
            // values, so a repeated call leaves the same end state.
            questObject.SetActive(true);
        }
        else if (curStatus == "QuestFinal")
        {
            // The prize is written before the status, so the quest manager holds the amount once
            // its status becomes QuestFinal.
            questMng.curQuestPrise = priseSum;
            // Only the final branch writes questStatus; starting the quest does not change the
            // manager's status.
            questMng.questStatus = curStatus;

            guiMng.chiefInfo.color = Color.grey;

            if (guiMng.curLanguage == CurLanguage.En)
            {

                // The prize line is built from priseSum at call time; with the default of 600 it
                // reads Added to your money: 600 EC, the same value just stored.
                guiMng.chiefInfo.text = "<color=#FF8000FF>MIHALICH:</color>\n" +
                                        "Oh! You're back? What a good news! I had no doubs.\n" +
                                        "<color=green>PLAYER:</color>\n" +
                                        "As always. (laughing) Did you want to get rid of me?\n" +
                                        "Sorry for disappointing you ha ha ha.\n" +
                                        "<color=#FF8000FF>MIHALICH:</color>\n" +
                                        "Don't even say that for kidding... You are like a son to me...\n" +
                                        "<color=green>PLAYER:</color>\n" +
                                        "Don't be angry Mihalich, It's my way of joking. So, this is\n"+
                                        "the report - the recognition went good! The passage exists, I\n"+
                                        "have found it. All in all it wasn't very difficult. I've got a\n"+
                                        "really impressive vision memory. The passage is narrow but dry,\n"+
                                        "you can pass without problems, without getting wet or being\n"+
                                        "eaten by a swamp worm. It's a long way, but I remeber it and I\n"+
                                        "can arrive there in a short time without problems. I don't know\n"+
                                        "how big that place is, I didn't wanted to risk. As you told me\n"+
                                        "to do. I'm ready for a big prize for investigating on that land,\n"+
                                        "I'll be in need of a good equipment, you only have to order it,\n"+
                                        "no problem.\n"+
                                        "<color=#FF8000FF>MIHALICH:</color>\n"+
                                        "You are becoming greedy for all this money... he. Oh come on, \n"+
                                        "don't look me that way, I'm able to joke too. Every work must\n"+
                                        "be rewarded. Аnd you are good in your's. I'm proud of you!\n"+
                                        "And this means that - you will be satisfied for your reward.\n"+
                                        "These are the laws of life, understand?\n\n" +
                                        "<color=#FFC880FF>Added to your money: " + priseSum.ToString() + " EC</color>\n\n" +
                                        "Ok I finished with you, now I'm really busy... Come on, give your\n"+
                                        "self a rest. When you are ready come back, we have to check the\n"+
                                        "second passage. The task will be more difficult, it's quite far\n"+
                                        "from the base, on the other and of this land.\n"+
                                        "But we'll talk later, rest.";

            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {

                // The Russian report mirrors the English one, with its prize line built from the
                // same priseSum.
                guiMng.chiefInfo.text = "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "О! Вернулся? Живой чертяка? Ну и Слава Богу! Я не сомневался.\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Ага - вернулся, а как же иначе? (весело) Избавиться от меня\n" +
                                        "хотел? Не вышло ха - ха - ха. Я живучий и настырный, так то.\n" +
                                        "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Типун тебе на язык - дурачина... Ты же мне как сын уже...\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Да ладно тебе Михалыч, шучу я так. Вобщем, докладываю -\n" +
                                        "разведка прошла успешно! Проход реально есть, нашел я его.\n" +
                                        "Впрочем это было не так уж и сложно. У меня не плохая\n" +
                                        "зрительная память. Проход узкий но абсолютно сухой, пройти\n" +
                                        "можно спокойно - не замочив ног, не опасаясь болотных червей.\n" +
                                        "Правда дорога туда сильно мудреная, но я маршрут запомнил\n" +
                                        "и пройду его легко сколько угодно раз если понадобится.\n" +
                                        "Действительно проход выводит в схожую с нашей местность.\n" +
                                        "Насколько она большая не знаю - далеко в нее не ходил пока.\n" +
                                        "Как ты и наказывал - рисковать не стал. Но за хорошую премию\n" +
                                        "готов - если надо разведать эту область в любой момент, было\n" +
                                        "бы хорошее снаряжение с собой, только прикажи, не проблема.\n" +
                                        "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Ишь какой прыткий ты стал, и до денег что то очень жадный...\n" +
                                        "Да ладно, не хмурься - и я шутить умею, всякий труд должен\n" +
                                        "вознаграждаться соответственно. А тебя нам прямо Бог послал.\n" +
                                        "Я доволен твоей работой и это главное! И это значит - что и ты\n" +
                                        "будешь доволен своей зарплатой. Такова жизнь понимаешь ли.\n\n" +
                                        "<color=#FFC880FF>К вашим деньгам добавлено: " + priseSum.ToString() + " EC</color>\n\n" +
                                        "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Хорошо, заболтался я с тобой, дел по горло... Давай, приводи себя\n" +
                                        "в порядок и хорошенько отдохни. Позже подойдешь, нужно и вторую\n" +
                                        "точку разведать. Там задачка посложнее будет, она дальше от\n" +
                                        "базы, в другом конце нашей области. Ну об этом позже, отдыхай.";
            }
        }
    }
}
