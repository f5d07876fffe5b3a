using UnityEngine;
using System.Collections;

public enum EnemyType{Herbivore, Predator, Loot}; // типы враждебных объектов

/// <summary>
/// Animation clips are looked up as the object name plus a suffix, so the name must match the clip
/// prefix.
/// </summary>
public class EnemyControl : MonoBehaviour 
{
	[Header("CHAR")] // выше
	public EnemyType enemyType; // текущий тип
	public EnemyType panicType; // тип при панике (лара/волк)
	public float condition = 100; // состояние (здоровье)
	/// <summary>
	/// Panic starts at or below condition*panicLevel (15 of 100) and ends in FixedUpdate at or
	/// above condition*agressivLevel (75), so the type does not switch back and forth.
	/// </summary>
	public float panicLevel = 0.15f; // уровень состояния для смены типа
	public float agressivLevel = 0.75f; // уровень состояния для агрессии
	public float regeneration = 0.01f; // регенерация здоровья
	public float bleedingDamage = 1; // кровотечение
	public float poisonDamage = 1; // отравление
	public float mentalDamage = 1; // психическое воздействие
	public float anomalyDefeat = 100; // поражение аномалией (пыль)
	public LayerMask enemyMask; // слои для поиска врагов
	public LayerMask barrierMask; // слои для сканирования
	public GuiManager guiMng; // управление
	public SpawnerEnemy spawnCtrl; // воспроизведение
	public QuestMessager questMsg; // сообщение
	
	[Header("MOVE")] // выше
	public float gravity = 1; // гравитация
	public float walkSpeed = 1; // скорость ходьбы
	public float runSpeed = 3; // скорость бега
	public float rageSpeed = 4.5f; // скорость агрессии
	public float rotSpeed = 0.35f; // скорость поворота
	
	[Header("PARAM")] // выше
	public float patrulRadius = 5; // разброс перемещения
	public float agrDistance = 15; // дистанция поиска врагов
	public float attackDistance = 2; // дистанция атаки
	public float alarmDistance = 50; // дистанция поиска врагов
	public float scanDistance = 5; // дистанция сканирования при контакте

	[Header("TIME")] // выше
	public float observTime = 5; // время наблюдений за территорией
	public float scanTime = 0.5f; // время сканирования пути
	public float roundTime = 0.5f; // время прибавление к вращению
	public float attackTime = 0.5f; // время между атаками
	public float searchTime = 1; // время поиска нового объекта
	public float removeDelay = 60; // задержка удаления с сцены

	[HideInInspector] public bool allive = true; // жив ли бот
	[HideInInspector] public PicupControl lootScr; // скрипт лута
	[HideInInspector] public Animation animator; // аниматор
	[HideInInspector] public CapsuleCollider lootCol; // коллайдер лута
	[HideInInspector] public CharacterController mover; // контроллер перемещения
	[HideInInspector] public AudioSource actionSound; // канал для действий
	[HideInInspector] public AudioSource steepSound; // канал для шагов
	[HideInInspector] public Transform targetObj; // трансформ цели
	[HideInInspector] public Renderer marker; // маркер обнаружения
	[HideInInspector] public AudioClip[] steepClips; // звуки ходьбы
	[HideInInspector] public AudioClip[] attackClips; // звуки атаки
	[HideInInspector] public AudioClip[] damageClips; // звуки урона
	[HideInInspector] public Color msgColor; // цвет сообщения

	private EnemyType baseType; // для сброса
	private bool lootOrder = false; // для лута
	private bool panicOrder = true; // для смены типа
	private RaycastHit hit; // сканирование окружения
	private Vector2 basePos; // 2D вектор стартовой позиции
	private Vector2 newPos; // 2D вектор новой позиции
	private Vector3 startPos; // 3D вектор старта
	private Vector3 targetPos; // 3D вектор цели
	private Vector3 targetDir; // 3D вектор поворота
	private Transform tempObj; // врменный объект
	private PlayerParam targetScr; // скрипт цели
	private string curDamageType; // текущий тип урона
	private float curCondition; // активное состояние
	private float targetDist; // дистанция до цели
	private float patrulTimer; // дистанция до точки перемещения
	private float scanTimer; // таймер дистанции сканирования
	private float searchTimer; // таймер поиска цели
	private float attackTimer; // таймер атаки
	private float roundTimer; // таймер проверки передвижения
	private float baseRunSpeed; // стандаратная скорость
	private float moveSpeed; // текущая скорость
	private float curDamage; // текущий урон
	private int patrolPhase; // фаза патруля
	private int newValue; // для хранения данных

