/*
 * Drives one quest's two dialog steps in the current language, writing into the shared chief
 * dialog panel on GuiManager. QuestNextSteep receives a status string by name;
 * QuestMessager.QuestFinalized, for one, sends it "QuestFinal" through SendMessage. On
 * "QuestStart" it shows the briefing, hands over the prize item, and makes questObject the target
 * that QuestManager.Update measures distance to and points the arrow at. On "QuestFinal" it only
 * records the reward and status on QuestManager and shows the debrief. The money itself is paid
 * later by QuestManager.FinalCurrentQuest, which reads curQuestPrise. Start has to run before the
 * first "QuestStart" so that the helper text is already chosen.
 */
using UnityEngine;

public class QuestControl_8 : MonoBehaviour
{
    /// <summary>
    /// Item handed over at quest start. It is dereferenced on every QuestStart, whatever the
    /// language, because its coroutine is started there, so an unassigned reference throws at that
    /// point.
    /// </summary>
    public PicupControl priseItem;

    public GuiManager guiMng;
    public QuestManager questMng;
    public QuestMessager questMsg;
    public GameObject questObject;

    /// <summary>
    /// Quest hint text for each language; Start copies one of them into curHelper, and QuestStart
    /// puts that into QuestManager.questHelp.
    /// </summary>
    public string helperEn = string.Empty; 
    public string helperRu = string.Empty;
    /// <summary>
    /// Chosen once in Start; if the language is neither En nor Ru it stays null.
    /// </summary>
    private string curHelper;

    private int questState;
    /// <summary>
    /// Reward in EC. It is copied into QuestManager.curQuestPrise on QuestFinal and printed in both
    /// debrief texts, so the default 700 appears as "700 EC".
    /// </summary>
    public int priseSum = 700;

