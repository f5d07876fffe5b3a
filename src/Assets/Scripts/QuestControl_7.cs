/*
 * Runs a second reconnaissance quest in two stages picked by a status string. On start, it shows a
 * localized briefing, a helper hint and a fixed target for the quest manager, and activates the
 * quest object. On finish, it stores the prize and the status on the quest manager and shows a
 * localized report with the prize amount. The hint language is fixed in Start, while the dialogue
 * language is read on each call, and all visible effects go through the shared GUI manager and
 * quest manager.
 */
using UnityEngine;

public class QuestControl_7 : MonoBehaviour {

    public GuiManager guiMng;

    public string helperEn = string.Empty;
    public string helperRu = string.Empty;

    public QuestManager questMng;
    public QuestMessager questMsg;
    /// <summary>
    /// Fixed target from the Inspector, handed unchanged to the quest manager on every start.
    /// </summary>
    public Transform questPoint;
    public GameObject questObject;

    /// <summary>
    /// Stays null if the language is neither En nor Ru, and is then written as-is into the helper
    /// text.
    /// </summary>
    private string curHelper;
    private int questState;

    /// <summary>
    /// Reward amount, replaced by the Inspector value when one is set; the same number is stored on
    /// the quest manager and printed in the report.
    /// </summary>
    public int priseSum = 700;

