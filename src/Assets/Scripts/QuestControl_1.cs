/*
 * Runs a hunting quest whose target is a single questObject. On "QuestStart" it shows the briefing
 * dialog and helper text for the current language, moves the object to a random ResPoints
 * position, registers it as the quest point, turns it on and runs its EnemyControl setup again. On
 * "QuestFinal" it passes the reward to QuestManager and shows a closing dialog that names the sum.
 * The dialog text is written into the code rather than taken from inspector arrays.
 */
using UnityEngine;

public class QuestControl_1 : MonoBehaviour{
	
	public GuiManager guiMng;
	public QuestManager questMng;
	public EnemyControl enemyCtrl;
	
	public int priseSum = 150;
	
	public string helperEn = string.Empty;
	public string helperRu = string.Empty;
	
	private string curHelper;
	
	public GameObject questObject;
	public Transform[] ResPoints;
	private int questState;
	private int randIndex;
	
	void Start()
	{
		if(guiMng.curLanguage == CurLanguage.En)
		{
			curHelper = helperEn;	
		}
		if(guiMng.curLanguage == CurLanguage.Ru)
		{
			curHelper = helperRu;		
		}
	}

	void QuestNextSteep(string curStatus)
	{
		// Any status other than the two handled here passes through with no effect.
		if(curStatus == "QuestStart")
		{
			
			// The text colour is reset to grey before the new dialog is set; rich-text colour tags
			// inside the strings tint only the speaker names and the reward line.
			guiMng.chiefInfo.color = Color.grey;
			questMng.questHelp.text = curHelper;
			questMng.questHelper.SetActive(true);
			if(guiMng.curLanguage == CurLanguage.En)
			{
				// The embedded newlines break the dialog into lines, and a colour tag marks each
				// change of speaker.
				guiMng.chiefInfo.text = "<color=#FF8000FF>MIHALICH:</color>\nListen carefully, in the last days from the warehouse began\nto disappear products. The supply chief doesn't leave me in\npeace. He says that if we don't work on this, we shall run\nout of food... We wont last long, we are going to starve.\nThat's the deal.\n<color=green>PLAYER:</color>\nOk, and what could it be?\nWe won't survive without food supplies.\n<color=#FF8000FF>MIHALICH:</color>\nI'm thinking, there might be a wild animal not far from\nour base. The supply chief said he heard some noise to\nnight... From the swamp. Go to check. Find it and kill it.\nYou will be recompensed.\n<color=green>PLAYER:</color>\nA wild animal you say... How dangerous is it?\n<color=#FF8000FF>МIHALICH:</color>\nHA HA my friend, if it were dangerous there would be three\ndead bodies: mine, yours and the supply chief's. don't worry\nit's only a wild animal that loves steeling our food.\nSo are you in?\n<color=green>PLAYER:</color>\nWell Mihalich, I have a debt with you, I'll do it. And maybe\nI'm going to find something usefull. It has been quite some\ntime since the last time they sent us something interesting,\nand you know, you never have enough money, right?\n<color=#FF8000FF>MIHALICH:</color>\nGood luck and good hunt. Oh and one more thing...\ndon't forget your weapons.";
			}
			else if(guiMng.curLanguage == CurLanguage.Ru)
			{
				guiMng.chiefInfo.text = "<color=#FF8000FF>МИХАЛЫЧ:</color>\nСлушай внимательно, в последние дни со склада стали\nпропадать продукты. Завхоз мне уже все уши прожужал.\nГоворит-что если с этим срочно не разобратся, то скоро\nнам есть нечего будет... Не дотянем мы до следующей\nпоставки, голодать будем. Такие дела.\n<color=green>ИГРОК:</color>\nПлохо дело. Остаться без продуктов нельзя.\nКто же продукты таскает? Что же это может быть?\n<color=#FF8000FF>МИХАЛЫЧ:</color>\nДумаю, что возле нашей базы тварь непонятная\nзавелась. Завхоз говорит-что этой ночью-слышал вроде\nнепонятное хрюканье со стороны болот.\nТы бы разобрался с этим. Найди и убей эту тварь.\nЗа мной не заржавеет, премию выдам.\n<color=green>ИГРОК:</color>\nТварь-говоришь... а насколько она может быть опасна?\n<color=#FF8000FF>МИХАЛЫЧ:</color>\nБыла бы опасна, тут бы уже три трупа лежало - мой, твой да\nзавхоза нашего. Зверь этот только\nпродукты и тащит, к нам не лезет. Берешся выполнить?\n<color=green>ИГРОК:</color>\nЛадно Михалыч, заметано, разберусь. Заодно может\nи чем полезным с него разживусь. Давненько с базы ничего\nпутевого не присылали, да и деньги-они лишними не бывают.\n<color=#FF8000FF>МИХАЛЫЧ:</color>\nНу с богом, удачной охоты тебе. Оружие взять не забудь.";
			}
			// The briefing has no following page, so the next control is hidden and the close
			// control is shown.
			guiMng.chiefNext.SetActive(false);
			guiMng.closeChief.SetActive(true);
			
			// With four ResPoints the index is 0 to 3, because the upper bound is excluded; the
			// array needs at least one entry.
			randIndex = Random.Range(0, ResPoints.Length);
			// The object is moved before it is turned on, so it appears at the chosen point.
			questObject.transform.position = ResPoints[randIndex].position;
			// The quest point is the object's own Transform, so it keeps tracking the target if
			// the target moves later.
			questMng.questPoint = questObject.transform;
			questObject.SetActive(true);
			// Calling Start directly runs the enemy setup again on every quest start; the engine
			// itself calls Start only once for each component.
			enemyCtrl.Start();
		}
		
		if(curStatus == "QuestFinal")
		{
			// Setting the prize and the status passes the reward to QuestManager; nothing in this
			// class changes the player's money itself.
			questMng.curQuestPrise = priseSum;
			questMng.questStatus = curStatus;
			guiMng.chiefInfo.color = Color.grey;
			if(guiMng.curLanguage == CurLanguage.En)
			{
				// priseSum is placed in the middle of the dialog, so a sum of 150 shows as a
				// reward line reading 150 EC between the two speakers' parts.
				guiMng.chiefInfo.text = "<color=green>PLAYER:</color>\nMihalich I'm back! I've got a piece of good news. I have\nthe prey. I was tailing our thief. It's been hiding behind\nour base waiting for the night, to live at our expense.\nI found it in the swamp. It is no longer a problem for us.\n<color=#FF8000FF>MIHALICH:</color>\nExcellent! You were not scared, were you? HA HA HA HA\nWe can say I have saved al the expedition!\nWell done son, well done. The supply chief will be so happy!\nIt's the third night that he doesn't sleep, he was getting\nmad, pale, started speacking alone. I'm a man of word, Here,\nyou erned it. Good job my friend.\n\n<color=#FFC880FF>Added to your money: " + priseSum.ToString() + " EC</color>\n\n<color=green>PLAYER:</color>\nThanks for the award! I think i'll be going to report\nit to the supply chief. If you need me Mihalich,\nyou know where to find me.";
			}
			else if(guiMng.curLanguage == CurLanguage.Ru)
			{
				// This is the same structure as the English text: the reward line sits between the
				// speakers' parts and includes priseSum followed by EC.
				guiMng.chiefInfo.text = "<color=green>ИГРОК:</color>\nМихалыч я вернулся и не пустой. С добычей я. Выследил я эту\nтварь. Она тут неподалеку-за нашей базой обитала. Видать\nночи дожидалась, чтобы снова провиантом нашим поживится.\nНа болотах ее нашел. Вобщем прикончил я зверя.\n<color=#FF8000FF>МИХАЛЫЧ:</color>\nМолодец! Я думаю не сильно испугался...\nСпас-можно сказать экспедицию от голодной смерти!\nХвалю, хвалю. А уж как завхоз то наш рад будет! Третью ночь\nуже не спит, сам не свой стал, бледный весь, ходит и под нос \nчто-то бурчит. Ну и я свое слово держу, вот - как и обещал,\nполучай свою заслуженную премию.\n\n<color=#FFC880FF>К вашим деньгам добавлено: " + priseSum.ToString() + " EC</color>\n\n<color=green>ИГРОК:</color>\nЗа премию тебе Михалыч-огромное спасибо! Пойду я, завхоза\nобрадую. Ну бывай Михалыч, бывай, понадоблюсь, так ты ведь\nзнаешь где меня искать.";
			}
		}
	}
}
