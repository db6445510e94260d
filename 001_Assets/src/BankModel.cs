/*
 * Acts as the shop model for the game's bank: static tables give the dollar price of each offer
 * tier and the crystals, gold, stones, souls or heroes that tier grants. ProductId values are
 * sorted into offer families, and the same number is cast into each family's own enum to look up a
 * price or a hero. Purchase checks read the cached viewer (GlobalCache.p_viewer) for level, VIP
 * state, what has been bought and whether a show window is open. initListeners wires server bank
 * events to handlers that re-raise them as client events. BarracksComparer orders heroes for
 * display: owned ones by strength, unowned ones by how close they are to being bought.
 */
using UnityEngine;
using System.Collections;

public sealed class BankModel
{
    /// <summary>
    /// Each call adds one more handler to each server event, so a second call would make every
    /// server bank event reach the client twice.
    /// </summary>
    public static void     initListeners()
    {
        ServerEventManagerBank.onSubscriptions              += BankModel.onSubscriptions;
        ServerEventManagerBank.onSubscriptionsBonusesInfo   += BankModel.onSubscriptionsBonusesInfo;
        ServerEventManagerBank.onOffers                     += BankModel.onOffers;
    }

    /// <summary>
    /// Carries no data; it only tells client listeners that subscription state changed, and logs a
    /// warning-level trace first.
    /// </summary>
    static void     onSubscriptions()
    {
        Dbg.logWarning("BankModel.onSubscriptions()");

        ClientEventManagerBase.invoke(ClientEventManagerBank.onSubscriptions);
    }

    /// <summary>
    /// Passes the three bonus values through to the client event in the same order they arrive, so
    /// client handlers must take (int, int, short) in that order.
    /// </summary>
    static void     onSubscriptionsBonusesInfo(int crystal_bonus, int raid_tickets_daily_bonus, short for_days)
    {
        Dbg.logWarning("BankModel.onSubscriptionsBonusesInfo()   crystal_bonus {0}   raid_tickets_daily_bonus {1}   for_days {2}"
            , crystal_bonus, raid_tickets_daily_bonus, for_days);

        ClientEventManagerBase.invoke(ClientEventManagerBank.onSubscriptionsBonusesInfo, crystal_bonus, raid_tickets_daily_bonus, for_days);
    }

    /// <summary>
    /// Relays the offers event to the client with no payload and, unlike the other two handlers,
    /// logs nothing.
    /// </summary>
    static void     onOffers()
    {
        ClientEventManagerBase.invoke(ClientEventManagerBank.onOffers);
    }
    //--------- Basic ---------

    public static BasicDisposableOfferId getBasicDisposableByBasic(BasicOfferId basic_offer_id)
    {
        // Maps a basic tier to its one-time twin with the same number. Any id outside BOI_2 to
        // BOI_6, including BOI_DEFAULT, falls back to BDOI_DEFAULT.
        switch (basic_offer_id)
        {
            case BasicOfferId.BOI_2:        return BasicDisposableOfferId.BDOI_2;
            case BasicOfferId.BOI_3:        return BasicDisposableOfferId.BDOI_3;
            case BasicOfferId.BOI_4:        return BasicDisposableOfferId.BDOI_4;
            case BasicOfferId.BOI_5:        return BasicDisposableOfferId.BDOI_5;
            case BasicOfferId.BOI_6:        return BasicDisposableOfferId.BDOI_6;
            default:                        return BasicDisposableOfferId.BDOI_DEFAULT;
        }
    }

    public static BasicOfferId  getBasicByBasicDisposable(BasicDisposableOfferId basic_disposable_offer_id)
    {
        // This is the inverse of getBasicDisposableByBasic, so converting one way and back returns
        // the starting tier for tiers 2 to 6. Any other value gives BOI_DEFAULT.
        switch (basic_disposable_offer_id)
        {
            case BasicDisposableOfferId.BDOI_2: return BasicOfferId.BOI_2;
            case BasicDisposableOfferId.BDOI_3: return BasicOfferId.BOI_3;
            case BasicDisposableOfferId.BDOI_4: return BasicOfferId.BOI_4;
            case BasicDisposableOfferId.BDOI_5: return BasicOfferId.BOI_5;
            case BasicDisposableOfferId.BDOI_6: return BasicOfferId.BOI_6;
            default:                            return BasicOfferId.BOI_DEFAULT;
        }
    }

    /// <summary>
    /// The checks run in this order and the first match wins. An id that none of the predicates
    /// list comes back as UNKNOWN.
    /// </summary>
    public static ProductType   productType(ProductId product_id)
    {
        if (isProductBasic(product_id))                 return ProductType.BASIC_OFFER;
        if (isProductBasicDisposable(product_id))       return ProductType.BASIC_DISPOSABLE_OFFER;

        if (isProductHotCheap(product_id))              return ProductType.HOT_CHEAP_OFFER;
        if (isProductHotExpensive(product_id))          return ProductType.HOT_EXPENSIVE_OFFER;

        if (isProductDisposable(product_id))            return ProductType.DISPOSABLE_OFFER;

        if (isProductHotSubscription(product_id))       return ProductType.SUBSCRIPTION_HOT;
        if (isProductSubscription(product_id))          return ProductType.SUBSCRIPTION;

        if (isProductLimitedOffer(product_id))          return ProductType.LIMITED_OFFER;

        return ProductType.UNKNOWN;
    }

