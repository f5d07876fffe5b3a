using UnityEngine;
using System.Collections;

public enum PicupType { Common, Real, Quest, Store }
public enum ItemType { Food, Ammo, Loot, Note, Outfit, Medicine, ExpKit, Rigging }

/// <summary>
/// World item the player can read or pick up. While the player stands in range a prompt is open;
/// pressing F files the item into a backpack, loot or equipment slot by itemType, then removes it
/// or charges for it by picupType.
/// </summary>
public class PicupControl : MonoBehaviour
{
  public PicupType picupType;
  public ItemType itemType;
  public int itemCost;
  public Texture icon;
  public Texture hud;
  public GameObject prefabHud;
  public Transform weaponsRoot;
  public Vector3 thisPosition;
  public Vector3 thisRotation;
  [HideInInspector]
  public string curItemInfo = string.Empty;
  [Multiline(10)]
  public string itemInfoEn = string.Empty;
  [Multiline(10)]
  public string itemInfoRu = string.Empty;
  public string rigId = string.Empty;
  public string ammoType = string.Empty;
  public int itemSum = 1;
  [HideInInspector]
  public float curWeight = 1f;
  public GuiManager guiMng;
  public QuestMessager questMsg;
  public Transform[] notePoints;
  public Transform[] goldPoints;

  Transform plrTrf;
  SphereCollider thisCol;
  CharacterController plrCc;
  SlotControl slotCtrl;
  float plrDistance;
  bool isCurrent;
  int newValue;

  /// <summary>
  /// If the language is neither En nor Ru, curItemInfo keeps its empty default. Only Common and
  /// Quest items cache the sphere collider that Update measures range against.
  /// </summary>
  void Start()
  {
    // Выбираем информацию в зависимости от текущего языка
    if (guiMng.curLanguage == CurLanguage.En) { curItemInfo = itemInfoEn; }
    else if (guiMng.curLanguage == CurLanguage.Ru) { curItemInfo = itemInfoRu; }
    // Запомнаем коллайдер если предмет можно подбирать
    if (picupType == PicupType.Common || picupType == PicupType.Quest)
    { thisCol = GetComponent<SphereCollider>(); }
  }

  /// <summary>
  /// isCurrent makes the prompt open once per approach instead of on every physics step; Update
  /// clears it when the player walks away.
  /// </summary>
  void OnTriggerStay(Collider hit)
  {
    // Если к предмету приблизился игрок...
    if (hit.tag == "Player" && isCurrent == false)
    {
      isCurrent = true; // Запоминаем текущее состояние
      plrTrf = hit.transform; // Запоминаем трансформ игрока
      plrCc = hit.GetComponent<CharacterController>(); // Запоминаем контроллер игрока
      if (itemType == ItemType.Note) { guiMng.OpenActionRead(this); } // Отображаем меню просмотра заметки если предмет является таковым
      else { guiMng.OpenActionPicup(this); } // Иначе отображаем меню подбора предмета
    }
  }

  void Update ()
  {
    // N - Часть кода реализующая возможность подбора игроком предмета
    if (isCurrent == true)
    {
      // Запоминаем позицию игрока по оси Y предмета
      Vector3 plrPos = new Vector3(plrTrf.position.x, transform.position.y, plrTrf.position.z);
      // Distance is measured in the item's horizontal plane, so height differences are ignored.
      // The prompt closes past the sum of both radii, e.g. collider radius 1.5 and controller
      // radius 0.5 close it beyond 2.0 units.
      plrDistance = Vector3.Distance(transform.position, plrPos); // Определяем растояние до игрока
      if (plrDistance > thisCol.radius + plrCc.radius) // Если растояние больше действительного...
      {
        // Закрываем меню просматриваемой заметки или меню подбора предмета в зависимости от типа предмета
        if (itemType == ItemType.Note) { guiMng.CloseActionRead(); }
        else { guiMng.CloseActionPicup(); }
        // Clearing the flag lets OnTriggerStay reopen the prompt on the next approach.
        isCurrent = false; // Делаем текущее состояние не действительным
      }
      // Если была нажата кнопка "F"...
      if (Input.GetKeyDown("f"))
      {
        // The coroutine is started by its name string, so renaming Picuped breaks this without a
        // compile error.
        StartCoroutine("Picuped"); // Запускаем процесс подбора
        // Если речь идёт про просмотр заметок и после подбора заметки меню оной ещё не отображалось
        if (itemType == ItemType.Note && guiMng.guiReadNote.activeSelf == false)
        { guiMng.OpenReadNoteMenu(this); } // Отображаем заметку
      }
    }
  }

