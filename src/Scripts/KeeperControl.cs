using UnityEngine;
using System.Collections;

/// <summary>
/// A guard that patrols around its start point, then hunts Body-tagged objects with EnemyControl
/// and shoots them.
/// </summary>
public class KeeperControl : MonoBehaviour 
{
	[Header("CHAR")] // выше
	public float condition = 100; // состояние (здоровье)
	public float weaponDamage = 1; // урон оружия
	public LayerMask enemyMask; // слои для поиска врагов
	public LayerMask barrierMask; // слои для сканирования
	public GuiManager guiMng; // управление
	public bool[] hitChance; // шансы попааний

	[Header("MOVE")] // выше
	public float gravity = 1; // гравитация
	public float patrulSpeed = 1; // скорость ходьбы
	public float walkSpeed = 2; // скорость ходьбы
	public float runSpeed = 6; // скорость бега
	public float rotSpeed = 1; // скорость поворота
	
	[Header("PARAM")] // выше	
	public float patrulRadius = 5; // разброс перемещения
	public float agrDistance = 15; // дистанция поиска врагов
	public float attackDistance = 2; // дистанция атаки
	public float alarmDistance = 50; // дистанция поиска врагов
	public float scanDistance = 5; // дистанция сканирования при контакте

	[Header("TIME")] // выше
	public float observTime = 5; // время наблюдений за территорией
	public float scanTime = 0.5f; // время сканирования пути
	public float attackTime = 0.5f; // время между атаками
	public float searchTime = 1; // время поиска нового объекта

	[HideInInspector] public bool allive = true; // жив ли бот
	public Animation animator; // аниматор
	public CharacterController mover; // контроллер перемещения
	public AudioSource actionSound; // канал для действий
	public AudioSource shootSound; // канал для выстрелов
	public AudioSource steepSound; // канал для шагов
	[HideInInspector] public Transform targetObj; // трансформ цели
	public AudioClip[] actionClips; // звуки действий
	[HideInInspector] public AudioClip[] steepClips; // звуки ходьбы
	[HideInInspector] public AudioClip[] damageClips; // звуки урона	

	public Transform keeperGun; // оружие
	public Transform pointR; // сторона рукояти
	public Transform pointL; // сторона ствола
	public Renderer flashFire; // вспышка от выстрела

	private RaycastHit hit; // сканирование окружения
	private Vector2 basePos; // 2D вектор стартовой позиции
	private Vector2 newPos; // 2D вектор новой позиции
	private Vector3 targetPos; // 3D вектор цели
	private Vector3 targetDir; // 3D вектор поворота
	private Transform tempObj; // врменный объект
	private EnemyControl targetScr; // скрипт цели
	private float curCondition; // активное состояние
	private float targetDist; // дистанция до цели
	private int patrolPhase; // фаза патруля
	private int newValue; // для хранения данных
	private float patrulTimer; // таймер дистанции до точки перемещения
	private float scanTimer; // таймер дистанции сканирования
	private float searchTimer; // таймер поиска цели
	private float moveSpeed; // текущая скорость
	private bool attackState; // фаза атаки
	private bool attackOrder = true; // порядок атаки

	public void Start()
	{	
		basePos = new Vector2(transform.position.x, transform.position.z); // стартовая позиция
		curCondition = condition; // полное здоровье
	}
	