	public void Start()
	{	
		// Start runs only once per object, so DelayedRemoval must restore by hand everything
		// needed for reuse.
		startPos = transform.position; // старт позиция
		basePos = new Vector2(transform.position.x, transform.position.z); // стартовая позиция
		lootScr.gameObject.SetActive(true); // включаем лут (если был выключен)
		curCondition = condition; // полное здоровье
		baseRunSpeed = runSpeed; // стандартная скорость
		lootCol.enabled = false; // выключить коллайдер
		marker.enabled = false; // выключить маркер
		baseType = enemyType; // сохранить базовый тип
	}

	private void FixedUpdate()
	{
		// Added per physics step, so the rate follows the fixed timestep: 0.01 at 50 steps a
		// second is 0.5 per second. It can pass condition by up to one step.
		if(curCondition < condition && allive) // если состояние меньше полного
		{
			curCondition += regeneration; // регенерировать состояние
		}
		// Checked even when dead. panicOrder being false means panic is active.
		if(curCondition >= condition*agressivLevel && !panicOrder) // если вернулся до уровня агрессии
		{
			panicOrder = true; // разрешить смену типа
			enemyType = baseType; // сбросить до стандартного типа
			animator[name + "Run"].speed = 1; // вернуть скорость анимации
			runSpeed = baseRunSpeed; // вернуть скорость
		}
	}
	
