/*
 * Runs the briefing and debrief of a collect-anything quest. QuestNextSteep, called by name
 * through SendMessage, writes the chief dialog on GuiManager in the chosen language. On
 * "QuestStart" it shows the hint and points QuestManager.questPoint at questObject. It also
 * switches on questObject and every entry of otherObjects, so several findable objects appear at
 * once. On "QuestFinal", which QuestMessager.QuestFinalized sends once the current quest
 * completes, it records priseSum and the status on QuestManager and shows the closing text; the
 * money moves later, in QuestManager.FinalCurrentQuest.
 */
using UnityEngine;

public class QuestControl_9 : MonoBehaviour
{
    public GuiManager guiMng;
    public QuestManager questMng;
    public QuestMessager questMsg;
    public GameObject questObject;
    /// <summary>
    /// Extra objects enabled together with questObject at quest start. Only questObject becomes the
    /// navigation target, so these get no arrow or distance readout.
    /// </summary>
    public GameObject[] otherObjects;

    /// <summary>
    /// Hint text for each language, copied into curHelper by Start.
    /// </summary>
    public string helperEn = string.Empty; 
    public string helperRu = string.Empty;
    /// <summary>
    /// Stays null when the language is neither En nor Ru, in which case QuestStart writes null into
    /// the hint text.
    /// </summary>
    private string curHelper;

    private int questState;
    private int randObject;
    private int randPoint;

    /// <summary>
    /// Reward in EC, 150 by default. It is shown as "150 EC" in the En debrief and copied into
    /// QuestManager.curQuestPrise.
    /// </summary>
    public int priseSum = 150;

