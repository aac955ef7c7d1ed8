using UnityEngine;

/// <summary>
/// Flies the coin along a quadratic Bezier curve from where it stands to the target in 0.6 s, then
/// returns it to the pool.
/// </summary>
public class BezierDrawLine : MonoBehaviour
{
    private Transform target;
    private Vector3 startPos;
    private Vector3 controlPos;
    private float timer;

    public void Init(Transform target)
    {
        this.target = target;
        startPos = transform.position;
        // A random bend spreads the coins of one idiom apart.
        controlPos = (startPos + target.position) / 2 + new Vector3(Random.Range(-200f, 200f), Random.Range(-200f, 200f));
        timer = 0;
    }

    void Update()
    {
        if (target == null) return;
        timer = Mathf.Min(timer + Time.deltaTime / 0.6f, 1);
        transform.position = Vector3.Lerp(Vector3.Lerp(startPos, controlPos, timer), Vector3.Lerp(controlPos, target.position, timer), timer);
        if (timer >= 1)
        {
            target = null;
            GetComponent<NodeCoinAnim>().JoinPool();
        }
    }
}
