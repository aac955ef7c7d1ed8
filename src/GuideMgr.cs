/*
 * Points a tutorial arrow at a UI element and shows a caption near it. ShowPoint places, rotates
 * and bobs the arrow and records its resting position, which ShowDesc uses as the caption's
 * origin, so ShowPoint must run first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GuideMgr : MonoBehaviour
{
	public Transform img_point;
	public Text text_bg;
	public Text text_desc;
	private Vector3 normal_pointPos = Vector3.zero;

	public void ShowPoint(Transform target, ArrowPoint point)
	{
		img_point.gameObject.SetActive(true);

		Vector3 posDir = Vector3.zero;
		Vector3 posMove = Vector3.zero;
		Vector2 targetSize = target.GetComponent<RectTransform>().sizeDelta;

		// The arrow rests 100 units plus half the target's size off the chosen side and bobs 30
		// units toward it; for Up with an 80-high target it rests 140 below the target's centre.
		switch (point)
		{
			case ArrowPoint.Up:
				posMove = new Vector3(0, 30);
				posDir = new Vector3(0, -100 - (targetSize.y / 2));
				img_point.localRotation = Quaternion.Euler(0, 0, 0);
				break;
			case ArrowPoint.Down:
				posMove = new Vector3(0, -30);
				posDir = new Vector3(0, 100 + (targetSize.y / 2));
				img_point.localRotation = Quaternion.Euler(0, 0, 180);
				break;
			case ArrowPoint.Left:
				posMove = new Vector3(-30, 0);
				posDir = new Vector3(100 + (targetSize.x / 2), 0);
				img_point.localRotation = Quaternion.Euler(0, 0, 90);
				break;
			case ArrowPoint.Right:
				posMove = new Vector3(30, 0);
				posDir = new Vector3(-100 - (targetSize.x / 2), 0);
				img_point.localRotation = Quaternion.Euler(0, 0, 270);
				break;
		}
		// The offset below is then added in local space.
		img_point.transform.position = target.position;

		img_point.transform.localPosition += posDir;
		normal_pointPos = img_point.transform.localPosition;

		// Stops earlier tweens so repeated calls don't stack their bobbing.
		img_point.DOKill();
		img_point.DOBlendableLocalMoveBy(posMove, 1).SetLoops(-1, LoopType.Yoyo);
	}

	public void ShowDesc(Vector3 pos, string desc)
	{
		text_bg.gameObject.SetActive(true);
		text_bg.transform.localPosition = normal_pointPos + pos;
		text_bg.text = desc;
		text_desc.text = desc;
	}

	public void HideGuide()
	{
		img_point.gameObject.SetActive(false);
		text_bg.gameObject.SetActive(false);
	}
}
