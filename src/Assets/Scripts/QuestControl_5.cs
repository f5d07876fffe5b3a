/*
 * Runs a two-stage quest picked by a status string. On start, it fills the chief dialogue panel in
 * the current language, shows a helper hint and places a note object and an item object at
 * randomly chosen spawn points. On finish, it stores the prize and the status on the quest manager
 * and shows a closing dialogue that prints the prize amount. The hint is chosen once in Start from
 * the GUI manager's language, while each dialogue block is chosen when QuestNextSteep runs. The
 * GUI manager owns the panel text, its colour and its buttons, and the quest manager owns the
 * helper widget, target point, prize and status; this component only writes into that shared
 * state.
 */
using UnityEngine;

public class QuestControl_5 : MonoBehaviour {

    public GuiManager guiMng;
    public Transform questPoint;

    /// <summary>
    /// Hint texts for the two supported languages, set in the Inspector; Start copies only one of
    /// them into curHelper.
    /// </summary>
    public string helperEn = string.Empty;
    public string helperRu = string.Empty;

    public QuestManager questMng;
    public QuestMessager questMsg;
    public GameObject questObject;
	public GameObject questItem;
	/// <summary>
	/// Candidate positions for the note object, one picked uniformly at random on quest start; the
	/// array needs at least one element or the indexing in QuestStart throws.
	/// </summary>
	public Transform[] notePoints;
	/// <summary>
	/// Candidate positions for the item, picked independently of the note; the item ends up half a
	/// unit below the chosen point.
	/// </summary>
	public Transform[] itemPoints;

    /// <summary>
    /// Hint chosen in Start; it keeps its default null if the language is neither En nor Ru, and
    /// that null is then written as-is into the helper text.
    /// </summary>
    private string curHelper;
    private int questState;

    /// <summary>
    /// Reward amount, replaced by the Inspector value when one is set. The same number goes into
    /// questMng.curQuestPrise and into the final dialogue, so the shown and stored amounts always
    /// match.
    /// </summary>
    public int priseSum = 150;

    /// <summary>
    /// Scratch index reused for both random picks in QuestStart; its value means nothing between
    /// calls.
    /// </summary>
    private int randIndex;

