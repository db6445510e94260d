/*
 * struct with bitset which indicates where there are opponents with certain rate and in search.
*/
 
public class InSearchInfo {
	
	private const int BITS_IN_ULONG = 64;

	/// <summary>
	/// 32 words of 64 bits cover rates 0 to 2047. Rate r maps to bit r % 64 of word r / 64.
	/// </summary>
	private const byte RATESET_ARR_SIZE = 32;

	public ulong[] bits = new ulong[RATESET_ARR_SIZE];

	public InSearchInfo() {
	}

	public void fromBytes(MyBinaryReader bytes) {
		for(byte i = 0; i < RATESET_ARR_SIZE; i++) {
			bits[i] = bytes.ReadUInt64();
		}
	}

	/// <summary>
	/// The search is strictly below the given rate. For example, 130 gives word 2 and bit 1, so the
	/// search starts at rate 129; 128 gives bit -1, so it moves to word 1, bit 63, which is rate
	/// 127. Returns -1 when no bit is found.
	/// </summary>
	public int nearestBelow(int rate) {
		int idx = rate / BITS_IN_ULONG;
		int needed_weight = rate % BITS_IN_ULONG - 1;

		if (needed_weight < 0)
		{
			--idx;
			needed_weight = 63;
		}

		return nearestBelow(idx, needed_weight);
	}
	
	/// <summary>
	/// The search is strictly above the given rate. For example, 127 gives bit 64, so it moves to
	/// word 2, bit 0, which is rate 128.
	/// </summary>
	public int nearestAbove(int rate) {
		int idx = rate / BITS_IN_ULONG;
		int needed_weight = rate % BITS_IN_ULONG + 1;

		if (needed_weight >= BITS_IN_ULONG)
		{
			++idx;
			needed_weight = 0;
		}

		return nearestAbove(idx, needed_weight);
	}
	
	public static int minNearest() {
		return 1;
	}
	
	public static int maxNearest() {
		// Returns 32 × 64 = 2048.
		return RATESET_ARR_SIZE * 64;
	}

	private int nearestBelow(int idx, int rate) {
		if(!isIdxAndWeightCorrect(idx, rate)) {
			return -1;
		}
			
		ulong ul = bits[idx];
		// An empty word is skipped, and the search continues from the far end of the neighbouring
		// word.
		if (ul == 0)
		{
			return nearestBelow(idx - 1, BITS_IN_ULONG - 1);
		}

		for(int i = rate; i >= 0; --i) {
			bool is_set = isSet(ul, i);
			if (!is_set)
			{
				continue;
			}

			return idx * BITS_IN_ULONG + i;
		}

		return nearestBelow(idx - 1, BITS_IN_ULONG - 1);
	}
	
	private int nearestAbove(int idx, int rate) {
		if(!isIdxAndWeightCorrect(idx, rate)) {
			return -1;
		}

		ulong ul = bits[idx];
		if (ul == 0)
		{
			return nearestAbove(idx + 1, 0);
		}

		for (int i = rate; i < BITS_IN_ULONG; ++i)
		{
			bool is_set = isSet(ul, i);
			if (!is_set)
			{
				continue;
			}

			return idx * BITS_IN_ULONG + i;
		}

		return nearestAbove(idx + 1, 0);
	}

	private static bool isIdxAndWeightCorrect(int idx, int rate) {
		// Stepping past either end of the array ends the recursion with -1.
		if(idx < 0 || idx >= RATESET_ARR_SIZE) {
			return false;
		}

		if(rate < 0 || rate >= BITS_IN_ULONG) {
			return false;
		}

		return true;
	}

	private static bool isSet(ulong ul, int rate) {
		return 0 != (ul & (ulong)(((ulong)1) << rate));
	}
}
