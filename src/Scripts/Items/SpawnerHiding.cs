using UnityEngine;
using System.Collections;

/// <summary>
/// Activates one random note at one of its own note points, then buries one treasure at one of that
/// note's gold points.
/// </summary>
public class SpawnerHiding : MonoBehaviour
{
  public GuiManager guiMng;
  public Transform hidingRoot;
  public PicupControl[] noteCtrls; // Скрипты заметок [0-1]
  public GameObject[] noteObjects; // Префабы заметок [0-1]
  public GameObject[] goldPrefabs;

  Transform[] resPoints;
  GameObject noteObj;
  GameObject hidingObj;
  PicupControl itemCtrl;
  ArrayList points = new ArrayList();
  ArrayList hidings = new ArrayList();
  public float hidingDepth = 0.5f;

  void Start()
  {
  }

  /// <summary>
  /// All notes are switched off first so only the chosen one stays active. noteObjects and
  /// noteCtrls are parallel: the same index must be valid in both and refer to the same note.
  /// </summary>
  IEnumerator SpawnNotes()
  {
    // Цикл по префабам заметок...
    foreach (GameObject noteObject in noteObjects)
    { noteObject.SetActive(false); } // ... - отключаем их
    int randNoteInd = Random.Range(0, noteObjects.Length); // ... - выбираем случайное число в их массиве

    noteObjects[randNoteInd].SetActive(true); // ... - включаем заметку по её индификации в массиве
    int randNotePointInd = Random.Range(0, noteCtrls[randNoteInd].notePoints.Length);
    // По случайному индификационному номеру запоминаем значения координат передвижения заметки
    noteObjects[randNoteInd].transform.position = noteCtrls[randNoteInd].notePoints[randNotePointInd].position;
    // Запоминаем соотвествующий массив точек появления сокровищ
    resPoints = noteCtrls[randNoteInd].goldPoints;
    // StartCoroutine runs SpawnHidings up to its first yield right away, so resPoints is already
    // set when it is read there.
    StartCoroutine("SpawnHidings"); // Запускаем процесс появления заначек
    yield return null;
  }

  IEnumerator DestroyNotes()
  {
    // Цикл по префабам заметок...
    foreach (GameObject noteObject in noteObjects)
    { noteObject.SetActive(false); } // ... - отключаем их
    StartCoroutine("DestroyHidings"); // Запускаем процесс исчезновения заначек
    yield return null;
  }

  /// <summary>
  /// Spawns exactly one hiding per call, however many gold points exist.
  /// </summary>
  IEnumerator SpawnHidings() // Процесс появления заначек
  {
    // Чистим вторичные коллекции
    points = new ArrayList();
    hidings = new ArrayList();

    // Заполняем коллекцию точек воображаемым листом
    foreach (Transform resPoint in resPoints)
    { points.Add(resPoint); }

    // Если есть точки появления...
    if (points.Count > 0)
    {
      int randPrefInd = Random.Range(0, goldPrefabs.Length);
      int randPointInd = Random.Range(0, points.Count);
      Transform curPoint = points[randPointInd] as Transform;
      // Формирование координат для всплытия - центральная + значение углубления...
      Vector3 hidePos = curPoint.position + new Vector3(0, -hidingDepth, 0);
      // Buried hidingDepth below the point, e.g. a point at y 10 with depth 0.5 gives 9.5.
      hidingObj = Instantiate(goldPrefabs[randPrefInd], hidePos, curPoint.rotation) as GameObject;
      itemCtrl = hidingObj.GetComponent<PicupControl>();
      hidingObj.name = goldPrefabs[randPrefInd].name;
      hidingObj.transform.parent = hidingRoot;
      itemCtrl.guiMng = guiMng;
      points.RemoveAt(randPointInd);
      hidings.Add(hidingObj);
    }

    yield return null;
  }

  /// <summary>
  /// Hidings already destroyed by a pickup compare as null and are skipped.
  /// </summary>
  IEnumerator DestroyHidings() // Процесс исчезновения заначек
  {
    // Цикл по экземплярам заначек...
    foreach (Object hiding in hidings) { if (hiding) { Destroy(hiding, 0); } } // ... - удаляем их
    yield return null;
  }
}
