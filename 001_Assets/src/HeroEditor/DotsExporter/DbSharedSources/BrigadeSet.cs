/// <summary>
/// Holds a five-slot unit lineup in positions n1, n2, n3, f1 and f2, each a BarrackItemId where
/// NO_HERO_ID marks an empty slot. The byte formats, asArray and the array form of setBrigade all
/// use the same n1, n2, n3, f1, f2 order, so their data can be used in place of one another.
/// Lookups scan the slots in that order and report POS_RESERVE when nothing matches or no slot is
/// free.
/// </summary>
public class BrigadeSet
{
	public BarrackItemId n1,n2,n3,f1,f2;

	public BrigadeSet()
	{
	}

	public void fromBytes(MyBinaryReader bytes)
	{
		n1 = (BarrackItemId)bytes.ReadUInt16();
		n2 = (BarrackItemId)bytes.ReadUInt16();
		n3 = (BarrackItemId)bytes.ReadUInt16();
		f1 = (BarrackItemId)bytes.ReadUInt16();
		f2 = (BarrackItemId)bytes.ReadUInt16();
	}

	public void toBytes(ref ByteArray bytes)
	{
		// Written as 16-bit shorts in the order fromBytes reads them, so an id above 32767 is sent
		// as a negative short and reads back unchanged as UInt16.
		bytes.writeShort((short)n1);
		bytes.writeShort((short)n2);
		bytes.writeShort((short)n3);
		bytes.writeShort((short)f1);
		bytes.writeShort((short)f2);
	}

	public void changeBrigade(UnitPos unit_pos, BarrackItemId barrack_item_id)
	{
		// Positions other than the five slots, such as POS_RESERVE, are ignored.
		switch(unit_pos)
		{
			case UnitPos.POS_F1:
				f1 = barrack_item_id;
			break;

			case UnitPos.POS_F2:
				f2 = barrack_item_id;
			break;

			case UnitPos.POS_N1:
				n1 = barrack_item_id;
			break;
			
			case UnitPos.POS_N2:
				n2 = barrack_item_id;
			break;
			
			case UnitPos.POS_N3:
				n3 = barrack_item_id;
			break;
		}
	}
	
	public void setBrigade(BrigadeSet brigade_set)
	{
		f1 = brigade_set.f1;
		f2 = brigade_set.f2;
		n1 = brigade_set.n1;
		n2 = brigade_set.n2;
		n3 = brigade_set.n3;
	}
	
	public bool isEmpty()
	{
		if (n1 != BarrackItemId.NO_HERO_ID)
			return false;
		if (n2 != BarrackItemId.NO_HERO_ID)
			return false;
		if (n3 != BarrackItemId.NO_HERO_ID)
			return false;
		if (f1 != BarrackItemId.NO_HERO_ID)
			return false;
		if (f2 != BarrackItemId.NO_HERO_ID)
			return false;
		
		return true;
	}

	public UnitPos emptyUnitPos()
	{
		// Returns the first free slot in n1 to f2 order, for example POS_N3 when only n1 and n2
		// are taken.
		if (n1 == BarrackItemId.NO_HERO_ID)
			return UnitPos.POS_N1;
		if (n2 == BarrackItemId.NO_HERO_ID)
			return UnitPos.POS_N2;
		if (n3 == BarrackItemId.NO_HERO_ID)
			return UnitPos.POS_N3;
		if (f1 == BarrackItemId.NO_HERO_ID)
			return UnitPos.POS_F1;
		if (f2 == BarrackItemId.NO_HERO_ID)
			return UnitPos.POS_F2;

		return UnitPos.POS_RESERVE;
	}
	
	public bool hasBrigadeUnitById(BarrackItemId barrack_item_id)
	{
		if (n1 == barrack_item_id)
			return true;
		if (n2 == barrack_item_id)
			return true;
		if (n3 == barrack_item_id)
			return true;
		if (f1 == barrack_item_id)
			return true;
		if (f2 == barrack_item_id)
			return true;
			
		return false;
	}
	
	public UnitPos unitPos_ByBarrackItemId(BarrackItemId barrack_item_id)
	{
		// Returns the first matching slot, so asking for NO_HERO_ID gives the first empty slot.
		if (n1 == barrack_item_id)
			return UnitPos.POS_N1;
		if (n2 == barrack_item_id)
			return UnitPos.POS_N2;
		if (n3 == barrack_item_id)
			return UnitPos.POS_N3;
		if (f1 == barrack_item_id)
			return UnitPos.POS_F1;
		if (f2 == barrack_item_id)
			return UnitPos.POS_F2;

		return UnitPos.POS_RESERVE;
	}
	
	public BarrackItemId getBarrackItemId_ByPos(UnitPos unit_pos)
	{
		switch(unit_pos)
		{
			case UnitPos.POS_F1:
				return f1;
			case UnitPos.POS_F2:
				return f2;
			case UnitPos.POS_N1:
				return n1;
			case UnitPos.POS_N2:
				return n2;
			case UnitPos.POS_N3:
				return n3;
		}
	
		return BarrackItemId.NO_HERO_ID;
	}
	
	public BarrackItemId[] asArray()
	{
		BarrackItemId[] arr = new BarrackItemId[] {n1, n2, n3, f1, f2};
		return arr;
	}

	public void setBrigade(UnitHero[] brigade_uhs)
	{
		BarrackItemId[] barrack_item_ids = new BarrackItemId[brigade_uhs.Length];
		for (int i = 0; i < brigade_uhs.Length; i++)
		{
			// Null heroes become NO_HERO_ID.
			if (brigade_uhs[i] != null)
			{
				barrack_item_ids[i] = brigade_uhs[i].barrackItemId;
			}
			else
			{
				barrack_item_ids[i] = BarrackItemId.NO_HERO_ID;
			}
		}
		setBrigade(barrack_item_ids);
	}

	public void setBrigade(BarrackItemId[] barrack_item_ids)
	{
		// The array must hold at least five entries; entries past the fifth are ignored.
		n1 = barrack_item_ids[0];
		n2 = barrack_item_ids[1];
		n3 = barrack_item_ids[2];
		f1 = barrack_item_ids[3];
		f2 = barrack_item_ids[4];
	}
}