    /// <summary>
    /// Reads GuiManager.curLanguage once; a later language switch keeps the old helper text until
    /// the component starts again.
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
    /// Called with a status string, and only "QuestStart" and "QuestFinal" do anything. Callers
    /// name this method as a string, so it must keep its name.
    /// </summary>
    void QuestNextSteep(string curStatus)
    {
        if (curStatus == "QuestStart")
        {
            // Grey resets the base color, so the rich-text tags in the string alone color the
            // speaker names.
            guiMng.chiefInfo.color = Color.grey;
            // The hint goes onto QuestManager's helper panel; QuestMessager.QuestFinalized empties
            // and hides it when this quest ends.
            questMng.questHelp.text = curHelper;
            questMng.questHelper.SetActive(true);

            // Only En and Ru are handled. With another language the panel keeps its previous text,
            // while the buttons and objects below are still switched.
            if (guiMng.curLanguage == CurLanguage.En)
            {
                // Literal pieces joined with "+". Each piece ends in "\n" so the panel breaks
                // lines where the pieces end, and the color tags stay balanced per speaker.
                guiMng.chiefInfo.text =
                "<color=#FF8000FF>MIHALICH:</color>\n" +
                "Tell me tramp, you want another assignment?(with humor).\n" +
                "Look here then. Today I was speacking with the heads of the\n" +
                "center. We need to deliver immediately some secret samples.\n" +
                "There are no descriptions. Our leaders\n" +
                "are interested why nothing is delivered in this days.\n" +
                "Everything we find, strange and inexplicable, is necesarry\n" +
                "to wrap it up safely and with a chopper, sending it to\n" +
                "the big world.\n" +
                "<color=green>PLAYER:</color>\n" +
                "Ah, as always... Go there: don't know where, find that:\n" +
                "do not know what... Where do I have to look for it?\n" +
                "How does it look like? What do I have to find?\n" +
                "<color=#FF8000FF>МIHALICH:</color>\n" +
                "Everything you find take it here. Any sample will be\n" +
                "perfect. As they explained me, testings are going fast.\n" +
                "And they always need samples. For where to find them, just\n" +
                "go around the base, look around, check under your feet.\n" +
                "certainly understand it's it, When you find it.\n" +
                "Don't go too far... Might be dangeorus. Based on this\n" +
                "information it must not be too far from here. Just bring\n" +
                "here everything you can, we shall clear it\n" +
                "out when you come back.\n" +
                "<color=green>PLAYER:</color>\n" +
                "Ok then... I got it... I'm going...";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                // The Ru briefing is a separate literal, so edits to the En text above do not
                // reach it.
                guiMng.chiefInfo.text =
                "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                "Ааа пришел бродяга! Ну как ты? Мы вот уже на чемоданах\n" +
                "сидим... Ждем транспорт, скоро за нами вертолет прилетит.\n" +
                "Отозвали нас, теперь это дело уже не в нашей компетенции.\n" +
                "Район передали военному ведомству, теперь ситуацию им\n" +
                "здесь разруливать. Область для посторонних уже закрыли и\n" +
                "засекретили. Видимо будут делать зачистку... Самое то...\n" +
                "<color=green>ИГРОК:</color>\n" +
                "Да Михалыч... дела серьезные начались... Вот я попал...\n" +
                "Что мне теперь делать? С вами не могу - обратно посадят.\n" +
                "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                "Не унывай бродяга, ты тут к местности притерся, изучил ее.\n" +
                "Теперь ты здесь на вес золота, не пропадешь. Скоро сюда\n" +
                "вояки нагрянут, я буду рекомендовать тебя как нужного спеца.\n" +
                "Узнаю кто здесь будет командовать и ему передам твои данные.\n" +
                "Не волнуйся, у меня есть хорошие связи, лишних вопросов тебе \n" +
                "задавать никто не будет. Наймешься к ним проводником и будешь\n" +
                "выполнять всю грязную работу, тебе ведь не привыкать - хех.\n" +
                "<color=green>ИГРОК:</color>\n" +
                "А когда их ждать то примерно? А то я ведь тут без харчей и\n" +
                "снаряжения загнусь скоро... Да и хабар некому скидывать...\n" +
                "<color=#FF8000FF>МИХАЛЫЧ:</color>\n" +
                "Точно не могу сказать когда, но знаю что скоро - на днях.\n" +
                "Ты пока вот что сделай... Тут неподалеку в соседнем районе\n" +
                "есть заброшенный хутор. Туда каждый сезон Сергеич приезжает.\n" +
                "Это мой старый друг, он бывший преподаватель химии-профессор.\n" +
                "Сейчас он вышел на пенсию и изучает лекарственные травы.\n" +
                "Аккурат в этих местах и сейчас как раз самый сезон. Разыщи\n" +
                "его, скажи что ты от меня. Он тебя приютит, подмогнешь ему\n" +
                "в его научных изысканиях, а там глядишь и вояки прибудут.\n" +
                "И еще - будет у меня к тебе последняя просьба - набери нам\n" +
                "на дорожку грибов и ягод. Приеду домой - внучку порадую.\n" +
                "<color=green>ИГРОК:</color>\n" +
                "Не вопрос Михалыч - сделаю. И спасибо тебе за все. Я пошел.";
            }
            // Leaves only the close button, so the briefing is a single page.
            guiMng.chiefNext.SetActive(false);
            guiMng.closeChief.SetActive(true);
            // Becomes the target of QuestManager.Update's distance readout and arrow until
            // QuestFinalized clears it.
            questMng.questPoint = questObject.transform;
            questObject.SetActive(true);
            // Every listed object is enabled with no null check, so an unassigned entry in
            // otherObjects raises an exception here.
            foreach (GameObject go in otherObjects)
            {
                go.SetActive(true);
            }
        }
        else if (curStatus == "QuestFinal")
        {
            // The stored reward is paid later by QuestManager.FinalCurrentQuest.
            questMng.curQuestPrise = priseSum;
            // Status becomes "QuestFinal", for which QuestManager.OpenQuestDialog has no branch.
            questMng.questStatus = curStatus;

            // The debrief changes only the text and its color; the buttons keep their previous
            // state.
            guiMng.chiefInfo.color = Color.grey;
            if (guiMng.curLanguage == CurLanguage.En)
            {
                // The En debrief ends with a reward line built from priseSum when this runs.
                guiMng.chiefInfo.text =
				"<color=#FF8000FF>МIHALICH:</color>\n" +
                "So, how are we proceeding?\n" +
                "We thought you wouldn't come back...\n" +
                "<color=green>PLAYER:</color>\n" +
                "Yeah had to cross the swamps and bumps. Once I even\n" +
                "thought it was going to be the end for me... Your tasks\n" +
                "are to complicated...serched all the vicinity, Fuck that...\n" +
                "it's dangeorus here...\n" +
                "<color=#FF8000FF>MIHALICH:</color>\n" +
                "But... Have you find something?\n" +
                "<color=green>PLAYER:</color>\n" +
                "Mihalich please, let me breath!(angry). As I told you,\n" +
                "I serched everywhere in the vicinity, Walked ahed,\n" +
                "there was nothing under my feet or anywhere apart from\n" +
                "grass and stones. I thoughtthat there was nothing strange,\n" +
                "everything as always... and then I saw a strange plant...\n" +
                "literally inexplicable. There I thought that this is what\n" +
                "we are looking for! Look! Have you ever seen\n" +
                "this kind of shit?(smiling).\n" +
                "<color=#FF8000FF>МIHALICH:</color>\n" +
                "Yes, I think this is what we are looking for! We'll call\n" +
                "them Florums. I think, this is a very rare plant, people\n" +
                "will pay good money for it. Remember the places, maybe we\n" +
                "find more of this Florums. Here Is your reward for the good\n" +
                "job. Give the Florums to the supply chief for keeping it.\n\n" +
                "<color=#FFC880FF>Added to your money: " + priseSum.ToString() + " EC</color>\n\n" +
                "<color=green>PLAYER:</color>\n" +
                "Excellent! Thank you for everything! At least my work\n" +
                "was not in vain. Okay Mihalich, I must go to wash my \n" +
                "self, eat and sleep, if you need me... You know where I am";
            }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            {
                // The Ru text has no reward line, but curQuestPrise is still set above and is paid
                // the same way.
                guiMng.chiefInfo.text =
                "<color=#FF8000FF>ПИСЬМО ОТ МИХАЛЫЧА:</color>\n" +
                "Дорогой наш бродяга, ты уж извини что вот так вот не\n" +
                "попрощавшись расстались с тобой. Дело в том что не люблю\n" +
                "я все эти сентиментальности... сопли разводить, да и только.\n" +
                "Уж извини меня старика, боялся расплакаться... Я знал что\n" +
                "транспорт вот-вот прилетит и специально тебя отправил\n" +
                "подальше чтобы не прощаться и не видеть как ты остаешься... \n" +
                "Такая уж у меня натура, не поминай плохим словом. Я же тебя\n" +
                "Как сына полюбил - вот. Извини вобщем. Стар я уже в войнушки\n" +
                "играть. Это вам молодым геройство к лицу, а мне тихая\n" +
                "старость положена. Решил я отойти от дел и уделять больше\n" +
                "времени детям и внукам своим, такова вот жизнь. Ты сделай\n" +
                "как я тебе сказал при нашей последней встрече. Сергеич - он\n" +
                "хороший мужик - сам увидишь, надежный и помочь будет рад.\n" +
                "На этом хочу искренне пожелать тебе удачи в твоей нелегкой\n" +
                "судьбе. Ты главное не унывай и все у тебя будет хорошо.\n" +
                "Мы тут с Семенычем немного харчей да снаряги тебе оставили.\n" +
                "Найдешь их у себя на чердаке. Не шибко много конечно,\n" +
                "ну все что смогли, некоторое время продержишься.\n" +
                "На этом заканчиваю свое письмо, прощай брат...\n" +
                "<color=green>ИГРОК:</color>\n" +
                "Эх - эх - эх... Михалыч, михалыч... ну прощай дорогой...\n";

            }
        }
    }
}