    /// <summary>
    /// These four offer families grant hero souls or whole heroes, which barrackItemIdByProductId
    /// and the hot and disposable tables then resolve. Basic offers and subscriptions return false.
    /// </summary>
    public static bool          isGiveHeroOrSouls(ProductType product_type)
    {
        return  product_type == ProductType.HOT_CHEAP_OFFER ||
                product_type == ProductType.HOT_EXPENSIVE_OFFER ||
                product_type == ProductType.DISPOSABLE_OFFER ||
                product_type == ProductType.LIMITED_OFFER;
    }

    public static bool      isProductBasicDisposable(ProductId product_id)
    {
        // Membership is by explicit case labels, so a new one-time tier must be added here as well
        // as in productType's callers.
        switch (product_id)
        {
            case ProductId.PI_BASIC_DISPOSABLE_2:  
            case ProductId.PI_BASIC_DISPOSABLE_3:
            case ProductId.PI_BASIC_DISPOSABLE_4:
            case ProductId.PI_BASIC_DISPOSABLE_5:
            case ProductId.PI_BASIC_DISPOSABLE_6:  
                return true;

            default:                        return false;
        }
    }

    public static bool      isProductBasic(ProductId product_id)
    {
        // Only the five listed PI_BASIC members return true. The default branch covers every other
        // ProductId.
        switch (product_id)
        {
            case ProductId.PI_BASIC_2:  
            case ProductId.PI_BASIC_3:
            case ProductId.PI_BASIC_4:
            case ProductId.PI_BASIC_5:
            case ProductId.PI_BASIC_6:  
                return true;

            default:                        return false;
        }
    }

    public static bool      isProductDisposable(ProductId product_id)
    {
        // The switch has no default; any id not listed drops out of the switch to the false below.
        switch (product_id)
        {
            case ProductId.PI_DISPOSABLE_1:     
            case ProductId.PI_DISPOSABLE_2:     
            case ProductId.PI_DISPOSABLE_3:     return true;
        }
        return false;
    }

    public static bool      isProductHotCheap(ProductId product_id)
    {
        // Exactly four cheap hot ids are recognised here.
        switch (product_id)
        {
            case ProductId.PI_HOT_CHEAP_1:      
            case ProductId.PI_HOT_CHEAP_2:      
            case ProductId.PI_HOT_CHEAP_3:      
            case ProductId.PI_HOT_CHEAP_4:      return true;

            default:                            return false;
        }
    }

    public static bool      isProductHotExpensive(ProductId product_id)
    {
        // Exactly four expensive hot ids are recognised here.
        switch (product_id)
        {
            case ProductId.PI_HOT_EXPENSIVE_1:      
            case ProductId.PI_HOT_EXPENSIVE_2:      
            case ProductId.PI_HOT_EXPENSIVE_3:      
            case ProductId.PI_HOT_EXPENSIVE_4:      return true;

            default:                                return false;
        }
    }

    public static bool      isProductHotSubscription(ProductId product_id)
    {
        // Covers only the four hot subscription ids. The plain subscription is tested separately
        // by isProductSubscription.
        switch (product_id)
        {
            case ProductId.PI_SUBSCRIPTION_HOT_1:
            case ProductId.PI_SUBSCRIPTION_HOT_2:
            case ProductId.PI_SUBSCRIPTION_HOT_3:
            case ProductId.PI_SUBSCRIPTION_HOT_4:   return true;

            default: return false;
        }
    }

    public static bool      isProductSubscription(ProductId product_id)
    {
        // Only PI_SUBSCRIPTION_1 counts as a plain subscription.
        if (product_id == ProductId.PI_SUBSCRIPTION_1)
            return true;

        return false;
    }

    /// <summary>
    /// Private, unlike the other predicates, so outside code can only reach this classification
    /// through productType.
    /// </summary>
    static bool     isProductLimitedOffer(ProductId product_id)
    {
        if (product_id == ProductId.PI_LIMITED_1)
            return true;
        return false;
    }


    /// <summary>
    /// The VIP bonus is taken on the offer's own crystals. For example, LOI_1 gives 2000 crystals,
    /// and at a 10 percent VIP level that is 2000 + 200 = 2200.
    /// </summary>
    public static int   allCrystalsByLimitedOffer(LimitedOfferId offer_id, byte vip_level)
    {
        int crystals_by_offer = crystalsForLimitedOffer(offer_id);
        int vip_bonus = vipBonus(crystals_by_offer, vip_level);

        int total = crystals_by_offer + vip_bonus;
        return total;
    }

    /// <summary>
    /// The one-time bonus is added on top but is not part of the VIP base. For example, BDOI_3 is
    /// 2200 base plus 2200 bonus, and at 10 percent VIP it adds 220 on the base alone, for 4620.
    /// </summary>
    public static int    allCrystalsByBasicDisposable(BasicDisposableOfferId basic_disposable_offer_id, byte vip_level)
    {
        int crystals_by_offer = crystalsByBasicDisposable(basic_disposable_offer_id);
        int crystals_bonus_by_offer = crystalBonusByBasicDisposable(basic_disposable_offer_id);
        int vip_bonus = vipBonus(crystals_by_offer, vip_level);

        int total = crystals_by_offer + crystals_bonus_by_offer + vip_bonus;
        return total;
    }

    /// <summary>
    /// Uses the same base plus VIP bonus formula as the limited offer. For example, BOI_4 is 6000
    /// crystals, and at 5 percent VIP it totals 6300.
    /// </summary>
    public static int    allCrystalsByBasicOffer(BasicOfferId basic_offer_id, byte vip_level)
    {
        int crystals_by_offer = crystalsByBasicOffer(basic_offer_id);

        int vip_bonus = vipBonus(crystals_by_offer, vip_level);

        int total = crystals_by_offer + vip_bonus;
        return total;
    }