    // Use this for initialization
    void Start()
    {
        // Language is read once, so only the dialogue blocks below follow a later language change.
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
    /// Reacts only to the exact, case-sensitive strings QuestStart and QuestFinal; anything else
    /// changes nothing. Start must have run first for curHelper to be set.
    /// </summary>
    private void QuestNextSteep(string curStatus)
    {
        if (curStatus == "QuestStart")
        {
            // The text is greyed before being replaced; nothing here sets the colour back.
            guiMng.chiefInfo.color = Color.grey;

            // The hint is assigned before the helper is shown, so it appears with the new text.
            questMng.questHelp.text = curHelper;
            questMng.questHelper.SetActive(true);

            // With a language other than En or Ru, the panel keeps its previous text.
            if (guiMng.curLanguage == CurLanguage.En)
            {

                guiMng.chiefInfo.text = "<color=#FF8000FF>MIHALICH:</color>\n"+
                                        "Hey, are you ready to scout the second passage?\n"+
                                        "<color=green>PLAYER:</color>\n"+
                                        "Yeah, you know Mihalich i`m always ready.\n"+
                                        "Tell me everything I'm listening carefully.\n"+
                                        "<color=#FF8000FF>MIHALICH:</color>\n"+
                                        "Ok, we successfully scout the first passage.\n"+
                                        "Now the task is more complicated... Coordinates\n"+
                                        "of second passage is at the far end of swamps. You\n"+
                                        "know it`s dangerous. And your prize will be appropriate.\n"+
                                        "Come back alive.\n"+
                                        "<color=green>PLAYER:</color>\n"+
                                        "I never die.\n"+
                                        "<color=#FF8000FF>MIHALICH:</color>\n"+
                                        "Ha ha ha... Ok don`t be arrogant.\n"+
                                        "Go to the map and learn the way.\n"+
                                        "<color=green>PLAYER:</color>\n"+
                                        "Ok I will return with all information that you need.";

            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {

                guiMng.chiefInfo.text = "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Ну как бродяга, отдохнул, оправился? Готов поработать, или как?\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Да раз уж я тут, то понятное дело готов к труду и обороне, ха.\n" +
                                        "Ты Михалыч это, не тяни кота за сапоги, давай выкладывай все по\n" +
                                        "порядку, что там и как, я весь - внимание. \n" +
                                        "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Ну хорошо торопыга, тогда слушай сюда. Первый проход мы с тобой\n" +
                                        "разведали удачно, уже что то. Но это полдела, то было поблизости.\n" +
                                        "Теперь задача немного усложняеться... координаты второго прохода\n" +
                                        "приходяться аж на другой конец нашего квадрата. Придеться переть в\n" +
                                        "другой конец области. Это не безопасно - сам понимаешь. Премия\n" +
                                        "разумееться аналогично будет поболее чем в первую ходку. Но смотри\n" +
                                        "не загнись там где нибудь... ты нам еще нужен, кхе - кхе. И данные\n" +
                                        "эти нам - сейчас позарез нужны - срочно. Есть еще надежда что наши\n" +
                                        "сотрудники все еще живы и их удасться спасти. Вся надежда на тебя,\n" +
                                        "не подкачай. Лично я в тебе теперь уверен, иначе бы не посылал.\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Михалыч, нука перечисли по пальцам, сколько раз я тебя подводил?\n" +
                                        "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Ладно, ладно, нос только не задирай высоко, а то отвалиться...\n" +
                                        "Иди уже давай к карте - учи маршрут новый. Выучи хорошенько,\n" +
                                        "смотри - потом проверю, ха - ха. Продумай со снарягой что да как.\n" +
                                        "Все, иди давай, удачи тебе. А я за тебя пальцы крестом подержу.\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Ну смотри Михалыч - держи пальцы крепче, а то убегут, ха - ха.\n" +
                                        "Вобщем я все понял, шутки в сторону, задача ясна, тронулся.";
            }

            // Only the close button remains available after this briefing.
            guiMng.chiefNext.SetActive(false);
            guiMng.closeChief.SetActive(true);
            // The target is set before activation; the object keeps its scene position.
            questMng.questPoint = questPoint;
            questObject.SetActive(true);
        }
        else if (curStatus == "QuestFinal")
        {
            // The prize is stored before the status, so the amount is in place once the status
            // reads QuestFinal.
            questMng.curQuestPrise = priseSum;
            // Only this branch changes questStatus.
            questMng.questStatus = curStatus;

            guiMng.chiefInfo.color = Color.grey;

            if (guiMng.curLanguage == CurLanguage.En)
            {

                // With the default of 700, the prize line reads Added to your money: 700 EC,
                // matching the stored value.
                guiMng.chiefInfo.text = "<color=green>PLAYER:</color>\n"+
                                        "Hey, Mihalich ! You missed me ?\n"+
                                        "I have good news. That was hard but I did it.\n"+
                                        "There was a lot of monsters but I have found the passage\n"+
                                        "without problems. And I see some human traces, but it`s\n"+
                                        "old and I don`t know if it`s your lost squad.\n"+
                                        "<color=#FF8000FF>MIHALICH:</color>\n"+
                                        "Your alive - well!\n"+
                                        "You saw the traces...\n"+
                                        "I don`t think our guys these traces.\n"+
                                        "So good work. As usual, take your award.\n\n"+
                                        "<color=#FFC880FF>Added to your money: " + priseSum.ToString() + " EC</color>\n\n" +
                                        "<color=green>PLAYER:</color>\n" +
                                        "Thank you, Mihalich! Now I need a rest...\n" +
                                        "When you have another task just call me.";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {

                // The Russian report mirrors the English one, with its prize line built from the
                // same priseSum.
                guiMng.chiefInfo.text = "<color=green>ИГРОК:</color>\n" +
                                        "Ну здорово что ли Михалыч! Как вы тут? Соскучиться успели? Кхе.\n" +
                                        "Встречайте, я вернулся с хорошими новостями. Мда... места тут\n" +
                                        "у вас не самые приятные. Твари всякие бродят по территории, уже\n" +
                                        "со счету сбился - сколько их пострелять пришлось, приставучие\n" +
                                        "гады однако... Проход есть вобщем, я без труда перебрался на\n" +
                                        "другую сторону, по суху все. Следы тоже видел не свежие... уж\n" +
                                        "не знаю ваши ли или кто посторонний ходил, уже не разобрать.\n" +
                                        "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Жив - здоров - молодец. Уж и не описать как я рад тебя снова\n" +
                                        "видеть. Следы говоришь видел... это не хорошо... нет скорее\n" +
                                        "всего не наших. Наших бы свежие были. Сам понимаешь нормальному\n" +
                                        "человеку тут на болотах - в этой глуши делать нечего... Черт те\n" +
                                        "знает кого тут носит и зачем... Вобщем надо бы повнимательнее,\n" +
                                        "да поосторожнее быть на всякий случай. Ладно, об этом позже.\n" +
                                        "Ну что молодцом, как всегда, хвалю. Вот, держи свои кровные.\n\n" +
                                        "<color=#FFC880FF>К вашим деньгам добавлено: " + priseSum.ToString() + " EC</color>\n\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Благодарю Михалыч, спасибо тебе, как раз снаряга поизносилась.\n"+
                                        "Надо бы обновиться, да провианта и медикаментов закупить.\n"+
                                        "Вобщем теперь ты обо всем в курсе. Можно снаряжать поисковую\n" +
                                        "группу. Теперь времени терять нельзя. Каждые сутки дороги.\n" +
                                        "Я буду тут по близости. Как будете готовы - сразу зовите.\n" +
                                        "Ну бывай Михалыч, я пойду - умоюсь и спать - отдыхать, устал...";
            }
        }
    }
}