	private void Update()
	{	
		if(allive) // проверка жив ли сейчас
		{
			if(Time.time > scanTimer) // если прошло время сканирования
			{
				// The ray starts 0.3 above the pivot. After a hit the reflected direction holds
				// for scanTime, because the timer blocks the branch below. With no hit the
				// direction is re-aimed every frame.
				if(Physics.Raycast(transform.position + Vector3.up*0.3f, transform.forward,  out hit, scanDistance, barrierMask)) // если есть препятствие
				{
					scanTimer = Time.time + scanTime; // сбросить таймер
					targetDir = Vector3.Reflect(transform.forward, hit.normal); // отразить от поверхности
				}else // если нет препятствий
				{
					if(!targetObj) // если цели пока нет
					{
						targetDir = targetPos - transform.position; // двигать к точке перемещения
					}else if(enemyType == EnemyType.Herbivore) // если цель есть и тип травоядный
					{
						targetDir = targetObj.position - transform.position; // двигать к цели
					}else if(enemyType == EnemyType.Loot) // если цель есть и тип лут
					{
						targetDir = transform.position - targetObj.position; // двигать прочь от цели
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
					animator.CrossFade(name + "Idle", 0.2f); // воспроизвести начальный анимацию
					steepSound.pitch = 0; // сбросить питч
					moveSpeed = 0; // остановить персонажа
					
					if(Time.time > patrulTimer) // если пришло время
					{
						// Points lie around the start position, but the 3-unit minimum is measured
						// from the current position. A closer point restarts the wait.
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
					
					// Arrival tolerance is 1 unit. The distance is flat because targetPos takes
					// the current height.
					if(targetDist > 1) // пока не пришли
					{
						animator.CrossFade(name + "Walk", 0.2f); // воспроизвести анимацию ходьбы
						steepSound.pitch = 0.7f; // сменить питч
						moveSpeed = walkSpeed; // двигаемся шагом
					}else{ // когда пришли
						patrolPhase = 0; // начать нулевую фаза
					}
				}
			}else // если цель уже есть
			{
				targetDist = Vector3.Distance(targetObj.position, transform.position); // вычислить дистанцию до цели

				if(targetDist > attackDistance) // если цель далеко
				{
					animator.CrossFade(name + "Run", 0.2f); // воспроизвести анимацию бега
					steepSound.pitch = 1.2f; // сменить питч
					moveSpeed = runSpeed; // двигаемся бегом
					// Clip 0 is the chase sound; TargetAttack picks only from index 1 up.
					if(!actionSound.isPlaying) // если по нему не играет
					{
						actionSound.clip = attackClips[0]; // назначить клип
						actionSound.Play(); // воспроизвести звук
					}
				}else // если цель близко
				{
					if(enemyType == EnemyType.Loot) // если цель на луте
					{
						enemyType = EnemyType.Predator; // перейти к типу хищник
					}
					if(targetScr && targetScr.allive) // если цель жива
					{
						animator.CrossFade(name + "Attack0", 0.2f); // воспроизвести анимцию атаки
						// attackTimer allows one hit per attackTime while in range.
						if(Time.time > attackTimer) // когда прошло время атаки
						{
							attackTimer = Time.time + attackTime; // сбросить таймер
							StartCoroutine("TargetAttack"); // начать алгоритм атаки
						}
					}else // если цель мертва
					{
						targetObj = null; // обнулить цель
						patrolPhase = 0; // перейти к начальной фазе
					}
				}
				
				if(targetDist > alarmDistance) // если цель далеко
				{
					targetObj = null; // обнуляем цель
					marker.enabled = false; // выключить маркер
					patrolPhase = 0; // начать нулевую фазу патруля
				}
			}

			// With no sideways movement, roundTimer opens a roundTime window in which the
			// direction is randomised every frame. The timer rearms only after it has expired.
			if(mover.velocity.x == 0 && mover.velocity.z == 0) // когда перемещения по сторонам нет
			{
				if(Time.time > roundTimer) // если прошло время проверки
				{
					roundTimer = Time.time + roundTime; // сброс таймер
				}
			}
			
			if(Time.time < roundTimer) // пока не истекло время ожидания
			{
				targetDir = new Vector3(Random.Range(-1.0f, 1.0f), targetDir.y, Random.Range(-1.0f, 1.0f)); // заменить направление
			}
			
			transform.forward = Vector3.Lerp(transform.forward, targetDir, Time.deltaTime*rotSpeed*2); // вращение в сторону
			// Keeps only yaw, so the Lerp above cannot tilt the body.
			transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0); // коррекция вращения

			if(mover.enabled && moveSpeed > 0) // если включен контроллер и задана скоросить
			{
				 // Gravity is applied only while moving.
				 mover.Move((transform.forward*moveSpeed + Vector3.down*gravity)*Time.deltaTime); // перемещение
			}
			
			// Pitch 0 marks standing still, so step sounds play only while walking or running.
			if(!steepSound.isPlaying && steepSound.pitch > 0) // если не идет воспроизведение и установлен питч
			{
				steepSound.clip = steepClips[Random.Range(0, steepClips.Length)]; // назначить клип
				steepSound.Play(); // воспроизвести звук
			}
		}
	}
	
	private IEnumerator TargetSearch() // поиск цели
	{
		// Only Player-tagged colliders count, and the last one found wins.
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
				if(hit.tag == "Player") // если игрок
				{
					marker.enabled = true; // включить маркер
					tempObj = hit.transform; // записываем объект
					targetScr = tempObj.GetComponent<PlayerParam>(); // запичываем в скрипт
				}
			}
			// tempObj is tested first; when it is set, targetScr came from the same scan.
			if(tempObj && targetScr.allive) // если во временном объекте что-то есть и он жив
			{
				targetObj = tempObj; // позаимствовать объект
			}
		}
		yield return null;
	}
	
	private IEnumerator TargetAttack() // запустить атаку
	{
		steepSound.pitch = 0; // сбросить питч
		// Integer max is exclusive, so this needs at least two clips and never picks clip 0.
		actionSound.clip = attackClips[Random.Range(1, attackClips.Length)]; // назначить клип
		actionSound.Play(); // проиграть звук
		targetScr.ApplyDamage(bleedingDamage, poisonDamage, mentalDamage); // отправить урон по цели
		yield return null;
	}

	public void ApplyTotalDamage(float damage, string damageType) // применить урон по боту
	{
		curDamage = damage; // записываем урон
		curDamageType = damageType; // записываем тип урона
		// StartCoroutine runs the coroutine up to its first yield at once, so curDamage and
		// curDamageType are used before another hit can overwrite them.
		StartCoroutine("ApplyCurrentDamage"); // запустить алгоритм реакции
	}
	
	private IEnumerator ApplyCurrentDamage() // реакция на урон
	{
		curCondition -= curDamage; // уменьшить состояние
		curDamage = 0; // сбросить урон
		if(curCondition > 0 && allive) // если состояние положительно и он жив
		{
			animator.Play(name + "Hit0"); // воспроизвести анимцию задеть
			steepSound.pitch = 0; // сбросить питч
			// damageClips index 0 is the death sound; hit sounds use index 1 and up.
			actionSound.clip = damageClips[Random.Range(1, damageClips.Length)]; // назначить клип
			actionSound.Play(); // проиграть звук
			
			if(curCondition <= condition*panicLevel && panicOrder) // если до уровня паники
			{
				// panicOrder lets panic start only once until FixedUpdate ends it.
				panicOrder = false; // запретить смену типа
				enemyType = panicType; // сменить тип
				animator[name + "Run"].speed = 1.5f; // сменить скорость анимации
				runSpeed = rageSpeed; // сменить скорость бега
			}
		}
		
		// The allive guard makes the death block run only once, even if more hits arrive.
		if(curCondition <= 0 && allive) // если состояние меньше 0 и бот жив
		{
			allive = false; // запретить взаимодействие
			curCondition = 0; // обнулить состояние
			lootCol.enabled = true; // включить лут
			animator.Play(name + "Die"); // воспроизвести анимцию смерти
			steepSound.enabled = false; // выключить клип ходьбы
			actionSound.clip = damageClips[0]; // назначить клип
			// Removal is scheduled removeDelay seconds after death.
			StartCoroutine("DelayedRemoval", removeDelay); // начать алгоритм удаления	
			actionSound.Play(); // проиграть звук
			if(mover.enabled)
			{
				// DelayedRemoval sets the center back to (0, 1, 0.1) when the object is reused.
				mover.center = new Vector3(0, -1, 0.1f); // сместить центр
			}
			mover.enabled = false; // выключить контроллер
			if(questMsg)
			{
				questMsg.QuestFinalized(); // завершить квест
			}
			// Counts kills with damage type "Weapon" in PlayerPrefs, skipping objects named Boar.
			if(name != "Boar" && curDamageType == "Weapon") // если мутант от выстрела
			{
				newValue = PlayerPrefs.GetInt("Achievement 4") + 1; // пополнить счет
				PlayerPrefs.SetInt("Achievement 4", newValue); // сохранить счет
				curDamageType = "Empty"; // опустошить тип
			}
		}
		
		if(!allive) // если мертв
		{
			// Sinks 0.0003 per step while Die plays; loot becomes available only after that.
			while(animator.IsPlaying(name + "Die")) // пока анимация не закончена
			{
				transform.position -= new Vector3(0, 0.0003f, 0); // опустить на пару мм
				yield return new WaitForSeconds(0.01f); // ждем несколько мс
			}
			marker.enabled = false; // выключить маркер
			lootOrder = true; // для применения лута
		}
	}
	
	private IEnumerator ProductionLoot() // клонировать лут
	{
		if(lootOrder) // если нужно отобразить лут
		{
			// Cleared first, so repeated calls during the wait below do nothing.
			lootOrder = false; // для нескольких сработок
			if(lootScr && lootScr.gameObject.activeSelf) // если назначен лут и он активен
			{
				// Shows a pickup message with the loot's name, icon and msgColor for one second
				// before Picuped.
				GameObject plrInfo = Instantiate(guiMng.plrInformer, Vector3.zero, Quaternion.identity) as GameObject; // склонировать
				plrInfo.name = guiMng.plrInformer.name; // уравнять имена
				
				GUITexture plrInfoTexture = plrInfo.GetComponent<GUITexture>(); // получить текстуру сообщения
				GUIText plrInfoText = plrInfo.GetComponent<GUIText>(); // получить текст сообщения
				plrInfoText.text = lootScr.name + " +1"; // установить текст
				plrInfoTexture.texture = lootScr.icon; // установить иконку
				plrInfoText.color = msgColor; // установить цвет
				yield return new WaitForSeconds(1); // ждем несколько с
				lootScr.StartCoroutine("Picuped"); // отправить объявление
			}
			// Runs even when there is no active loot, so every looted body is removed.
			StartCoroutine("DelayedRemoval", 3f); // начать задержку
		}
		yield return null;
	}
	
	private IEnumerator DelayedRemoval(float curDelay) // алгоритм удаления
	{
		yield return new WaitForSeconds(curDelay); // ждем
		
		Vector3 lastPos = transform.position; // записываем позицию
		// Sinks 1 unit in steps of 0.0003: about 3,334 steps of at least 0.01 s each, so 33 s or
		// more.
		while(transform.position.y > lastPos.y - 1) // пока не ушел вертикально вниз
		{
			transform.position -= new Vector3(0, 0.0003f, 0); // опустить на пару мм
			yield return new WaitForSeconds(0.01f); // ждем несколько мс
		}

		if(spawnCtrl)
		{
			spawnCtrl.StartCoroutine("MonsterReset"); // вернуть на спавн
		}

		// Quest objects are reset and disabled for reuse; all others are destroyed.
		if(questMsg) // если есть квест
		{
			mover.center = new Vector3(0, 1, 0.1f); // вернуть центр
			transform.position = startPos; // вернуть позицию
			// Deactivating stops this object's coroutines, but the rest of this step still runs
			// because no yield follows.
			gameObject.SetActive(false);
			steepSound.enabled = true; // вернуть клип
			curCondition = condition; // вернуть состояние
			lootCol.enabled = false; // выключить лут
			mover.enabled = true; // включить перемещения
			targetObj = null; // обнулить цель
			patrolPhase = 0; // обнулить фазу
			allive = true; // оживить
		}else // если задачи нет
		{
			Destroy(gameObject, 0); // удаление
		}
	}
}