    /// <summary>
    /// Ten VIP points per dollar. A 25 dollar purchase gives 250 points.
    /// </summary>
    public static int         vipPoints(int usd)
    {
        return usd * 10;
    }

    /// <summary>
    /// The percentage comes from Vip for this level. Integer division drops any fraction, so 2200
    /// crystals at 7 percent gives 15400 / 100 = 154, not 154.0. A zero percentage gives no bonus.
    /// </summary>
    public static int    vipBonus(int crystals, byte vip_level)
    {
        int percentage = Vip.additionalCrystallsPercentage(vip_level);
        return crystals * percentage / 100;
    }

    public static int    usdForBasicOffer(BasicOfferId basic_offer_id)
    {
        // Prices are whole dollars. BOI_DEFAULT and any unknown id price at 0, which
        // usdForAnyProductId reads as no match.
        switch (basic_offer_id)
        {
            case BasicOfferId.BOI_DEFAULT:      return 0;
            case BasicOfferId.BOI_2:            return 5;
            case BasicOfferId.BOI_3:            return 10;
            case BasicOfferId.BOI_4:            return 25;
            case BasicOfferId.BOI_5:            return 50;
            case BasicOfferId.BOI_6:            return 100;
            default:                            return 0;
        }
    }

    public static int    crystalsByBasicOffer(BasicOfferId basic_offer_id)
    {
        // Crystal amounts run in step with usdForBasicOffer. For example, tier 3 costs 10 and
        // gives 2200.
        switch (basic_offer_id)
        {
            case BasicOfferId.BOI_DEFAULT:      return 0;
            case BasicOfferId.BOI_2:            return 1000;
            case BasicOfferId.BOI_3:            return 2200;
            case BasicOfferId.BOI_4:            return 6000;
            case BasicOfferId.BOI_5:            return 12800;
            case BasicOfferId.BOI_6:            return 28000;
            default:                            return 0;
        }
    }

    //--------- BasicDisposable ---------
    public static int    usdForBasicDisposable(BasicDisposableOfferId basic_disposable_offer_id)
    {
        // One-time tiers cost exactly the same as their basic counterparts. This reuses the basic
        // price table, so changing a basic price changes both.
        switch (basic_disposable_offer_id)
        {
            case BasicDisposableOfferId.BDOI_DEFAULT:      return 0;
            case BasicDisposableOfferId.BDOI_2:            return usdForBasicOffer( BasicOfferId.BOI_2);
            case BasicDisposableOfferId.BDOI_3:            return usdForBasicOffer( BasicOfferId.BOI_3);
            case BasicDisposableOfferId.BDOI_4:            return usdForBasicOffer( BasicOfferId.BOI_4);
            case BasicDisposableOfferId.BDOI_5:            return usdForBasicOffer( BasicOfferId.BOI_5);
            case BasicDisposableOfferId.BDOI_6:            return usdForBasicOffer( BasicOfferId.BOI_6);
            default:                            return 0;
        }
    }

    public static int    crystalsByBasicDisposable(BasicDisposableOfferId basic_disposable_offer_id)
    {
        // Base crystals are likewise borrowed from the basic table. What sets the one-time offer
        // apart is crystalBonusByBasicDisposable.
        switch (basic_disposable_offer_id)
        {
            case BasicDisposableOfferId.BDOI_DEFAULT:      return 0;
            case BasicDisposableOfferId.BDOI_2:            return crystalsByBasicOffer(BasicOfferId.BOI_2);
            case BasicDisposableOfferId.BDOI_3:            return crystalsByBasicOffer(BasicOfferId.BOI_3);
            case BasicDisposableOfferId.BDOI_4:            return crystalsByBasicOffer(BasicOfferId.BOI_4);
            case BasicDisposableOfferId.BDOI_5:            return crystalsByBasicOffer(BasicOfferId.BOI_5);
            case BasicDisposableOfferId.BDOI_6:            return crystalsByBasicOffer(BasicOfferId.BOI_6);
            default:                                return 0;
        }
    }

    public static int    crystalBonusByBasicDisposable(BasicDisposableOfferId basic_disposable_offer_id)
    {
        // Each bonus equals the tier's base crystals, so a one-time purchase grants twice the
        // crystals of the basic offer before VIP. For example, BDOI_6 is 28000 + 28000.
        switch (basic_disposable_offer_id)
        {
            case BasicDisposableOfferId.BDOI_DEFAULT:      return 0;
            case BasicDisposableOfferId.BDOI_2:            return 1000;
            case BasicDisposableOfferId.BDOI_3:            return 2200;
            case BasicDisposableOfferId.BDOI_4:            return 6000;
            case BasicDisposableOfferId.BDOI_5:            return 12800;
            case BasicDisposableOfferId.BDOI_6:            return 28000;
            default:                                return 0;
        }
    }

    //--------- Hot ---------

    public static int    usdForHotOffer(HotOfferId hot_offer_id)
    {
        // The cheap tiers cost 3 to 15 dollars and the expensive tiers 50 to 150. HOI_DEFAULT and
        // unknown ids cost 0.
        switch (hot_offer_id)
        {
            case HotOfferId.HOI_DEFAULT:        return 0;
            case HotOfferId.HOI_CHEAP_1:        return 3;
            case HotOfferId.HOI_CHEAP_2:        return 5;
            case HotOfferId.HOI_CHEAP_3:        return 10;
            case HotOfferId.HOI_CHEAP_4:        return 15;
            case HotOfferId.HOI_EXPENSIVE_1:    return 50;
            case HotOfferId.HOI_EXPENSIVE_2:    return 70;
            case HotOfferId.HOI_EXPENSIVE_3:    return 100;
            case HotOfferId.HOI_EXPENSIVE_4:    return 150;

            default:                            return 0;
        }
    }

