using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns itemSum florum pickups on distinct random points, handing each the shared GuiManager.
/// </summary>
public class SpawnerFlorum : MonoBehaviour
{
  public GuiManager guiMng;
  public Transform itemsRoot;
  public GameObject[] florumPrefabs; // Префабы "Флорум"
  public Transform[] resPoints; // Точки появления
  public int itemSum = 3; // Количество появляющихся фолиантов

  GameObject tempObj;
  PicupControl itemCtrl;
  ArrayList points = new ArrayList();
  ArrayList items = new ArrayList();

  /// <summary>
  /// Capping itemSum at the number of points keeps the spawn loop from running out of points; it is
  /// applied once, at Start.
  /// </summary>
  void Start()
  {
    // Сравнение - максимального количества фолиантов с количеством возможных точек появления
    if (resPoints.Length < itemSum) { itemSum = resPoints.Length; }
  }

  IEnumerator SpawnFlorums() // Процесс появления фолиантов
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
      int createdSum = 0; // Счётчик созд. фолиантов
      while (createdSum < itemSum)
      {
        int randPrefInd = Random.Range(0, florumPrefabs.Length);
        int randPointInd = Random.Range(0, points.Count);
        Transform curPoint = points[randPointInd] as Transform;
        tempObj = Instantiate(florumPrefabs[randPrefInd], curPoint.position, curPoint.rotation) as GameObject;
        itemCtrl = tempObj.GetComponent<PicupControl>();
        tempObj.name = florumPrefabs[randPrefInd].name;
        tempObj.transform.parent = itemsRoot;
        itemCtrl.guiMng = guiMng;
        // A point is removed once used, so no two pickups share one.
        points.RemoveAt(randPointInd);
        items.Add(tempObj);
        createdSum++;
      }
    }
    yield return null;
  }

  /// <summary>
  /// Only objects from the latest SpawnFlorums call are destroyed, since items is replaced there.
  /// </summary>
  IEnumerator DestroyFlorums() // Процесс исчезновения фолиантов
  {
    // Цикл по экземплярам фолиантов...
    foreach (Object item in items)
    { Destroy(item, 0); } // ... - удаляем их
    yield return null;
  }
}
