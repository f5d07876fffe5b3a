using UnityEngine;

public class DamageManager : MonoBehaviour 
{
	public EnemyControl enemyScr;
	public float headKoef = 3; // множитель повреждений на голову
	
	private float totalDamage; // полный урон по объекту
	private string curDamageType; // текущий тип урона по объекту

	public void ApplyDamage(float damage, string damageType) // приложить урон
	{
		curDamageType = damageType;
		// The tag of this collider picks the multiplier; for example, 10 damage on Head with
		// headKoef 3 sends 30.
		if(tag == "Head") // если голова
		{
			totalDamage = damage*headKoef; // умножить урон на коэффициет по голове
		}else if(tag == "Body") // если тело
		{
			totalDamage = damage; // урон не меняется
		}
		enemyScr.ApplyTotalDamage(totalDamage, curDamageType); // отправить урон
		curDamageType = "Empty"; // опустошить текущий тип
	}

	public void ProductionLoot(int a) // склонировать лут
	{
		// Started by name on enemyScr, so the coroutine runs on the enemy's script.
		enemyScr.StartCoroutine("ProductionLoot"); // запустить метод
	}
}
