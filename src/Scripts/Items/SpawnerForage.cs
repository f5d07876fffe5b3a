using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns forage pickups on distinct random points and rolls each birch mushroom model on or off.
/// </summary>
public class SpawnerForage : MonoBehaviour
{
  public GuiManager guiMng;
  public Transform foragesRoot;
  public bool[] shance; // Вероятность появления "Березового гриба"
  public GameObject[] birchSups; // Модели "Березового гриба"
  public GameObject[] foragePrefabs; // Префабы добываемой сыпи
  public Transform[] resPoints; // Точки добываемой сыпи
  public int itemSum = 3; // Количество появляющихся ресурсов
  public float minWeight = 0.300f; // Минимальный вес ресурса
  public float maxWeight = 0.900f; // Максимальный вес ресурса

  GameObject tempObj;
  PicupControl itemCtrl;
  ArrayList points = new ArrayList();
  ArrayList items = new ArrayList();

  /// <summary>
  /// Caps itemSum at the number of points, once, so the spawn loop never runs out of points.
  /// </summary>
  void Start()
  {
    // Сравнение - максимального количества ресурсов с количеством возможных точек появления
    if (resPoints.Length < itemSum) { itemSum = resPoints.Length; }
  }

  IEnumerator SpawnForage() // Процесс появления ресурсов
  {
    foreach (GameObject birchSup in birchSups)
    {
      // shance is a pool of outcomes, so the odds equal its share of true entries, e.g. {true,
      // false, false} gives one in three. It must not be empty. Null models are skipped.
      int randShanceInd = Random.Range(0, shance.Length); // Выбор состояния из шанса
      if (shance[randShanceInd] == true && birchSup) // Условие выбранного состояния шанса
      { birchSup.SetActive(true); }
    }
    // Чистим вторичные коллекции
    points = new ArrayList();
    items = new ArrayList();

    // Заполняем коллекцию точек воображаемым листом
    foreach (Transform resPoint in resPoints)
    { points.Add(resPoint); }

    // Если есть точки появления...
    if (points.Count > 0)
    {
      int createdSum = 0; // Счётчик созд. ресурсов
      while (createdSum < itemSum)
      {
        int randPrefInd = Random.Range(0, foragePrefabs.Length);
        int randPointInd = Random.Range(0, points.Count);
        Transform curPoint = points[randPointInd] as Transform;
        tempObj = Instantiate(foragePrefabs[randPrefInd], curPoint.position, curPoint.rotation) as GameObject;
        itemCtrl = tempObj.GetComponent<PicupControl>();
        tempObj.name = foragePrefabs[randPrefInd].name;
        // Only raw prefabs get a random weight; others keep their prefab scale and curWeight.
        if (itemCtrl.rigId == "Raw") // Процедура расчета веса
        {
          // The float Random.Range includes both ends. A weight of 0.45 scales the model to 0.45,
          // adds "(450 Gr)" and becomes curWeight, which later sets the loot cost.
          float randWeight = Random.Range(minWeight, maxWeight);
          itemCtrl.transform.localScale = new Vector3(randWeight, randWeight, randWeight);
          if (guiMng.curLanguage == CurLanguage.En)
          { itemCtrl.curItemInfo += " (" + (randWeight * 1000).ToString("f0") + " Gr)"; }
          if (guiMng.curLanguage == CurLanguage.Ru)
          { itemCtrl.curItemInfo += " (" + (randWeight * 1000).ToString("f0") + " Гр)"; }
          itemCtrl.curWeight = randWeight;
        }
        tempObj.transform.parent = foragesRoot;
        itemCtrl.guiMng = guiMng;
        points.RemoveAt(randPointInd);
        items.Add(tempObj);
        createdSum += 1;
      }
    }
    yield return null;
  }

  /// <summary>
  /// Mushrooms are deactivated rather than destroyed so the next spawn can roll them again.
  /// </summary>
  IEnumerator DestroyForage() // Процесс исчезновения ресурсов
  {
    // Цикл по грибам - если "Березовый гриб" существует - отключаем его...
    foreach (GameObject birchSup in birchSups) { if (birchSup) { birchSup.SetActive(false); } }

    // Цикл по экземплярам ресурсов...
    foreach (Object item in items)
    { Destroy(item, 0); } // ... - удаляем их
    yield return null;
  }
}
