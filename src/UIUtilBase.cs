/*
 * Gives subclasses a Util accessor that looks up UIUtil on each access, adding and initializing
 * one on first use.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUtilBase : MonoBehaviour
{
    private UIUtil _util;

    protected UIUtil Util
    {
        get
        {
            _util = GetComponent<UIUtil>();
            if (_util == null)
            {
                _util = gameObject.AddComponent<UIUtil>();
                _util.Init();
            }
            return _util;
        }
    }
}
