/// <summary>
/// Bit flags for a battle. Each constant has its own bit, so they can be OR-ed together.
/// </summary>
public class BattleFlags
{
	public const byte BF_AUTO_BATTLE = 0x01;
	public const byte BF_FAST_BATTLE = 0x02;
	public const byte BF_FREE_ARENA_BATTLE = 0x04;
	// Последний бит(0x80-й) отменили, т.к. сейчас он будет устанавливаться для любого аренного боя, при этом он не может нести в себе информацию, что скорость 300%
	public const byte BF_FAST_BATTLE_WITH_MAGIC = 0x80;	// Решено было, что на распутье дотадоты, если выбрана скорость 300%, использовать быструю магию.

}
