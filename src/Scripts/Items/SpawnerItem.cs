using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns itemSum weapon and equipment pickups on distinct random points.
/// </summary>
public class SpawnerItem : MonoBehaviour
{
  public GuiManager guiMng;
  public Transform itemsRoot;
  public GameObject[] itemPrefabs; // Префабы оружия и экипировки [0-10]
  public Transform[] resPoints; // Точки появления предметов
  public int itemSum = 3; // Количество появляющихся префабов оружия и экипировки

  GameObject tempObj;
  PicupControl itemCtrl;
  ArrayList points = new ArrayList();
  ArrayList items = new ArrayList();

  /// <summary>
  /// Caps itemSum at the point count once, so the loop never runs out of points.
  /// </summary>
  void Start()
  {
    // Сравнение - максимального количества предметов с количеством возможных точек появления
    if (resPoints.Length < itemSum) { itemSum = resPoints.Length; }
  }

  IEnumerator SpawnItems() // Процесс появления предметов
  {
    // Чистим коллекции
    points = new ArrayList();
    items = new ArrayList();

    // Заполняем коллекцию точек воображаемым листом
    foreach (Transform resPoint in resPoints)
    { points.Add(resPoint); }

    // Если есть точки появления...
    if (points.Count > 0)
    {
      int createdSum = 0; // Счётчик созд. предметов
      while (createdSum < itemSum)
      {
        int randPrefInd = Random.Range(0, itemPrefabs.Length); // Случ.ном.из массива префабов
        int randPointInd = Random.Range(0, points.Count); // Случ.ном.из коллекции точек
        Transform curPoint = points[randPointInd] as Transform;
        tempObj = Instantiate(itemPrefabs[randPrefInd], curPoint.position, curPoint.rotation) as GameObject;
        itemCtrl = tempObj.GetComponent<PicupControl>();
        // Using the prefab's name, without "(Clone)", keeps PicupControl's name-based lookups
        // working for the copy.
        tempObj.name = itemPrefabs[randPrefInd].name;   // Присваиваем имя выбранного префаба
        tempObj.transform.parent = itemsRoot;       // Скапливаем местоположение префаба в родителя
        itemCtrl.guiMng = guiMng;             // Инициализация скрипта
        // Only Rigging items need weaponsRoot, because their pickup looks up the rigId child under
        // it.
        if (itemCtrl.itemType == ItemType.Rigging) // Если тип предмета - экипировка...
          itemCtrl.weaponsRoot = guiMng.weaponsRoot; // ...то пробрасываем трансформ корневого для экипировки
        points.RemoveAt(randPointInd);           // Убираем занятую точку из коллекции
        items.Add(tempObj);               // Формирование призрака для последующего удаления
        createdSum++;                         // Сложение количества созд. предметов
      }
    }
    yield return null;
  }

  /// <summary>
  /// Destroys only the latest batch; items is replaced on every spawn.
  /// </summary>
  IEnumerator DestroyItems() // Процесс исчезновения предметов
  {
    // Цикл по экземплярам предметов...
    foreach (Object item in items)
    { Destroy(item, 0); } // ... - удаляем их
    yield return null;
  }
}