    public static int    crystalsByHotOffer(HotOfferId hot_offer_id)
    {
        // Crystals granted by each hot tier. It is read together with the soul, hero and stone
        // tables below for the same id.
        switch (hot_offer_id)
        {
            case HotOfferId.HOI_DEFAULT:        return 0;
            case HotOfferId.HOI_CHEAP_1:        return 1200;
            case HotOfferId.HOI_CHEAP_2:        return 2000;
            case HotOfferId.HOI_CHEAP_3:        return 4200;
            case HotOfferId.HOI_CHEAP_4:        return 6700;
            case HotOfferId.HOI_EXPENSIVE_1:    return 24000;
            case HotOfferId.HOI_EXPENSIVE_2:    return 35000;
            case HotOfferId.HOI_EXPENSIVE_3:    return 54000;
            case HotOfferId.HOI_EXPENSIVE_4:    return 90000;

            default:                            return 0;
        }
    }

    public static BarrackItemId  soulIdByHotOffer(HotOfferId hot_offer_id)
    {
        // Names the hero whose souls the offer grants. Expensive tiers 3 and 4 grant a whole hero
        // instead of souls, so they return NO_HERO_ID here and a hero in barrackItemIdByHotOffer.
        switch (hot_offer_id)
        {
            case HotOfferId.HOI_DEFAULT:        return BarrackItemId.NO_HERO_ID;
            case HotOfferId.HOI_CHEAP_1:        return BarrackItemId.HERO_LINA;
            case HotOfferId.HOI_CHEAP_2:        return BarrackItemId.HERO_LIFESTEALER_GIRL;
            case HotOfferId.HOI_CHEAP_3:        return BarrackItemId.HERO_TROLL;
            case HotOfferId.HOI_CHEAP_4:        return BarrackItemId.HERO_GOLEM;
            case HotOfferId.HOI_EXPENSIVE_1:    return BarrackItemId.HERO_PROPHET_1;
            case HotOfferId.HOI_EXPENSIVE_2:    return BarrackItemId.HERO_PROPHET_3;
            case HotOfferId.HOI_EXPENSIVE_3:    
            case HotOfferId.HOI_EXPENSIVE_4:    return BarrackItemId.NO_HERO_ID;

            default:                            return BarrackItemId.NO_HERO_ID;
        }
    }

    public static byte   soulsCountByHotOffer(HotOfferId hot_offer_id)
    {
        // This pairs with soulIdByHotOffer. Cheap tiers give 10 souls, expensive 1 and 2 give 20,
        // and expensive 3 and 4 give none because they grant a hero.
        switch (hot_offer_id)
        {
            case HotOfferId.HOI_DEFAULT:        return 0;
            case HotOfferId.HOI_CHEAP_1:        
            case HotOfferId.HOI_CHEAP_2:        
            case HotOfferId.HOI_CHEAP_3:        
            case HotOfferId.HOI_CHEAP_4:        return 10;
            case HotOfferId.HOI_EXPENSIVE_1:    
            case HotOfferId.HOI_EXPENSIVE_2:    return 20;
            case HotOfferId.HOI_EXPENSIVE_3:    
            case HotOfferId.HOI_EXPENSIVE_4:    return 0;

            default:                            return 0;
        }
    }

    public static BarrackItemId    barrackItemIdByHotOffer(HotOfferId hot_offer_id)
    {
        // Only expensive tiers 3 and 4 grant a whole hero. Every other hot id returns NO_HERO_ID,
        // the mirror image of soulIdByHotOffer.
        switch (hot_offer_id)
        {
            case HotOfferId.HOI_DEFAULT:        return BarrackItemId.NO_HERO_ID;
            case HotOfferId.HOI_CHEAP_1:        
            case HotOfferId.HOI_CHEAP_2:        
            case HotOfferId.HOI_CHEAP_3:        
            case HotOfferId.HOI_CHEAP_4:        return BarrackItemId.NO_HERO_ID;
            case HotOfferId.HOI_EXPENSIVE_1:    
            case HotOfferId.HOI_EXPENSIVE_2:    return BarrackItemId.NO_HERO_ID;
            case HotOfferId.HOI_EXPENSIVE_3:    return BarrackItemId.HERO_MEDUZA;
            case HotOfferId.HOI_EXPENSIVE_4:    return BarrackItemId.HERO_GRIFON;

            default:                            return BarrackItemId.NO_HERO_ID;
        }
    }

    public static bool      isHotOfferCheap(HotOfferId hot_offer_id)
    {
        // These are range tests on the enum's numeric values, so any member whose value lies
        // between the two ends counts. They depend on the members being declared in that
        // contiguous order.
        if (hot_offer_id >= HotOfferId.HOI_CHEAP_1 && hot_offer_id <= HotOfferId.HOI_CHEAP_4)
            return true;

        if (hot_offer_id >= HotOfferId.HOI_EXPENSIVE_1 && hot_offer_id <= HotOfferId.HOI_EXPENSIVE_4)
            return false;

        // Reached for HOI_DEFAULT or any value outside both ranges. Such an id is logged and
        // treated as not cheap.
        Dbg.logWarning("Offers.isHotOfferCheap( hot_offer_id {0} ) HotOfferId is not HotOffer!", hot_offer_id);
        return false;
    }

