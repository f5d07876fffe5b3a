using UnityEngine;

/// <summary>
/// Buried prize: hidden and solid at start, revealed as pickable loot by repeated Excavate calls.
/// </summary>
public class PrizeControl : MonoBehaviour
{

  public Renderer render;
  public Renderer marker;
  public float depth = 0.5f;
  public float peckSum = 5;
  public float chekHeight = 0.15f;
  [HideInInspector]
  public Vector3 basePos;

  SphereCollider trigCol;
  float curPeckSum;

  void Start ()
  {
    trigCol = GetComponent<SphereCollider>();
    basePos = transform.position;
    // Solid rather than a trigger until revealed, so the pickup trigger cannot fire.
    trigCol.isTrigger = false;
    render.enabled = false;
    marker.enabled = false;
    tag = "Hiding";
  }

  /// <summary>
  /// The first call lifts it by chekHeight and shows the marker; the call made when the count
  /// equals peckSum reveals it, so peckSum 5 reveals on the sixth call. Later calls only raise the
  /// count.
  /// </summary>
  public void Excavate(int abc)
  {
    // Если количество долблений равно 0...
    if (curPeckSum == 0)
    {
      // Поднимаем на значение определяемое положением метки относительно земли
      transform.position = transform.position + new Vector3(0, chekHeight, 0);
      marker.enabled = true; // Включаем метку
    }
    // Если количество долблений равно числу долблений до смерти...
    if (curPeckSum == peckSum)
    {
      marker.enabled = false; // Выключаем метку
      trigCol.isTrigger = true; // Включаем триггер
      render.enabled = true; // Включаем рендер
      tag = "Loot"; // Назначаем тэг для последующего формирования ачивки
      // Определяем координаты для всплытия - нулевая + значение углубления
      transform.position = new Vector3(basePos.x, basePos.y + depth, basePos.z);
    }
    curPeckSum++; // Повышение состояния количества долблений
  }

}
