/// <summary>
/// The equip slot view of an item that the tutorial reads.
/// </summary>
public class player_item
{
	public byte iPosx;

	public static implicit operator player_item(MysticTower.SITEM item)
	{
		if (item == null)
		{
			return null;
		}

		player_item p = new player_item();
		p.iPosx = item.iPosx;
		return p;
	}
}