  /// <summary>
  /// All work is synchronous and the only yield is at the end, so the pickup completes in the frame
  /// it starts.
  /// </summary>
  IEnumerator Picuped()
  {
    // Если тип предмета - еда или патроны... (N)
    if (itemType == ItemType.Food || itemType == ItemType.Ammo)
    {
      // Перебираем слоты рюкзака... (^)
      bool feedFull = true; // Переменная указывающая на то заполнен ли рюкзак или ещё есть свободное место
      // The first slot that already holds this icon or holds none, and is below sumLimit, gets the
      // item; a full matching slot is passed over so the stack continues in a later slot. If none
      // qualifies, feedFull stays true.
      foreach (GUITexture feedSlot in guiMng.rigMng.feedSlots)
      {
        // slotCtrl is a field, so after the loop it still points at the last slot inspected.
        slotCtrl = feedSlot.GetComponent<SlotControl>(); // ... - отделяем скрипт первого попавшегося слота
                                                         // Если текстура слота и предмета одинаковы или текстура слота пуста... (N)
        if (feedSlot.texture == icon || !feedSlot.texture)
        {
          if (slotCtrl.itemSum < slotCtrl.sumLimit) // Если значение слота меньше максимального доступного... (N)
          {
            feedSlot.texture = icon; // Присваиваем иконку предмета для слота
            slotCtrl.curItemName = name; // Запоминаем имя предмета в соотствующую переменную слота
            slotCtrl.curItemInfo = curItemInfo; // Запоминаем информацию о предмете в соотствующую переменную слота
            slotCtrl.RecalculateItemSum(itemSum); // Высчитываем текущее значение предметов в слоте (N)
            // Если предмет меняется - патроны... (N)
            if (itemType == ItemType.Ammo)
            {
              // Цикл по списку патронов
              for (int a = 0; a < guiMng.weapMng.ammoStock.Length; a = a + 1)
              {
                // Если имя предмета соотвествует патронам - добавляем в соотвествующее место списка числовое значение...
                if (name == guiMng.weapMng.ammoStock[a])
                {
                  // Ammo is matched by this GameObject's name against ammoStock; with no match the
                  // slot still fills but no ammoSum changes.
                  guiMng.weapMng.ammoSum[a] = guiMng.weapMng.ammoSum[a] + itemSum; // ... (N)
                  // The slot is stored at the same index as its ammo count, so both entries
                  // describe one ammo kind.
                  guiMng.weapMng.slotCtrl[a] = slotCtrl; // Добавляем в список значение трансформа слота (N)
                  slotCtrl.slotType = SlotType.Ammo; // Указываем типа слота "Патроны" (N)
                  break; // Выход из цикла
                }
              }
            }
            // Иначе - если имя предмета указано... (N)
            else if (rigId != string.Empty)
            {
              slotCtrl.feedType = rigId; // Запоминаем тип предмета в переменную слота
              // ammoType must hold an integer string here; otherwise int.Parse throws and the
              // pickup stops after the slot's icon, name and count are already set.
              slotCtrl.rigId = int.Parse(ammoType); // Запоминаем индификационный номер патронов для мира
            }
            guiMng.CloseActionPicup(); // Закрываем окно предмета для подбора
            // Any picupType other than Common or Quest stays in the scene and costs itemCost,
            // passed as a negative amount.
            feedFull = false; // Делаем false если был найден пустой слот или уже начатый
            // Если объект - одиночный и не квестовый...
            if (picupType == PicupType.Common) { Destroy(gameObject); }
            // Если объект - квестовый...
            else if (picupType == PicupType.Quest) { gameObject.SetActive(false); }
            // Если объект куплен (N)
            else { guiMng.rigMng.RecalculatePlayerMoney(-itemCost); }
            break; // Выходим из цикла перебора слотов
          }
        }
      }
      // Если подобрать предмет не удалось...
      if (feedFull == true)
      {
        // Запоминаем текущий язык и выводим соотвествующее сообщение... (N)
        if (guiMng.curLanguage == CurLanguage.En)
        { guiMng.itemType.text = "Feed full!"; }
        else if (guiMng.curLanguage == CurLanguage.Ru)
        { guiMng.itemType.text = "Рюкзак полон!"; }
        // textColors[1] is the failure colour, so the array needs at least two entries.
        guiMng.itemType.color = guiMng.textColors[1]; // Делаем текст сообщения красным
      }
      // Если подобрать предмет удалось...
      else
      {
        // Запоминаем текущий язык и выводим соотвествующее сообщение... (N)
        if (guiMng.curLanguage == CurLanguage.En)
        { guiMng.backPackInfo.text = "Added to your backpack: " + itemSum.ToString() + " " + name; }
        else if (guiMng.curLanguage == CurLanguage.Ru)
        { guiMng.backPackInfo.text = "В ваш рюкзак добавлено: " + itemSum.ToString() + " " + name; }
        // The message reports the amount just picked up, not the stack total in the slot.
        guiMng.backPackInfo.color = Color.green; // Делаем текст сообщения зелёным
      }
    }
    // Если тип предмета - добыча... (N)
    else if (itemType == ItemType.Loot)
    {
      bool lootFull = true; // Переменная указывающая на то заполнен ли мешок или ещё есть свободное место
      // Если подбирается алиенфакт - повышаем число соотвествующего достижения
      if (tag == "Allienfact")
      {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the first pickup stores 1. Counters
        // rise before the slot search, so they count even when there is no room.
        newValue = PlayerPrefs.GetInt("Achievement 3") + 1; // Число достижения +1
        PlayerPrefs.SetInt("Achievement 3", newValue); // Сохраняем новое число достижения
      }
      // Если подбирается флорум - повышаем число соотвествующего достижения
      if (tag == "Florum")
      {
        newValue = PlayerPrefs.GetInt("Achievement 2") + 1; // Число достижения +1
        PlayerPrefs.SetInt("Achievement 2", newValue); // Сохраняем новое число достижения
      }

      // Перебираем слоты рюкзака... (^)
      foreach (GUITexture lootSlot in guiMng.rigMng.lootSlots)
      {
        slotCtrl = lootSlot.GetComponent<SlotControl>(); // ... - отделяем скрипт первого попавшегося слота
                                                         // Если текстура слота и предмета одинаковы или текстура слота пуста... (N)
        if (lootSlot.texture == icon || !lootSlot.texture)
        {
          if (slotCtrl.itemSum < slotCtrl.sumLimit) // Если значение слота меньше максимального доступного... (N)
          {
            lootSlot.texture = icon; // Присваиваем иконку предмета для слота
            slotCtrl.curItemName = name; // Запоминаем имя предмета в соотствующую переменную слота
            // Cost scales with weight and the cast truncates: itemCost 100 at curWeight 0.456
            // gives 45.6, stored as 45. Non-raw items keep curWeight 1 and add the full itemCost.
            float curCost = itemCost * curWeight; // Расчитываем цену предмета исходя из его веса
            // Weight and cost accumulate across every pickup stacked into this slot.
            slotCtrl.itemWeight += curWeight; // Добавляем вес предмета в информацию о слоте
            slotCtrl.itemCost += (int)curCost; // Добавляем цену предмета в информацию о слоте
            slotCtrl.RecalculateItemSum(itemSum); // Высчитываем текущее значение предметов в слоте
            // Raw items show the slot's total weight to two decimals, e.g. 0.45 and 0.60 stacked
            // read "(1.05 Kg)".
            if (rigId == "Raw")
            {
              slotCtrl.feedType = rigId; // Запоминаем тип предмета в переменную слота
              // Запоминаем текущий язык и выводим соотвествующее сообщение... (N)
              if (guiMng.curLanguage == CurLanguage.En)
              { slotCtrl.curItemInfo = itemInfoEn + " (" + slotCtrl.itemWeight.ToString("f2") + " Kg)"; }
              else if (guiMng.curLanguage == CurLanguage.Ru)
              { slotCtrl.curItemInfo = itemInfoRu + " (" + slotCtrl.itemWeight.ToString("f2") + " Кг)"; }
              // Цикл по массиву объектов оружия, экипировкии подбираемых предметов в глобальном скрипте игрока...
              foreach (PicupControl itemCtrl in guiMng.rigMng.itemCtrls)
              {
                // Matched by prefabHud's name; with several matches the last one wins, with none
                // pcpCtrl is left as it was.
                if (itemCtrl.name == prefabHud.name) // Если имя объекта соотвествует этому скрипту - 
                { slotCtrl.pcpCtrl = itemCtrl; } // ... то сохраняем компонент в переменную слота
              }
            }
            else
            {
              slotCtrl.curItemInfo = curItemInfo; // Запоминаем информацию о предмете в соотствующую переменную слота
            }
            // baseItemInfo gets curItemInfo without the weight text that raw slots show.
            slotCtrl.baseItemInfo = curItemInfo; // Запоминаем информацию о предмете в вечную соотвествующую переменную слота

            guiMng.CloseActionPicup(); // Закрываем окно предмета для подбора
            // Если объект - одиночный и не квестовый...
            if (picupType == PicupType.Common) { Destroy(gameObject); }
            // Если объект - квестовый...
            else if (picupType == PicupType.Quest) { gameObject.SetActive(false); }
            // Loot has no paid branch: items of other picup types stay in the scene and no money
            // changes.
            lootFull = false; // Делаем false если был найден пустой слот или уже начатый
            break; // Выходим из цикла перебора слотов
          }
        }
      }
      // Если подобрать предмет не удалось...
      if (lootFull == true)
      {
        // Запоминаем текущий язык и выводим соотвествующее сообщение... (N)
        if (guiMng.curLanguage == CurLanguage.En)
        { guiMng.itemType.text = "Loot full!"; }
        else if (guiMng.curLanguage == CurLanguage.Ru)
        { guiMng.itemType.text = "Нет места!"; }
        guiMng.itemType.color = guiMng.textColors[1]; // Делаем текст сообщения красным
      }
      // После подбора провереяем условия квестов и прояерем успешно ли был подобран предмет...
      if (name == "Loot Fish" && questMsg && lootFull == false) { questMsg.QuestRawFishing(curWeight); }
      // Quest callbacks fire only after a successful pickup and only when a QuestMessager is
      // assigned. The fishing quest receives this item's weight.
      if (picupType == PicupType.Quest && questMsg && lootFull == false) { questMsg.QuestObjectFinding(); }
    }
    // Если тип предмета - экипировка... (N)
    else if (itemType == ItemType.Rigging)
    {
      // Цикл по слотам экипировки...
      foreach (GUITexture rigSlot in guiMng.rigMng.rigSlots)
      {
        // Only the slot whose GameObject name equals rigId is considered, and the loop stops there
        // whether it was free or busy. With no such slot nothing happens and no message is shown.
        slotCtrl = rigSlot.GetComponent<SlotControl>(); // Отделяем скрипт слота от текстуры
        // Если имя слота соотвествует индификационному номеру экипировки... (N)
        if (slotCtrl.name == rigId)
        {
          // Если текстура слота пуста...
          if (!rigSlot.texture)
          {
            rigSlot.texture = icon; // Добавляем в него иконку
            guiMng.CloseActionPicup(); // Закрываем окно подбора
            // weaponsRoot needs a child named rigId; Transform.Find returns null otherwise and the
            // next line throws.
            Transform curWeaponRoot = weaponsRoot.Find(rigId); // Запоминаем трансформ базы для моделей экипировки
            // Создаём префаб НСПП и запоминам его компонент в соотвествующую переменную...
            GameObject curObj = Instantiate(prefabHud, curWeaponRoot.position, curWeaponRoot.rotation) as GameObject;
            // prefabHud must carry a WeapControl. A magazine count saved under name + "CageSum" is
            // restored; without that key the weapon starts with itemSum.
            WeapControl weapCtrl = curObj.GetComponent<WeapControl>();
            // Если существует ключ для текущего слота - запоминаем значение, иначе по дефолту...
            if (PlayerPrefs.HasKey(name + "CageSum"))
            { weapCtrl.cageBullets = PlayerPrefs.GetInt(name + "CageSum"); }
            else { weapCtrl.cageBullets = itemSum; }
            // Renaming drops the "(Clone)" suffix so name lookups see the prefab name.
            curObj.name = prefabHud.name; // Задаём имя создаваемого префаба
            weapCtrl.weapMng = guiMng.weapMng; // Запоминам менеджер оружия игрока в скрипте оружия
            // weapMng has to be assigned before AddNewWeapon, which is called through it.
            weapCtrl.weapMng.AddNewWeapon(curObj); // В скрипте для оружия игрока добавляем новое оружие
            slotCtrl.curItemName = curObj.name; // Запоминаем имя предмета в соотствующую переменную слота
            slotCtrl.curItemInfo = curItemInfo; // Запоминаем информацию о предмете в соотствующую переменную слота
                                                // Устанавливаем созданный префаб дочерним для своей базы...
            curObj.transform.parent = curWeaponRoot;
            // Устанавливаем локальные координаты и вращение для созданного префаба...
            curObj.transform.localPosition = thisPosition;
            // Position and rotation are set after parenting, so thisPosition and thisRotation are
            // relative to the rigId root.
            curObj.transform.localEulerAngles = thisRotation;
            // Если объект - одиночный и не квестовый...
            if (picupType == PicupType.Common) { Destroy(gameObject); }
            // Если объект - квестовый...
            else if (picupType == PicupType.Quest) { gameObject.SetActive(false); }
            // Если объект куплен...
            else
            {
              // Paid equipment is charged only once the weapon has been added; a busy slot costs
              // nothing.
              guiMng.rigMng.RecalculatePlayerMoney(-itemCost);
              // Запоминаем текущий язык и выводим соотвествующее сообщение... (N)
              if (guiMng.curLanguage == CurLanguage.En)
              { guiMng.riggingInfo.text = "Added to your equipment: " + name; }
              else if (guiMng.curLanguage == CurLanguage.Ru)
              { guiMng.riggingInfo.text = "К вашему снаряжению добавлено: " + name; }
              guiMng.riggingInfo.color = Color.green; // Делаем текст сообщения зелёным
            }
          }
          // Иначе...
          else
          {
            // Запоминаем текущий язык и выводим соотвествующее сообщение... (N)
            if (guiMng.curLanguage == CurLanguage.En)
            { guiMng.itemType.text = "Slot is busy!"; }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            { guiMng.itemType.text = "Cлот занят!"; }
            guiMng.itemType.color = guiMng.textColors[1]; // Делаем текст сообщения красным
                                                          // Запоминаем текущий язык и выводим соотвествующее сообщение... (N)
            if (guiMng.curLanguage == CurLanguage.En)
            { guiMng.riggingInfo.text = "Slot is busy, purchase is impossible!"; }
            else if (guiMng.curLanguage == CurLanguage.Ru)
            { guiMng.riggingInfo.text = "Cлот занят, покупка невозможна!"; }
            // A busy slot writes both the prompt text and the trade panel text, so either screen
            // shows why nothing happened.
            guiMng.riggingInfo.color = Color.red; // Делаем текст сообщения красным
          }
          break; // Выходим из цикла перебора слотов
        }
      }
    }
    // Если экипировку купили...
    else if (itemType == ItemType.Outfit)
    {
      // Цикл по слотам экипировки...
      foreach (GUITexture rigSlot in guiMng.rigMng.rigSlots)
      {
        // Outfit items are never removed from the scene and always charge itemCost on success,
        // whatever their picupType.
        slotCtrl = rigSlot.GetComponent<SlotControl>(); // Отделяем скрипт слота от текстуры
                                                        // Если имя слота соотвествует индификационному номеру экипировки... (N)
        if (slotCtrl.name == rigId)
        {
          // Poison, Bleeding and Electric keep the strongest piece: the guard is replaced, not
          // added, and only by a higher itemSum. Guard 2 with itemSum 3 becomes 3; itemSum 2 is
          // refused.
          if (ammoType == "Poison")
          {
            if (itemSum > guiMng.plrParam.poisonGuard)
            {
              rigSlot.texture = icon; // Добавляем в него иконку
              slotCtrl.curItemName = name; // Запоминаем имя предмета в соотствующую переменную слота
              guiMng.plrParam.poisonGuard = itemSum;
              guiMng.rigMng.RecalculatePlayerMoney(-itemCost);
              // Запоминаем текущий язык и выводим соотвествующее сообщение...
              if (guiMng.curLanguage == CurLanguage.En)
              { guiMng.riggingInfo.text = "Added to your equipment: " + name; }
              else if (guiMng.curLanguage == CurLanguage.Ru)
              { guiMng.riggingInfo.text = "К вашему снаряжению добавлено: " + name; }
              guiMng.riggingInfo.color = Color.cyan; // Делаем текст сообщения голубым
              guiMng.traderInfo.text = string.Empty;
            }
            else
            {
              // Запоминаем текущий язык и выводим соотвествующее сообщение...
              if (guiMng.curLanguage == CurLanguage.En)
              { guiMng.riggingInfo.text = "You already have it " + name + "..."; }
              else if (guiMng.curLanguage == CurLanguage.Ru)
              { guiMng.riggingInfo.text = "У вас уже есть " + name + "..."; }
              guiMng.riggingInfo.color = Color.red; // Делаем текст сообщения красным
            }
          }
          if (ammoType == "Freeze")
          {
            // && binds tighter than ||, so Cape is refused when freezeGuard is 7 or 11, and Legs
            // when it is 5 or 11.
            if (rigId == "Cape" && guiMng.plrParam.freezeGuard != 7 && guiMng.plrParam.freezeGuard != 11
              || rigId == "Legs" && guiMng.plrParam.freezeGuard != 5 && guiMng.plrParam.freezeGuard != 11)
            {
              rigSlot.texture = icon; // Добавляем в него иконку
              slotCtrl.curItemName = name; // Запоминаем имя предмета в соотствующую переменную слота
              // Freeze is the only guard that adds itemSum instead of replacing it.
              guiMng.plrParam.freezeGuard += itemSum;
              guiMng.rigMng.RecalculatePlayerMoney(-itemCost);
              // Запоминаем текущий язык и выводим соотвествующее сообщение... (N)
              if (guiMng.curLanguage == CurLanguage.En)
              { guiMng.riggingInfo.text = "Added to your equipment: " + name; }
              else if (guiMng.curLanguage == CurLanguage.Ru)
              { guiMng.riggingInfo.text = "К вашему снаряжению добавлено: " + name; }
              guiMng.riggingInfo.color = Color.cyan; // Делаем текст сообщения голубым
              guiMng.traderInfo.text = string.Empty;
            }
            else
            {
              // Запоминаем текущий язык и выводим соотвествующее сообщение...
              if (guiMng.curLanguage == CurLanguage.En)
              { guiMng.riggingInfo.text = "You already have it " + name + "..."; }
              else if (guiMng.curLanguage == CurLanguage.Ru)
              { guiMng.riggingInfo.text = "У вас уже есть " + name + "..."; }
              guiMng.riggingInfo.color = Color.red; // Делаем текст сообщения красным
            }
          }
          if (ammoType == "Bleeding")
          {
            if (itemSum > guiMng.plrParam.bleedingGuard)
            {
              rigSlot.texture = icon; // Добавляем в него иконку
              slotCtrl.curItemName = name; // Запоминаем имя предмета в соотствующую переменную слота
              guiMng.plrParam.bleedingGuard = itemSum;
              guiMng.rigMng.RecalculatePlayerMoney(-itemCost);
              // Запоминаем текущий язык и выводим соотвествующее сообщение...
              if (guiMng.curLanguage == CurLanguage.En)
              { guiMng.riggingInfo.text = "Added to your equipment: " + name; }
              else if (guiMng.curLanguage == CurLanguage.Ru)
              { guiMng.riggingInfo.text = "К вашему снаряжению добавлено " + name; }
              guiMng.riggingInfo.color = Color.cyan; // Делаем текст сообщения голубым
              guiMng.traderInfo.text = string.Empty;
            }
            else
            {
              // Запоминаем текущий язык и выводим соотвествующее сообщение...
              if (guiMng.curLanguage == CurLanguage.En)
              { guiMng.riggingInfo.text = "You already have it " + name + "..."; }
              else if (guiMng.curLanguage == CurLanguage.Ru)
              { guiMng.riggingInfo.text = "У вас уже есть " + name + "..."; }
              guiMng.riggingInfo.color = Color.red; // Делаем текст сообщения красным
            }
          }
          if (ammoType == "Electric")
          {
            if (itemSum > guiMng.plrParam.electricGuard)
            {
              rigSlot.texture = icon; // Добавляем в него иконку
              slotCtrl.curItemName = name; // Запоминаем имя предмета в соотствующую переменную слота
              guiMng.plrParam.electricGuard = itemSum;
              guiMng.rigMng.RecalculatePlayerMoney(-itemCost);
              // Запоминаем текущий язык и выводим соотвествующее сообщение...
              if (guiMng.curLanguage == CurLanguage.En)
              { guiMng.riggingInfo.text = "Added to your equipment: " + name; }
              else if (guiMng.curLanguage == CurLanguage.Ru)
              { guiMng.riggingInfo.text = "К вашему снаряжению добавлено " + name; }
              guiMng.riggingInfo.color = Color.cyan; // Делаем текст сообщения голубым
              guiMng.traderInfo.text = string.Empty;
            }
            else
            {
              // Запоминаем текущий язык и выводим соотвествующее сообщение...
              if (guiMng.curLanguage == CurLanguage.En)
              { guiMng.riggingInfo.text = "You already have it " + name + "..."; }
              else if (guiMng.curLanguage == CurLanguage.Ru)
              { guiMng.riggingInfo.text = "У вас уже есть " + name + "..."; }
              guiMng.riggingInfo.color = Color.red; // Делаем текст сообщения красным
            }
          }
          break; // Выходим из цикла перебора слотов
        }
      }
    }
    yield return null;
  }
}