    public static int    stonesCountByHotOffer(HotOfferId hot_offer_id)
    {
        // Stone counts rise with price, from 5 for the cheapest hot tier to 80 for the dearest.
        switch (hot_offer_id)
        {
            case HotOfferId.HOI_DEFAULT:        return 0;
            case HotOfferId.HOI_CHEAP_1:        return 5;
            case HotOfferId.HOI_CHEAP_2:        return 10;
            case HotOfferId.HOI_CHEAP_3:        return 15;
            case HotOfferId.HOI_CHEAP_4:        return 20;
            case HotOfferId.HOI_EXPENSIVE_1:    return 30;
            case HotOfferId.HOI_EXPENSIVE_2:    return 40;
            case HotOfferId.HOI_EXPENSIVE_3:    return 50;
            case HotOfferId.HOI_EXPENSIVE_4:    return 80;
            default:                            return 0;
        }
    }

    /// <summary>
    /// Reads the cached viewer's offers, so it reflects the last state received. The result is
    /// false outside the cheap show window, and also once all four cheap tiers are bought.
    /// </summary>
    public static bool      canBuyHotCheapOffers()
    {
        Offers offers = GlobalCache.p_viewer.offers;

        if (!offers.isHotCheapShowTime())
            return false;

        if ( offers.isHotOfferBought(HotOfferId.HOI_CHEAP_1)    &&
             offers.isHotOfferBought(HotOfferId.HOI_CHEAP_2)    &&
             offers.isHotOfferBought(HotOfferId.HOI_CHEAP_3)    &&
             offers.isHotOfferBought(HotOfferId.HOI_CHEAP_4)    )
            return false;

        return true;
    }
    
    /// <summary>
    /// Works like canBuyHotCheapOffers but uses the expensive show window and tiers.
    /// </summary>
    public static bool      canBuyHotExpensiveOffers()
    {
        Offers offers = GlobalCache.p_viewer.offers;

        if (!offers.isHotExpensiveShowTime())
            return false;

        if (offers.isHotOfferBought(HotOfferId.HOI_EXPENSIVE_1) &&
            offers.isHotOfferBought(HotOfferId.HOI_EXPENSIVE_2) &&
            offers.isHotOfferBought(HotOfferId.HOI_EXPENSIVE_3) &&
            offers.isHotOfferBought(HotOfferId.HOI_EXPENSIVE_4) )
            return false;

        return true;
    }
    //--------- Subscription ---------


    public static int    usdForSubscription(SubscriptionId subscription_id)
    {
        // SI_1 is the plain subscription and the SI_HOT members are the hot ones. SI_DEFAULT and
        // unknown ids cost 0.
        switch (subscription_id)
        {
            case SubscriptionId.SI_DEFAULT:         return 0;
            case SubscriptionId.SI_1:               return 3;
            case SubscriptionId.SI_HOT_1:           return 30;
            case SubscriptionId.SI_HOT_2:           return 60;
            case SubscriptionId.SI_HOT_3:           return 100;
            case SubscriptionId.SI_HOT_4:           return 150;

            default:                                return 0;
        }
    }

    public static int    crystalsFirstDayBySubscription(SubscriptionId subscription_id)
    {
        // Crystals paid on the first day of a subscription. Later days use
        // crystalsPerDayBySubscription.
        switch (subscription_id)
        {
            case SubscriptionId.SI_DEFAULT:         return 0;

            case SubscriptionId.SI_1:               return 120;
            case SubscriptionId.SI_HOT_1:           return 1000;
            case SubscriptionId.SI_HOT_2:           return 1600;
            case SubscriptionId.SI_HOT_3:           return 4000;
            case SubscriptionId.SI_HOT_4:           return 10000;

            default:                                return 0;
        }
    }
    
    public static int    crystalsPerDayBySubscription(SubscriptionId subscription_id)
    {
        // This daily amount applies to every day after the first, as allCrystalsBySubscription
        // counts them.
        switch (subscription_id)
        {
            case SubscriptionId.SI_DEFAULT:         return 0;

            case SubscriptionId.SI_1:               return 110;
            case SubscriptionId.SI_HOT_1:           return 700;
            case SubscriptionId.SI_HOT_2:           return 1600;
            case SubscriptionId.SI_HOT_3:           return 2800;
            case SubscriptionId.SI_HOT_4:           return 5500;

            default:                                return 0;
        }
    }

    public static int    raidTicketsFirstDayBySubscription(SubscriptionId subscription_id)
    {
        // The first-day raid tickets in this table equal the daily ones for every subscription.
        switch (subscription_id)
        {
            case SubscriptionId.SI_DEFAULT:         return 0;

            case SubscriptionId.SI_1:               return 2;
            case SubscriptionId.SI_HOT_1:           return 4;
            case SubscriptionId.SI_HOT_2:           return 4;
            case SubscriptionId.SI_HOT_3:           return 5;
            case SubscriptionId.SI_HOT_4:           return 5;

            default:                                return 0;
        }
    }

    public static int    raidTicketsPerDayBySubscription(SubscriptionId subscription_id)
    {
        // Daily raid tickets: 2 for the plain subscription and 4 or 5 for hot ones.
        switch (subscription_id)
        {
            case SubscriptionId.SI_DEFAULT:         return 0;

            case SubscriptionId.SI_1:               return 2;
            case SubscriptionId.SI_HOT_1:           return 4;
            case SubscriptionId.SI_HOT_2:           return 4;
            case SubscriptionId.SI_HOT_3:           return 5;
            case SubscriptionId.SI_HOT_4:           return 5;

            default:                                return 0;
        }
    }