    /// <summary>
    /// Reads the language held on GuiManager at startup; a later language change does not update
    /// curHelper.
    /// </summary>
    void Start()
    {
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
    /// Callers reach this method through SendMessage with its name as a string, so renaming it
    /// breaks delivery without any error, because QuestMessager sends with DontRequireReceiver. Any
    /// status other than the two handled here is ignored.
    /// </summary>
    void QuestNextSteep(string curStatus)
    {
        if (curStatus == "QuestStart")
        {
            // The panel color is reset to grey before new text, so only the rich-text tags inside
            // the string give the speaker names their own colors.
            guiMng.chiefInfo.color = Color.grey;
            // The hint panel shows this quest's text until QuestMessager.QuestFinalized empties
            // and hides it on completion.
            questMng.questHelp.text = curHelper;
            questMng.questHelper.SetActive(true);
            if (guiMng.curLanguage == CurLanguage.En)
            {
                // One literal is joined from many pieces. Each piece ends in "\n" so that the
                // panel breaks lines there, and each speaker name is wrapped in a balanced color
                // tag.
                guiMng.chiefInfo.text =
                "<color=#FF8000FF>MIHALICH:</color>\n" +
                "Hey, are you ready to scout the second passage?\n" +
                "<color=green>PLAYER:</color>\n" +
                "Yeah, you know Mihalich i`m always ready.\n" +
                "Tell me everything I'm listening carefully.\n" +
                "<color=#FF8000FF>MIHALICH:</color>\n" +
                "Ok, we successfully scout the first passage.\n" +
                "Now the task is more complicated... Coordinates\n" +
                "of second passage is at the far end of swamps. You\n" +
                "know it`s dangerous. And your prize will be appropriate.\n" +
                "Come back alive.\n" +
                "<color=green>PLAYER:</color>\n" +
                "I never die.\n" +
                "<color=#FF8000FF>MIHALICH:</color>\n" +
                "Ha ha ha... Ok don`t be arrogant.\n" +
                "Go to the map and learn the way.\n" +
                "<color=green>PLAYER:</color>\n" +
                "Ok I will return with all information that you need.";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                // The Ru briefing also announces the prize item by its GameObject name, so
                // renaming that object in the scene changes the displayed text.
                guiMng.chiefInfo.text =
                "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                "Ты как всегда - вовремя. Для тебя появилось новое задание.\n" +
                "В центре проанализировали данные твоего последнего рейда.\n" +
                "Сегодня пришли результаты. Получается что следы пропавшей\n" +
                "группы нужно искать на соседних территориях. По всем признакам\n" +
                "нашей группе видимо удалось выбраться в один из соседних\n" +
                "районов. И уже там с ними что то и произошло... Сразу хочу\n" +
                "отметить что надежды найти их живыми малы... Все сроки уже\n" +
                "истекли. Но надо хотя бы понять что с ними все таки произошло.\n" +
                "<color=green>ИГРОК:</color>\n" +
                "Согласен Михалыч, я мыслю так же... Живыми мы их уже вряд ли\n" +
                "отыщем... Сочувствую. Ладно, это печально все, но что от меня\n" +
                "требуется? Что я могу для тебя сделать? Я готов на любой риск.\n" +
                "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                "Это хорошо, скрывать от тебя не буду, все что было до сих пор,\n" +
                "то была разминка. Настало время настоящего-очень опасного дела.\n" +
                "Необходимо выдвинуться в соседний район - о котором мы вообще\n" +
                "ничего не знаем и старательно его прочесать. Нужно найти любые\n" +
                "следы пропавшей группы. Будь то брошенный мусор или места их\n" +
                "стоянок. Вобщем нужно понять что с ними случилось-такая задача.\n" +
                "Что тебя будет ждать в соседнем районе я не знаю... Поэтому будь\n" +
                "готов ко всему. Подбери нужное снаряжение и необходимые припасы.\n" +
                "Рейд скорее всего будет долгий. Я в тебя верю и надеюсь на тебя.\n" +
                "<color=green>ИГРОК:</color>\n" +
                "Все понятно Михалыч. Буду как всегда-осторожен и внимателен.\n" +
                "Не волнуйся, все сделаю как надо. Раздобуду тебе всю информацию.\n" +
                "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                "Ну ступай с Богом, ни пуха тебе ни пера. Будем тебя ждать.\n" +
                "Да! вот тебе в дорогу новый препарат, очень крутая штука.\n\n" +
                "<color=#FFC880FF>В ваш рюкзак добавлен предмет: " + priseItem.name + "</color>\n\n" +
                "Себе берег... тебе оно нужнее, возможно она тебе жизнь сохранит.\n" +
                "Постарайся там сильно не задерживаться и узнать что произошло.";
            }
            // Only the close button is left, so the briefing ends on this page.
            guiMng.chiefNext.SetActive(false);
            guiMng.closeChief.SetActive(true);
            // The coroutine is started by name on the item's own component. It therefore runs
            // under that item's lifetime, and a misspelled name is not caught by the compiler.
            priseItem.StartCoroutine("Picuped");
            // QuestManager.Update starts drawing the distance readout and the arrow as soon as
            // questPoint is non-null.
            questMng.questPoint = questObject.transform;
            // The target object is switched on after the point is set.
            questObject.SetActive(true);
        }
        else if (curStatus == "QuestFinal")
        {
            // Stored for QuestManager.FinalCurrentQuest, which pays curQuestPrise through
            // RecalculatePlayerMoney.
            questMng.curQuestPrise = priseSum;
            // questStatus becomes "QuestFinal". QuestManager.OpenQuestDialog has a branch for
            // "QuestNone" and "QuestStart" only, so it shows nothing for this status.
            questMng.questStatus = curStatus;

            // Unlike QuestStart, this branch changes no buttons; chiefNext and closeChief keep
            // whatever state they had.
            guiMng.chiefInfo.color = Color.grey;
            if (guiMng.curLanguage == CurLanguage.En)
            {
                // The reward line is built from priseSum at call time, so the shown amount matches
                // the curQuestPrise set above.
                guiMng.chiefInfo.text =
                "<color=green>PLAYER:</color>\n" +
                "Hey, Mihalich ! You missed me ?\n" +
                "I have good news. That was hard but I did it.\n" +
                "There was a lot of monsters but I have found the passage\n" +
                "without problems. And I see some human traces, but it`s\n" +
                "old and I don`t know if it`s your lost squad.\n" +
                "<color=#FF8000FF>MIHALICH:</color>\n" +
                "Your alive - well!\n" +
                "You saw the traces...\n" +
                "I don`t think our guys these traces.\n" +
                "So good work. As usual, take your award.\n\n" +
                "<color=#FFC880FF>Added to your money: " + priseSum.ToString() + " EC</color>\n\n" +
                "<color=green>PLAYER:</color>\n" +
                "Thank you, Mihalich! Now I need a rest...\n" +
                "When you have another task just call me.";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                // The Ru debrief ends with the same reward line built from priseSum.
                guiMng.chiefInfo.text =
                "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                "Ну как сходил? Я уже не спрашиваю тебя, жив ли, здоров ли.\n" +
                "Это все равно что у талисмана спрашивать-счастливый ли он...\n" +
                "<color=green>ИГРОК:</color>\n" +
                "Приветствую Михалыч. Сходил нормально, работа выполнена.\n" +
                "Нашел я следы пропавшей группы, обследовал два лагеря, которые\n" +
                "они разбивали на ночлег. Осмотрел все места по их маршруту.\n" +
                "Мое расследование закончено и новости у меня - для тебя\n" +
                "не радостные... Группа действительно обнаружила проход и вышла\n" +
                "в соседний район. Они углубились достаточно глубоко. Первый\n" +
                "лагерь я нашел по карте в левой части области, группа\n" +
                "останавливалась на ночлег. Затем переночевав, утром они\n" +
                "продолжили исследовать местность и переместились в правую\n" +
                "часть области. Где и разбили очередной лагерь, решив\n" +
                "заночевать на следующую ночь. Судя по всему эта ночь стала\n" +
                "для них последней... Очевидно что ночью на них неожиданно\n" +
                "напали мутанты... Вокруг палаток много кровавых пятен...\n" +
                "Трупов или фрагментов тел я не обнаружил... Их попросту\n" +
                "заживо сожрали... Все имущество разорвано и переломано.\n" +
                "Мда... никому такой смерти не пожелаешь... У меня все.\n" +
                "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                "Ну что же... каждому на роду написана своя судьба, и от\n" +
                "нее никуда не уйдешь. Почтим минутой молчания гибель\n" +
                "наших коллег. Они положили свои жизни на алтарь науки...\n" +
                "<color=green>ИГРОК:</color>\n" +
                "Что будем делать дальше Михалыч ?\n" +
                "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                "Что дальше? А ничего... ничего дальше. Экспедиция закончена.\n" +
                "Будем сворачиватся и собирать вещи потихоньку. Из центра\n" +
                "сегодня сообщили, скоро за нами прилетит вертолет. Ладно,\n" +
                "позже об этом поговорим. А сейчас мне надо побыть одному...\n\n" +
                "<color=#FFC880FF>К вашим деньгам добавлено: " + priseSum.ToString() + " EC</color>";
            }
        }
    }

}