	private void Update()
	{			
		// The gun is pinned between the two hand points every frame, whether alive or not.
		keeperGun.position = pointR.position; // позиция пистолета
		keeperGun.forward = pointL.position - pointR.position; // вращение пистолета

		if(allive) // проверка жив ли сейчас
		{
			if(Time.time > scanTimer) // если прошло время сканирования
			{
				if(Physics.Raycast(transform.position + Vector3.up*0.3f, transform.forward,  out hit, scanDistance, barrierMask)) // если есть препятствие
				{
					scanTimer = Time.time + scanTime; // сбросить таймер
					targetDir = Vector3.Reflect(transform.forward, hit.normal); // отразить от поверхности
				}else // если нет препятствий
				{
					if(!targetObj) // если цели пока нет
					{
						targetDir = targetPos - transform.position; // двигать к точке перемещения
					}else // если цель есть
					{
						// Unlike EnemyControl, this always turns toward the target.
						targetDir = targetObj.position - transform.position; // двигать к цели
					}
				}
			}
				
			if(!targetObj) // если цели пока нет
			{
				if(Time.time > searchTimer) // если прошло время поиска
				{
					searchTimer = Time.time + searchTime; // сброость таймер
					StartCoroutine("TargetSearch"); // проверить близлежащий объект
				}

				if(patrolPhase == 0) // если нулевая фаза патруля
				{
					// The idle wait is observTime ±50%; for example, 5 gives 2.5 to 7.5 seconds.
					patrulTimer = Time.time + observTime + Random.Range(-observTime/2, observTime/2); // проверка вокруг
					patrolPhase = 1; // переход к первой фазе
				}

				if(patrolPhase == 1) // если первая фаза патруля
				{
					animator.CrossFade("Idle", 0.2f); // воспроизвести начальный анимацию
					steepSound.pitch = 0; // сбросить питч
					moveSpeed = 0; // остановить персонажа
					
					if(Time.time > patrulTimer) // если пришло время
					{
						// As in EnemyControl, the point must be over 3 units from the current
						// position, or the wait restarts.
						newPos = basePos + Random.insideUnitCircle*patrulRadius; // новая точка в радиусе патруля
						targetPos = new Vector3(newPos.x, transform.position.y, newPos.y); // вычислить точку перемещения
						targetDist = Vector3.Distance(targetPos, transform.position); // вычислить дистанцию
						if(targetDist > 3) // если достаточно
						{
							patrolPhase = 2; // перейти к второй фазе
						}else{ // иначе
							patrolPhase = 0; // повторить нулевую фазу
						}
					}
				}

				if(patrolPhase == 2) // если вторая фаза патруля
				{
					targetPos = new Vector3(newPos.x, transform.position.y, newPos.y); // вычислить точку перемещения
					targetDist = Vector3.Distance(targetPos, transform.position); // вычислить дистанцию
					
					if(targetDist > 1) // пока не пришли
					{
						animator.CrossFade("Walk", 0.2f); // воспроизвести анимацию ходьбы
						steepSound.pitch = 0.7f; // сменить питч
						moveSpeed = patrulSpeed; // двигаемся шагом
					}else{ // когда пришли
						patrolPhase = 0; // начать нулевую фаза
					}
				}
			}else // если цель уже есть
			{
				targetDist = Vector3.Distance(targetObj.position, transform.position); // вычислить дистанцию до цели

				// attackState keeps the guard standing and shooting even if the target moves
				// beyond attackDistance.
				if(targetDist > attackDistance && !attackState) // если цель далеко
				{
					animator.CrossFade("Run", 0.2f); // воспроизвести анимацию бега
					steepSound.pitch = 1.2f; // сменить питч
					moveSpeed = runSpeed; // двигаемся
				}else if(targetScr && targetScr.allive && attackOrder) // если цель близко
				{
					moveSpeed = 0; // остановиться
					if(!attackState) // если атака еще не начата
					{
						animator.Play("Idle");	// воспроизвести
					}
					attackState = true; // включить состояние атаки
					attackOrder = false; // сбросить порядок
					steepSound.pitch = 0; // сбросить питч
					StartCoroutine("TargetAttack"); // начать атаку
				}else if(!targetScr || !targetScr.allive) // если цель мертва
				{
					// The target's last position becomes the heading until a new patrol point is
					// picked.
					targetPos = targetObj.position; // отразить от её положения
					attackState = false; // сбросить состояние атаки
					targetObj = null; // обнулить цель
					patrolPhase = 0; // обнулить фазу
				}
				
				// Beyond alarmDistance the target is dropped; attackOrder is left as it is.
				if(targetDist > alarmDistance) // если цель далеко
				{
					targetObj = null; // обнуляем цель
					attackState = false; // сбросить состояние атаки
					patrolPhase = 0; // обнулить фазу
				}
			}

			transform.forward = Vector3.Lerp(transform.forward, targetDir, Time.deltaTime*rotSpeed*2); // вращение в сторону
			transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0); // коррекция вращения

			if(mover.enabled && moveSpeed > 0) // если включен контроллер и задана скоросить
			{
				 mover.Move((transform.forward*moveSpeed + Vector3.down*gravity)*Time.deltaTime); // перемещение
			}
			
			if(!steepSound.isPlaying && steepSound.pitch > 0) // если не идет воспроизведение и установлен питч
			{
				steepSound.clip = steepClips[Random.Range(0, steepClips.Length)]; // назначить клип
				steepSound.Play(); // воспроизвести звук
			}

			// Run clip speed follows moveSpeed: 1 at runSpeed, and patrulSpeed 1 of 6 gives about
			// 0.17. It is 0 while idle or shooting.
			animator["Run"].speed = moveSpeed/runSpeed; // сменить скорость анимации
		}
	}
	
	private IEnumerator TargetSearch() // поиск цели
	{
		Collider[] hits = Physics.OverlapSphere(transform.position, agrDistance, enemyMask); // составить массив найденных объектов
		if(hits.Length > 0) // если какие-то объекты есть
		{
			tempObj = null; // обнулить прошлый найденный объект
			foreach(Collider hit in hits) // перебираем объекты
			{
				if(hit.tag == "Trigger") // если область триггер
				{
					continue; // пропустить
				}
				// The last Body-tagged collider wins, and it must carry an EnemyControl.
				if(hit.tag == "Body") // если бот
				{
					tempObj = hit.transform; // записываем объект
					targetScr = tempObj.GetComponent<EnemyControl>(); // запичываем в скрипт
				}
			}
			if(tempObj && targetScr.allive) // если во временном объекте что-то есть и он жив
			{
				targetObj = tempObj; // позаимствовать объект
			}
		}
		yield return null;
	}

	private IEnumerator TargetAttack() // запустить атаку
	{	
		// With attackTime 0.5 a cycle is a 0.1 s wind-up, a 0.03 s flash, then 0.3 to 0.5 s: about
		// 0.43 to 0.63 s per shot.
		yield return new WaitForSeconds(attackTime*0.2f); // ждем до попадания
		animator.Play("Fire");
		shootSound.Play();
		flashFire.enabled = true;
		// The share of true entries in hitChance is the hit chance, so the array must not be
		// empty.
		int randInd = Random.Range(0, hitChance.Length);
		if(hitChance[randInd] && targetScr) // если попал
		{
			// This object's name is passed as the damage type.
			targetScr.ApplyTotalDamage(weaponDamage, name); // отправить урон по цели
		}
		
		float curTime = attackTime*0.8f; // уменьшить задержку
		float randomTime = curTime + Random.Range(-curTime/4, curTime/4); // рандомизация задержки
		yield return new WaitForSeconds(0.03f); // ждем до попадания
		flashFire.enabled = false;
		yield return new WaitForSeconds(randomTime); // ждем до попадания
		attackOrder = true;
	}
	
	private IEnumerator ApplyTotalDamage(float damage) // реакция на урон
	{
		curCondition -= damage; // уменьшить состояние
		
		if(curCondition > 0) // если состояние положительно
		{
			animator.Play("Idle"); // воспроизвести анимцию задеть
			steepSound.pitch = 0; // сбросить питч
			// Index 0 is the death sound; hits use index 1 and up, so at least two clips are
			// needed.
			actionSound.clip = damageClips[Random.Range(1, damageClips.Length)]; // назначить клип
			actionSound.Play(); // проиграть звук
		}
		
		// The allive guard makes the death block run only once.
		if(curCondition <= 0 && allive) // если состояние меньше 0 и бот жив
		{
			allive = false; // запретить взаимодействие
			curCondition = 0; // обнулить состояние
			mover.enabled = false; // выключить контроллер
			animator.Play("Death 0"); // воспроизвести анимцию смерти
			steepSound.enabled = false; // выключить клип ходьбы
			actionSound.clip = damageClips[0]; // назначить клип
			actionSound.Play(); // проиграть звук
		}
		yield return null;
	}
}