    public static int    subscriptionRange(SubscriptionId subscription_id)
    {
        // Length of the subscription in days. The plain subscription runs 30 days and every hot
        // one 20. Both allCrystalsBySubscription and subscriptionRangeInServerTime depend on it.
        switch (subscription_id)
        {
            case SubscriptionId.SI_DEFAULT:         return 0;

            case SubscriptionId.SI_1:               return 30;
            case SubscriptionId.SI_HOT_1:
            case SubscriptionId.SI_HOT_2:
            case SubscriptionId.SI_HOT_3:
            case SubscriptionId.SI_HOT_4:           return 20;
            default:                                return 0;
        }
    }

    /// <summary>
    /// Forwards the claim to ServerPerson and returns its result unchanged.
    /// </summary>
    public static bool getBonusesForSubscriptions()
    {
        return ServerPerson.getBonusesForSubscriptions();
    }

    /// <summary>
    /// Answers from cached viewer state only, with no server call.
    /// </summary>
    public static bool canGetBonusesForSubscriptions()
    {
        return GlobalCache.p_viewer.subscriptions.hasBonusesForSubscriptions();
    }

    /// <summary>
    /// Days times 24 times 3600 times 10, in ulong arithmetic. For example, 30 days gives 30 ×
    /// 86400 × 10 = 25,920,000 server-time units, and SI_DEFAULT gives 0.
    /// </summary>
    public static ulong     subscriptionRangeInServerTime(SubscriptionId subscription_id)
    {
        return (ulong)subscriptionRange(subscription_id) * 24ul * 60ul * 60ul * 10ul;
    }

    /// <summary>
    /// First day plus the remaining days at the daily rate. For example, SI_1 gives 120 + 29 × 110
    /// = 3310 and SI_HOT_1 gives 1000 + 19 × 700 = 14300. For SI_DEFAULT it is 0 + (-1) × 0 = 0.
    /// </summary>
    public static int  allCrystalsBySubscription(SubscriptionId subscription_id)
    {
        return  crystalsFirstDayBySubscription(subscription_id) +  //first day
                ( subscriptionRange(subscription_id) - 1)       //without first day
                    * crystalsPerDayBySubscription(subscription_id);
    }

    /// <summary>
    /// Any id other than SI_1, SI_DEFAULT included, is classed as hot.
    /// </summary>
    public static bool  isHotSubscription(SubscriptionId subscription_id)
    {
        return !(subscription_id == SubscriptionId.SI_1);
    }

    /// <summary>
    /// Only the id's hot or plain class is used. Which hot subscription is asked about does not
    /// change the answer.
    /// </summary>
    public static bool  isSubscriptied(SubscriptionId subscription_id)
    {
        bool is_hot_subscription = isHotSubscription(subscription_id);
        return isSubscriptied(subscription_id, is_hot_subscription);
    }

    /// <summary>
    /// Picks the viewer's hot or plain flag according to is_hot_subscription, so subscription_id
    /// itself is not read.
    /// </summary>
    public static bool  isSubscriptied(SubscriptionId subscription_id, bool is_hot_subscription)
    {
        bool is_subscriptied =  is_hot_subscription ? 
                                GlobalCache.p_viewer.subscriptions.isHotSubscribed() :
                                GlobalCache.p_viewer.subscriptions.isSubscribed();

        return is_subscriptied;
    }

    /// <summary>
    /// A hot subscription can be bought only if none is active and the player meets the level and
    /// VIP gate below.
    /// </summary>
    public static bool  canBuyHotSubscription()
    {
        Subscriptions subscriptions = GlobalCache.p_viewer.subscriptions;

        return  !subscriptions.isHotSubscribed() && hasLvlAndVipLvlForBuyHotSubscription();
    }

    /// <summary>
    /// The player needs level 25 or higher and hasVipLevel(0). For example, a level 24 player is
    /// refused before the VIP check runs.
    /// </summary>
    public static bool  hasLvlAndVipLvlForBuyHotSubscription()
    {
        if (GlobalCache.p_viewer.level.level < 25)
            return false;

        if (!GlobalCache.p_viewer.vip_info.hasVipLevel(0))
            return false;

        return true;
    }

    /// <summary>
    /// The remaining time comes straight from cached viewer data, and the four getters below work
    /// the same way for their own timers.
    /// </summary>
    public static System.TimeSpan   timeToEndCurHotSubscriptions()
    {
        Subscriptions subscriptions = GlobalCache.p_viewer.subscriptions;
        return subscriptions.timeToEndCurHotSubscriptions;
    }
    public static System.TimeSpan   timeToEndBaseSubscriptions()
    {
        Subscriptions subscriptions = GlobalCache.p_viewer.subscriptions;
        return subscriptions.timeToEndBaseSubscriptions;
    }

    public static System.TimeSpan   timeToEndHotCheapOffers()
    {
        Offers offers = GlobalCache.p_viewer.offers;
        return offers.timeToEndHotCheapOffers;
    }

    public static System.TimeSpan   timeToEndHotExpensiveOffers()
    {
        Offers offers = GlobalCache.p_viewer.offers;
        return offers.timeToEndHotExpensiveOffers;
    }

    public static System.TimeSpan   timeToEndLimitedOffer()
    {
        Offers offers = GlobalCache.p_viewer.offers;
        return offers.timeToEndLimitedOffer;
    }
    //--------- Disposable ---------

