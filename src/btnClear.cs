using System;
using UnityEngine;

[Serializable]
public class btnClear : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        // Runs before the board is cleared.
        ManagerPlatformer.ocistiUlog();
        ocistiTablu();
    }

    /// <summary>
    /// Destroys only objects named cipTabla tagged cip1 to cip5; others with those tags stay.
    /// Destroy is deferred to frame end, so the arrays stay valid while looping.
    /// </summary>
    public static void ocistiTablu()
    {
        var sradi = GameObject.FindGameObjectsWithTag("cip1");
        int i = 0;
        for (var j = sradi.Length; i < j; i++)
            if (sradi[i].name == "cipTabla")
                Destroy(sradi[i]);
        sradi = GameObject.FindGameObjectsWithTag("cip2");
        int j2 = 0;
        for (var k = sradi.Length; j2 < k; j2++)
            if (sradi[j2].name == "cipTabla")
                Destroy(sradi[j2]);
        sradi = GameObject.FindGameObjectsWithTag("cip3");
        int k2 = 0;
        for (var l = sradi.Length; k2 < l; k2++)
            if (sradi[k2].name == "cipTabla")
                Destroy(sradi[k2]);
        sradi = GameObject.FindGameObjectsWithTag("cip4");
        int l2 = 0;
        for (var m = sradi.Length; l2 < m; l2++)
            if (sradi[l2].name == "cipTabla")
                Destroy(sradi[l2]);
        int m2 = 0;
        sradi = GameObject.FindGameObjectsWithTag("cip5");
        for (var n = sradi.Length; m2 < n; m2++)
            if (sradi[m2].name == "cipTabla")
                Destroy(sradi[m2]);
    }
}
