/*
 * Exposes the last awakened CoroutineWrap statically, letting code without a MonoBehaviour start
 * and stop coroutines through it.
 */
using System.Collections;
using UnityEngine;

public class CoroutineWrap : MonoBehaviour
{
    private static CoroutineWrap m_CoroutineWrap;

    private void Awake()
    {
        m_CoroutineWrap = this;
    }

    public static CoroutineWrap Singleton()
    {
        // Null before any Awake has run.
        return m_CoroutineWrap;
    }

    public void Do2Coroutine(IEnumerator routine)
    {
        // Uses the registered instance, not this one.
        m_CoroutineWrap.StartCoroutine(routine);
    }
    public void Stop2Coroutine(IEnumerator routine)
    {
        m_CoroutineWrap.StopCoroutine(routine);
    }
    public void StopAll2Coroutine()
    {
        m_CoroutineWrap.StopAllCoroutines();
    }
}
