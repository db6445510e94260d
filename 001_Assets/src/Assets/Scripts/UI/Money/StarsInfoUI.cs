/*
 * Lights up to fifteen levels of hero stars on a fixed list of star objects, reusing the same
 * slots for three tiers with different sprites: levels 0 to 4 use star_hero, 5 to 9 star_hero02
 * and 10 to 14 star_hero03. setStars hides every star, then shows and recolours slots level by
 * level, so higher tiers paint over lower ones. tuneStar redraws and pulses the newest lit star,
 * and toNormalSize, also run on disable, resets all scales to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarsInfoUI : MonoBehaviour
{
    /// <summary>
    /// Built lazily from stars on the first setStars call, with one entry per star object in the
    /// same order.
    /// </summary>
    private List<tk2dSlicedSprite> stars_spr;

    public List<GameObject> stars;

    public const float STARS_SCALE_NORMAL = 1f;
    public const float STARS_SCALE_BIG = 2f;

    private const string SPR_STARS_LEVEL_0 = "star_hero";
    private const string SPR_STARS_LEVEL_1 = "star_hero02";
    private const string SPR_STARS_LEVEL_2 = "star_hero03";
    
    private const byte STARS_LEVEL_0 = 5;
    private const byte STARS_LEVEL_1 = 10;
    private const byte STARS_LEVEL_2 = 15;

    public void setStars(byte color_level)
    {
        if (stars_spr == null)
            findStarsSprite();
        foreach (var star in stars)
            star.SetActive(false);

        // With five star objects, color_level 7 activates slots 0 to 4 with star_hero, then levels
        // 5 and 6 repaint slots 0 and 1 with star_hero02, so two second-tier and three first-tier
        // stars show; levels 15 and above change nothing.
        for (byte i = 0; i < color_level; i++)
        {
            if (i < stars.Count)
                stars[i].SetActive(true);

            if (i < STARS_LEVEL_0)
                setColor(stars_spr[i], SPR_STARS_LEVEL_0);
            else if (i < STARS_LEVEL_1)
                setColor(stars_spr[i - STARS_LEVEL_0], SPR_STARS_LEVEL_1);
            else if (i < STARS_LEVEL_2)
                setColor(stars_spr[i - STARS_LEVEL_1], SPR_STARS_LEVEL_2);
        }
    }

    void findStarsSprite()
    {
        stars_spr = new List<tk2dSlicedSprite>();
        foreach (var stars_go in stars)
            stars_spr.Add(stars_go.GetComponent<tk2dSlicedSprite>());
    }

    void setColor(tk2dSlicedSprite star, string spr_stars_level)
    {
        Managers.spriteHelper().setSpriteMainLit(star, spr_stars_level);
    }

    public void tuneStar(byte idx)
    {
        setStars(idx);
        StartCoroutine(
            TweenUI.scaleOriginalToNewAndBack(
                stars[findStar((byte)(idx - 1))],
                STARS_SCALE_NORMAL, STARS_SCALE_BIG , 0.15f, 0.05f, 0f, 0.1f, toNormalSize));
    }

    public Vector3 getStarPos(byte idx)
    {
        // Unlike tuneStar, this maps idx itself, not idx - 1.
        return stars[findStar((byte)idx)].transform.position;
    }

    /// <summary>
    /// Turns a level index into a slot by subtracting the tier start: 7 gives 2, 12 gives 2, and
    /// anything from 15 up gives 1.
    /// </summary>
    byte findStar(byte color_level_idx)
    {
        if(color_level_idx < STARS_LEVEL_0)
            return color_level_idx;
        else if(color_level_idx < STARS_LEVEL_1)
            return (byte)(color_level_idx - STARS_LEVEL_0);
        else if(color_level_idx < STARS_LEVEL_2)
            return (byte)(color_level_idx - STARS_LEVEL_1);

        return 1;
    }

    private void toNormalSize()
    {
        foreach (var s in stars)
            s.transform.localScale = new Vector3(STARS_SCALE_NORMAL, STARS_SCALE_NORMAL, STARS_SCALE_NORMAL);
    }

    void OnDisable()
    {
        toNormalSize();
    }
}
