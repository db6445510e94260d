// Ranks in ascending order; the value is the number of the rank sprite ("Rank0<value>").
public enum RankForRate : byte {
        RFR_ADEPT = 1,
        RFR_GLADIATOR = 2,
        RFR_MASTER = 3,
        RFR_DESTROYER = 4,
        RFR_LEGEND = 5,
        RFR_OVERLORD = 6,
        RFR_INVICTUS = 7,
        RFR_GOD = 8
}
