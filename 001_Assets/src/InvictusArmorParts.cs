// A part of the invictus armor is its level: part N is had when the armor item's level is N or more.
public enum InvictusArmorParts : byte {
        INVICTUS_ARMOR_PART_NONE = 0
}
