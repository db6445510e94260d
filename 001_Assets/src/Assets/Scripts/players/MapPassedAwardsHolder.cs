/*
 * Packs a 3-bit award state per map into one 64-bit value. Map n occupies bits 3n to 3n+2, so map
 * 2 is (value >> 6) & 7. getMapPassedAsList returns the states of maps 0 to 9.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapPassedAwardsHolder
{

    public ulong map_passed_awards = 0;

    public MapPassedAwardsHolder()
    {

    }

    public void fromBytes(MyBinaryReader bytes)
    {
        map_passed_awards = bytes.ReadUInt64();
    }

    public byte getMapPassedInData(byte map_id)
    {
        int bits = 3 * map_id;

        ulong passed_data = ((map_passed_awards >> bits) & 0x07);
        return (byte)passed_data;
    }    

    public List<byte> getMapPassedAsList()
    {
        List<byte> passed_maps = new List<byte>();
        for (byte i = 0; i < 10; i++) {
            passed_maps.Add(getMapPassedInData(i));
        }
        return passed_maps;
    }
}
