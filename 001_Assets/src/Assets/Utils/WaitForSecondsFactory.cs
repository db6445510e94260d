/*
 * Creates WaitForSeconds objects for coroutines: a fixed 0.9-second one for timers, or any
 * duration, with the double overload narrowed to float.
 */
using UnityEngine;

public class WaitForSecondsFactory
{
    public static WaitForSeconds createWFSForTimer()
    {
        return new WaitForSeconds(0.9f);
    }



    public static WaitForSeconds createWFS(float total_seconds)
    {
        return new WaitForSeconds(total_seconds);
    }

    public static WaitForSeconds createWFS(double total_seconds)
    {
        return createWFS( (float)total_seconds );
    }
}
