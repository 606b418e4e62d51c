using UnityEngine;
using System.Collections;

public static class AceHelper
{
    /// <summary>
    /// Coroutine that waits the given scaled seconds, then calls back.
    /// </summary>
    public static IEnumerator waitThenCallback(float seconds, System.Action callback)
    {
        yield return new WaitForSeconds(seconds);
        callback();
    }
}
