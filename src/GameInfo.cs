/// <summary>
/// Game-wide values that the enemies read.
/// </summary>
public static class GameInfo
{
	// EnemyEgg drops a ruby up to this level, then emerald, sapphire and diamond a level apart;
	// 35 is EggMin in eEnemyTypeRange, as EnemyHat and EnemyJoker use their own Min levels.
	public static int spawnJewelLv = 35;
}
