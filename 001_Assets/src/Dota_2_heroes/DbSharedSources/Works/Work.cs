/*
 * Represents one timed workshop job with its stones and a result-collected flag. Remaining time
 * and the crystal speed-up price are derived from MyTime.curTime, which is measured like
 * finish_time in tenths of a second.
 */
using System;

public class Work
{
	private const byte WORK_RESULT_GOT = 1;

	public int work_id;
	public StoneType stone_type;
	public byte stones_count;
	public byte flags;
	public UInt64 finish_time; 		// время окончания текущей работы.

	public Work()
	{
	}
	
	public void fromBytes(MyBinaryReader bytes)
	{
		work_id = bytes.ReadInt32();
		stone_type = (StoneType)bytes.ReadByte();
		stones_count = bytes.ReadByte();
		flags = bytes.ReadByte();
		finish_time = bytes.ReadUInt64();
	}

	public float secondsToFinish()
	{
		return (float)tenthsOfSecondToFinish() / 10f;
	}

	public UInt64 tenthsOfSecondToFinish()
	{
		// Checked first because finish_time - curTime on UInt64 would wrap to a huge value once
		// the time has passed.
		if (finish_time < MyTime.curTime)
		{
			return 0;
		}

		return finish_time - MyTime.curTime;
	}


	public int crystalsToSpeedUpWork()
	{
		float result_sec = secondsToFinish();
		if (result_sec <= 0)
			return 0;

		// Each started hour costs 5. With 5400 seconds left, 1 + 1 = 2 hours gives 10 crystals;
		// with 100 seconds left the price is 5.
		int crystals_cost = (int)(result_sec / 3600f) + 1;// Почасовая оплата.
		crystals_cost *= 5;

		return crystals_cost;
	}

	public float timeToChangeCrystalsToSpeedUpWork()
	{
		float result_sec = secondsToFinish();
		if (result_sec <= 0)
			return 0;

		// Seconds until the price drops a tier. With 5400 seconds left this is 1801, after which
		// 3599 remain and the price falls to 5.
		float res = result_sec % 3600f + 1; //  Почасовая оплата.

		return res;
	}

	public void setWorkResultGot()
	{
		flags |= WORK_RESULT_GOT;
	}

	public bool isWorkResultGot()
	{
		return (flags & WORK_RESULT_GOT) != 0;
	}

	public bool isDone()
	{
		return MyTime.curTime >= finish_time;
	}

	// только для дебагового использования
	public void speedUpWork()
	{
		finish_time = MyTime.curTime;
	}
}