    // Use this for initialization
    void Start () {

        // The language is read only here, so changing guiMng.curLanguage later leaves the hint in
        // the old language, while the dialogue blocks below follow the new one.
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
    /// Acts on exactly two status strings, compared case-sensitively; any other value, null
    /// included, falls through both branches and changes nothing. Start must already have run so
    /// that curHelper holds the localized hint.
    /// </summary>
    private void QuestNextSteep(string curStatus)
    {
        if(curStatus == "QuestStart")
        {
            // The panel text colour is set to grey before the content is replaced; nothing in this
            // class sets it back.
            guiMng.chiefInfo.color = Color.grey;

            // The hint text is assigned before the helper is activated, so the widget appears with
            // the new text already in place.
            questMng.questHelp.text = curHelper;
            questMng.questHelper.SetActive(true);

            

            // Only En and Ru have dialogue here; for any other language, chiefInfo.text keeps
            // whatever it held before this call.
            if (guiMng.curLanguage == CurLanguage.En)
            {

                // Speaker labels use Unity rich-text color tags, so they show as colours only if
                // chiefInfo has rich text enabled; otherwise the tags print literally.
                guiMng.chiefInfo.text = "<color=#FF8000FF>МIHALICH:</color>\n" +
                                        "So, this is the report. We have an assignment for you, this time\n" +
                                        "it's totally safe, but profitable. Are you ready to have fun?\n" +
                                        "<color=green>PLAYER:</color>\n" +
                                        "You know me Mihalich I'm always ready, as a pioneer, hа - hа.\n" +
                                        "<color=#FF8000FF>MIHALICH:</color>\n" +
                                        "That's very good. Listen carefully.  An information says that\n" +
                                        "near this area, where we live now, there were golden mines.\n" +
                                        "Times were hot and spirited...\n" +
                                        "Many desperate people, lovers of fast profit, lived here.\n" +
                                        "<color=green>PLAYER:</color>\n" +
                                        "I don't understand... speak clearly,\n" +
                                        "where do I have to go and what do I have to do?\n" +
                                        "<color=#FF8000FF>МIHALICH:</color>\n" +
                                        "Let me finish. You don't have important tasks for now,\n" +
                                        "search a bit in the area. You may find some clues, marks,\n" +
                                        "notes...  I do not know what exactly, but something that\n " +
                                        "could help us here to find caches with gold. I think\n" +
                                        "you never have too much money. And you have a profit, you'll\n" +
                                        "give a part of the gold to me and Semionich too. Am I right?\n" +
                                        "<color=green>PLAYER:</color>\n" +
                                        "What can I say... You always have a good plan.\n" +
                                        "Well, you never have enough money and it`s not a dirty job.\n" +
                                        "<color=#FF8000FF>MIHALICH:</color>\n" +
                                        "The older, the wiser my friend. If you understood everything,\n" +
                                        "well, good luck. Earn some money for us. Just remember not to\n" +
                                        "tell anyone. You know we have to give a percentage to the\n" +
                                        "state, and it's not a small percentage. You better not speak,\n" +
                                        "in your interests. This will be, how to say it, our little\n" +
                                        "hackwork, аnd with our salary we can't afford a good living.\n" +
                                        "I could buy lots of presents for my granddaughter. You must\n" +
                                        "find a shavel and a metaldetector for this job.\n" +
                                        "You can not make it without these.\n" +
                                        "<color=green>PLAYER:</color>\n" +
                                        "Ok, now I know everything. See you soon, Mihalich.";

            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {

                guiMng.chiefInfo.text = "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Вобщем на сегодня расклад такой. Есть дело для тебя, на сей раз\n" +
                                        "абсолютно безопасное, но прибыльное. Ты как, готов развлечься?\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Эх, Михалыч-ты же знаеш, я всегда готов, как пионер, ха - ха.\n" +
                                        "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Вот и ладненько. Слушай тогда внимательно. Есть информация-что\n" +
                                        "примерно в этом месте-где мы сейчас обитаем раньше были золотые\n" +
                                        "прииски. Времена были жаркие-лихие... Страсти-мордасти короче.\n" +
                                        "Много тут отчаянных голов-любителей быстрой наживы обитало.\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Михалыч, что-то я не пойму куда ты клонишь... Говори понятнее,\n" +
                                        "куда надо идти и что надо сделать ?\n" +
                                        "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Погоди ты-горячая голова, дай закончить. Вобщем пока дел срочных\n" +
                                        "особо нет, ты сходи-порыскай по округе. Можешь найдешь какие\n" +
                                        "подсказки, метки, записки... не знаю чего конкретно, но то-что\n" +
                                        "могло бы нам помочь найти здесь схроны с золотишком. Думаю деньги\n" +
                                        "ведь лишними то не бывают. И тебе прибыль, и нам с Семенычем\n" +
                                        "долю какую отстегнешь-тоже хорошо. Верно я мыслю или как ?\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Что тут скажешь... мыслишь ты как всегда в правильном направлении.\n" +
                                        "Деньги нужны всегда и всем и работка получаеться вроде не пыльная.\n" +
                                        "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Ха, старость-мудрость дружище. Ну раз ты все понял-тогда и ступай\n" +
                                        "с богом. Удачи тебе, заработай нам деньжат. Самое главное-об этом\n" +
                                        "никому не распространяйся. Сам знаешь-по закону нужно государству\n" +
                                        "процент отстегивать не малый, в твоих же интересах помалкивать.\n" +
                                        "Это будет наша так-сказать маленькая халтурка, а то на зарплату\n" +
                                        "не сильно пошикуешь. Выгорит-прикуплю внучке подарок на именины.\n" +
                                        "Обязательно раздобудь и возьми с собой металлодетектор и лопату.\n" +
                                        "Без нужного инструмента найти и откопать схрон не получится.\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Все понял Михалыч, схожу поищу, ни пуха мне, ни пера, бывай пока.";
            }

            // Hides the next-page button and shows the close button, leaving close as the only way
            // out of the panel after this briefing.
            guiMng.chiefNext.SetActive(false);
            guiMng.closeChief.SetActive(true);
            // Random.Range with int arguments excludes the upper bound, so with three note points
            // the index is 0, 1 or 2. With an empty array it returns 0, and the indexing on the
            // next line throws.
            randIndex = Random.Range(0, notePoints.Length);
            questObject.transform.position = notePoints[randIndex].position;
            // The quest manager's target is the note object, not the item, so whatever reads
            // questPoint leads toward the note.
            questMng.questPoint = questObject.transform;
            // The object is moved before it is activated, so it first appears at the chosen point
            // rather than at its old position.
            questObject.SetActive(true);
			// A second, independent pick from a separate array; the same index as the note's can
			// come up, since the two picks do not depend on each other.
			randIndex = Random.Range(0, itemPoints.Length);
			questItem.transform.position = itemPoints[randIndex].position;
			// Lowers the item half a unit below the spawn point; a point at y = 2 puts the item at
			// y = 1.5.
			questItem.transform.position -= new Vector3(0, 0.5f, 0);
			questItem.SetActive(true);
            
            
        }
        else if(curStatus == "QuestFinal")
        {
            // The prize is stored before the status is written, so the quest manager already holds
            // the amount by the time its status reads QuestFinal.
            questMng.curQuestPrise = priseSum;
            // Only this branch writes questStatus; the start branch leaves the manager's status as
            // it was.
            questMng.questStatus = curStatus;

            guiMng.chiefInfo.color = Color.grey;

            if (guiMng.curLanguage == CurLanguage.En)
            {

                // priseSum is turned into text at call time, so with the default of 150 the prize
                // line reads ADDED TO YOUR MONEY: 150 EC, matching the value just stored.
                guiMng.chiefInfo.text = "<color=green>PLAYER:</color>\n" +
                                        "Мihalich I'm back, and I have a good news for us. The task\n" +
                                        "wasn't easy at all... I wandered thrugh the swamp for some time.\n" +
                                        "I wandered without knowing where to search. First, I was\n" +
                                        "searching for signs of hollowed, but then I thought: hell knows\n" +
                                        "how much time has past. Then I though that there might be some\n" +
                                        "cut notches on the trees, but I found nothing. Then it dawned on\n" +
                                        "me and I decided to look on the walls of the houses of the area,\n" +
                                        "if it was like that, well, it's invisible. I checked\n" +
                                        "all the rocks in the area, but no sign of a gold mine.\n" +
                                        "I checked all the maps I could find. Still nothing... I was ready\n" +
                                        "to surrender on this task. But then, right in front of our base\n" +
                                        "I saw something between the two boxes, a piece of paper.\n" +
                                        "I picked it and read it. Here it was! The sheet was torn from the\n" +
                                        "dairy of a miner. He has written very clearly where to find the\n" +
                                        "treasure, it's strange, for such a big loot!\n" +
                                        "<color=#FF8000FF>MIHALICH:</color>\n" +
                                        "What can I say, well done! You made us happy. Now my\n" +
                                        "granddaughter will recive her present! A thanks from both of us,\n" +
                                        "I'll send her a radiogram from the Big Earth, for her to wait\n" +
                                        "for what she asked me so much. This is for you!\n\n" +
                                        "<color=#FFC880FF>ADDED TO YOUR MONEY: "+priseSum.ToString()+" EC</color>\n\n" +
                                        "<color=green>МIHALICH:</color>\n" +
                                        "You can take the gold to Semionich. Give him the gold.\n" +
                                        "He'll give you your part of the money. If  you still didn't dug\n" +
                                        "it take the metal detector and the shovel,\n" +
                                        "you don't want someone to take our gold.\n" +
                                        "<color=green>PLAYER:</color>\n" +
                                        "Yes Mihalich! I got it, I', running to the mine.\n" +
                                        "Ha Ha Ha. Don't forget my part.";

            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {

                // The Russian block mirrors the English one, including the prize line built from
                // the same priseSum.
                guiMng.chiefInfo.text = "<color=green>ИГРОК:</color>\n" +
                                        "Михалыч я вернулся и есть кой-какие результаты моих поисков.\n" +
                                        "Задачку ты задал очень не простую... я долго бродил вокруг.\n" +
                                        "Все бродил и думал-а что собственно искать ? Сначала искал\n" +
                                        "следы от копания на земле но потом понял-черт знает сколько\n" +
                                        "времени могло пройти. Потом подумал может зарубки какие на\n" +
                                        "деревьях или пнях, но ничего такого тоже не обнаружил. Потом\n" +
                                        "меня осенило и я решил обследовать стены домов-вдруг кто на\n" +
                                        "них что записал незаметно для чужого глаза. На всякий случай\n" +
                                        "еще обследовал все камни в округе на предмет набитых записей\n" +
                                        "или чертежей-планов-карт. Тоже ничего... Отчаялся я было и\n" +
                                        "уже хотел бросить эту безнадежную затею. И тут прямо возле\n" +
                                        "нашей базы между ящиками-под навесом смотрю что то белеет,\n" +
                                        "какой-то клочок бумаги вроде. Поднял я его, прочитал и вот !\n" +
                                        "Оно-самое то ! Это листок вырванный из дневника старателя.\n" +
                                        "И в тексте-он очень недвусмысленно описал где он припрятал\n" +
                                        "от чужих-жадных глаз свои драгоценные, несметные сокровища !\n" +
                                        "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                                        "Ну что тут скажешь, как всегда молодцом ! Порадовал ты нас с\n" +
                                        "Семенычем. Теперь моя внучка точно получит свой подарок !\n" +
                                        "Спасибо тебе огромное от меня и моей внучки, сегодня же\n" +
                                        "отправлю ей радиограмму через большую землю, чтобы дожидалась\n" +
                                        "гостинца которого она так долго просила. Это тебе презент !\n\n" +
                                        "<color=#FFC880FF>К вашим деньгам добавлено: "+priseSum.ToString()+" EC</color>\n\n" +
                                        "Ну хорошо, если ты уже откопал схрон то неси его Семенычу\n" +
                                        "и сдай ему золото на хранение. Твою долю он тебе выдаст\n" +
                                        "деньгами. Если еще не откапывал то бери металлодетектор,\n" +
                                        "лопату и бегом откапывать, как бы нас кто не опередил.\n" +
                                        "<color=green>ИГРОК:</color>\n" +
                                        "Есть Михалыч! Приказ понял, беру ноги в руки и галопом за\n" +
                                        "нашим кладом побежал. Ха-ха-ха. С тебя магарыч, как всегда.";
            }
        }
    }
}
