/*
 * Applies order once at Start. A UI object gets it through its Canvas, which is added if missing
 * and set to override sorting so the order takes effect. Otherwise order goes to every Renderer on
 * the object and its children.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public bool isUI = true;//是否为UI，如果为UI则会添加canvas组件
    public int order;

    private void Start()
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            foreach (var r in GetComponentsInChildren<Renderer>())
            {
                r.sortingOrder = order;
            }
        }
    }
}