    public static int    usdForDisposableOffer(DisposableOfferId disposable_offer_id)
    {
        // One-time hero offers cost 30, 70 or 150 dollars.
        switch (disposable_offer_id)
        {
            case DisposableOfferId.DOI_DEFAULT: return 0;

            case DisposableOfferId.DOI_1:       return 30;
            case DisposableOfferId.DOI_2:       return 70;
            case DisposableOfferId.DOI_3:       return 150;

            default:                            return 0;
        }
    }


    public static int    crystalsByDisposableOffer(DisposableOfferId disposable_offer_id)
    {
        // Crystals for each one-time tier. Gold, stones and the hero come from the tables next to
        // it.
        switch (disposable_offer_id)
        {
            case DisposableOfferId.DOI_DEFAULT: return 0;
            case DisposableOfferId.DOI_1:       return 12000;
            case DisposableOfferId.DOI_2:       return 30000;
            case DisposableOfferId.DOI_3:       return 65000;
            default:                            return 0;
        }
    }

    public static int    goldByDisposableOffer(DisposableOfferId disposable_offer_id)
    {
        // Gold equals a thousand times the tier's dollar price. For example, DOI_2 costs 70 and
        // gives 70000.
        switch (disposable_offer_id)
        {
            case DisposableOfferId.DOI_DEFAULT: return 0;
            case DisposableOfferId.DOI_1:       return 30000;
            case DisposableOfferId.DOI_2:       return 70000;
            case DisposableOfferId.DOI_3:       return 150000;
            default:                            return 0;
        }
    }

    public static BarrackItemId barrackItemIdByDisposableOffer(DisposableOfferId disposable_offer_id)
    {
        // Each one-time tier grants a different whole hero. Default and unknown ids grant none.
        switch (disposable_offer_id)
        {
            case DisposableOfferId.DOI_DEFAULT: return BarrackItemId.NO_HERO_ID;
            case DisposableOfferId.DOI_1:       return BarrackItemId.HERO_PUDGE;
            case DisposableOfferId.DOI_2:       return BarrackItemId.HERO_PUGNA;
            case DisposableOfferId.DOI_3:       return BarrackItemId.HERO_ZEVS;
            default:                            return BarrackItemId.NO_HERO_ID;
        }
    }

    public static BarrackItemId barrackItemIdByProductId(ProductId product_id)
    {
        // The ProductId is first classified, and its number is then cast into that family's enum.
        // The lookup only finds a hero if the family enums share numbers with ProductId. Basic,
        // subscription and limited products fall through to NO_HERO_ID.
        ProductType type = productType(product_id);
        switch (type)
        {
            case ProductType.DISPOSABLE_OFFER:      return barrackItemIdByDisposableOffer((DisposableOfferId)product_id);
            case ProductType.HOT_CHEAP_OFFER:
            case ProductType.HOT_EXPENSIVE_OFFER:   return barrackItemIdByHotOffer( (HotOfferId)product_id );
        }
        return BarrackItemId.NO_HERO_ID;
    }
    

    public static int    stonesCountByDisposableOffer(DisposableOfferId disposable_offer_id)
    {
        // Stone counts for the one-time tiers are 25, 55 and 120.
        switch (disposable_offer_id)
        {
            case DisposableOfferId.DOI_DEFAULT: return 0;
            case DisposableOfferId.DOI_1:       return 25;
            case DisposableOfferId.DOI_2:       return 55;
            case DisposableOfferId.DOI_3:       return 120;
            default:                            return 0;
        }
    }

    public static bool      canBuyDisposableOffers()
    {
        // The player needs level 3 or higher and hasVipLevel(0), and at least one of the three
        // one-time tiers must still be unbought. Once all three are bought this returns false.
        Offers offers = GlobalCache.p_viewer.offers;

        if (GlobalCache.p_viewer.level.level < 3)
            return false;

        if (!GlobalCache.p_viewer.vip_info.hasVipLevel(0))
            return false;

        if (offers.isDisposableBought(DisposableOfferId.DOI_1)  &&
            offers.isDisposableBought(DisposableOfferId.DOI_2)  &&
            offers.isDisposableBought(DisposableOfferId.DOI_3))
            return false;

        return true;
    }
    
    //--------- Limited ---------

    public static int    usdForLimited(LimitedOfferId limited_offer_id)
    {
        // Only LOI_1 has a price. Every other id falls through to 0.
        switch (limited_offer_id)
        {
            case LimitedOfferId.LOI_1: return 20;
        }
        return 0;
    }

    public static int    crystalsForLimitedOffer(LimitedOfferId limited_offer_id)
    {
        switch (limited_offer_id)
        {
            // LOI_1 grants 2000 crystals. allCrystalsByLimitedOffer adds the VIP bonus on top.
            case LimitedOfferId.LOI_1: return 2000;
        }
        return 0;
    }
    
    public static int    goldForLimitedOffer(LimitedOfferId limited_offer_id)
    {
        // LOI_1 grants 20000 gold. Other ids grant 0.
        switch (limited_offer_id)
        {
            case LimitedOfferId.LOI_1: return 20000;
        }
        return 0;
    }

    public static System.Collections.Generic.IEnumerable<BarrackItemId>     barrackItemIdsByLimitedOffer(LimitedOfferId limited_offer_id)
    {
        // As an iterator this runs lazily, once per enumeration. LOI_1 yields three heroes in this
        // order, and any other id yields an empty sequence.
        switch (limited_offer_id)
        {
            case LimitedOfferId.LOI_1:
                yield return BarrackItemId.HERO_PUDGE;
                yield return BarrackItemId.HERO_EARTHSHAKER;
                yield return BarrackItemId.HERO_PROPHET_1;
                break;
        }
        yield break;
    }

