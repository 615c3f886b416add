/*
 * Each frame, casts a ray from the mouse through this object's camera, and a left click on an
 * object tagged as terrain snaps target to the hit point and sends go along a three-point arc
 * ending there. The points stay in paths so the gizmos can draw the last arc.
 */
using UnityEngine;

public class CourseiTweenLine : MonoBehaviour
{
	public GameObject target;
	
	public GameObject go;
	
	private Vector3[] paths = new Vector3[3];
	
	private void Start()
	{
	}
	
	private void Update()
	{
		// Needs a Camera component on the same game object.
		Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo) && hitInfo.transform.gameObject.tag == Tags.TERRAIN && Input.GetMouseButtonDown(0))
		{
			Debug.Log("GetMouseButtonDown");
			iTween.MoveUpdate(target, new Vector3(hitInfo.point.x, 0.1f, hitInfo.point.z), 0.1f);
			paths[0] = go.transform.position;
			paths[2] = hitInfo.point;
			// The middle point is halfway between start and hit in x and z but at height 3; e.g.
			// from (0,0,0) to (4,0,2) it is (2,3,1).
			paths[1] = new Vector3((paths[0].x + hitInfo.point.x) / 2f, 3f, (paths[0].z + hitInfo.point.z) / 2f);
			iTween.MoveTo(go, iTween.Hash(
				"path",
				paths,
				"movetopath",
				true,
				"orienttopath",
				true,
				"time",
				1,
				"easetype",
				iTween.EaseType.linear
			));
		}
	}
	
	private void OnDrawGizmos()
	{
		iTween.DrawLine(paths, Color.blue);
		iTween.DrawPath(paths, Color.red);
	}
}