    public static bool      canBuyLimitedOffer()
    {
        // Availability is a flag kept on the cached viewer's offers.
        return GlobalCache.p_viewer.offers.isLimitedOfferAvailable;
    }

    public static int    usdForAnyProductId(ProductId id)
    {
        // The same number is cast into each offer enum in turn, and the first positive price is
        // returned. If one number prices in several enums, the earlier lookup in this order wins.
        // If none prices it, the result is 0.
        int usd = 0;

        usd = usdForBasicDisposable((BasicDisposableOfferId)id);  if (usd > 0)    return usd;

        usd = usdForBasicOffer((BasicOfferId)id);           if (usd > 0)    return usd;

        usd = usdForDisposableOffer((DisposableOfferId)id); if (usd > 0)    return usd;

        usd = usdForHotOffer((HotOfferId)id);               if (usd > 0)    return usd;

        usd = usdForLimited((LimitedOfferId)id);            if (usd > 0)    return usd;

        usd = usdForSubscription((SubscriptionId)id);       if (usd > 0)    return usd;


        return 0;
    }
}

/// <summary>
/// Sorts heroes for the barracks: nulls go last, owned heroes come before unowned ones, and each
/// group has its own chain of tie-breakers.
/// </summary>
public class BarracksComparer : System.Collections.Generic.IComparer<UnitHero>
{
    public BarracksComparer()
    {
    }

    /// <summary>
    /// Returning 1 puts u1 after u2. Owned pairs are ranked by level, then power, then colour, then
    /// id. Unowned pairs are ranked by souls still needed, then gold cost, then colour, then id.
    /// </summary>
    public int      Compare(UnitHero u1, UnitHero u2)
    {
        if (u1 == null)
        {
            if (u2 == null)
                return 0;

            return 1;
        } 
        if (u2 == null)
        {
            return -1;
        }

        if (!u1.hasOwner)
        {
            if (!u2.hasOwner)
                return compareBySouls(u1, u2);

            return 1;
        }
        if (!u2.hasOwner)
        {
            return -1;
        }

        return compareByLevel(u1, u2);
    }

    /// <summary>
    /// Reads the player's current soul counts, so the order can change as souls are gained. For
    /// example, a hero needing 30 souls with 12 held is 18 away and sorts after one only 10 away.
    /// </summary>
    private int     compareBySouls(UnitHero u1, UnitHero u2)
    {
        short  u1_souls = GlobalCache.p_viewer.soulsCount(u1.barrackItemId);
        short  u2_souls = GlobalCache.p_viewer.soulsCount(u2.barrackItemId);
        byte   u1_max_souls = BarrackItem.neededSoulsForBuy(u1.barrackItemId);
        byte   u2_max_souls = BarrackItem.neededSoulsForBuy(u2.barrackItemId);
        int    u1_need_souls = u1_max_souls - u1_souls;
        int    u2_need_souls = u2_max_souls - u2_souls;
        if (u1_need_souls < u2_need_souls)
        {
            return -1;
        }

        if (u1_need_souls > u2_need_souls)
        {
            return 1;
        }
        return compareByCost(u1, u2);
    }

    /// <summary>
    /// A higher numeric barrack id sorts first. This is the last tie-breaker and returns 0 only for
    /// the same id.
    /// </summary>
    private int     compareByBarrackId(UnitHero u1, UnitHero u2)
    {
        if ((int)u1.barrackItemId > (int)u2.barrackItemId)
        {
            return -1;
        }
        return (int)u1.barrackItemId < (int)u2.barrackItemId ? 1 : 0;
    }

    /// <summary>
    /// The cheaper gold cost sorts first. Equal costs fall through to colour level.
    /// </summary>
    private int     compareByCost(UnitHero u1, UnitHero u2)
    {
        if (u1.basic_data.goldCost < u2.basic_data.goldCost)
        {
            return -1;
        }
        if (u1.basic_data.goldCost > u2.basic_data.goldCost)
        {
            return 1;
        }
        return compareColorLevel(u1, u2);
    }

    /// <summary>
    /// The higher colour level sorts first, with ties settled by barrack id.
    /// </summary>
    private int     compareColorLevel(UnitHero u1, UnitHero u2)
    {
        if (u1.colorLevel > u2.colorLevel)
        {
            return -1;
        }
        if (u1.colorLevel < u2.colorLevel)
        {
            return 1;
        }
        return compareByBarrackId(u1, u2);
    }

    /// <summary>
    /// The higher total power sorts first. For owned heroes it is consulted only after equal
    /// levels.
    /// </summary>
    private int     compareByPower(UnitHero u1, UnitHero u2)
    {
        if (u1.totalPower > u2.totalPower)
        {
            return -1;
        }
        if (u1.totalPower < u2.totalPower)
        {
            return 1;
        }
        return compareColorLevel(u1, u2);
    }

    /// <summary>
    /// Entry point for owned pairs: the higher level sorts first.
    /// </summary>
    private int     compareByLevel(UnitHero u1, UnitHero u2)
    {
        if (u1.level > u2.level)
        {
            return -1;
        }
        if (u1.level < u2.level)
        {
            return 1;
        }
        return compareByPower(u1, u2);
    }

    /// <summary>
    /// Compare does not call this; it must be passed on its own. A larger pos sorts first, and it
    /// returns 1 whenever u1's pos is not greater, equal positions included.
    /// </summary>
    public int     compareByBrigadePos(UnitHero u1, UnitHero u2)
    {
        if (u1.basic_data.pos > u2.basic_data.pos)
        {
            return -1;
        }
        return 1;
    }
}
