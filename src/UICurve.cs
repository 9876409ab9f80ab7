/*
 * Fits a cubic Bezier curve to four world-space Transforms by projecting them to screen space
 * through currentCamera, and maps screen results back to world space. SetParameter or the
 * serialized fields supply the points, WorldToNGUI caches their screen positions, and CreateBezier
 * or UpdateBezier build the Bezier3 from that cache. GetPointAtTime samples the curve by
 * parameter, while SetPointAtX and SetPointAtY move a Transform onto the curve along one screen
 * axis. Small caches compared against range skip repeated evaluations.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/NGUI Curve")]
public class UICurve:MonoBehaviour
{
	[SerializeField]
	private Transform start_pos;

	[SerializeField]
	private Transform end_pos;

	[SerializeField]
	public Camera currentCamera;

	//摄像机，用于世界坐标转换

	//如果start_pos或者end_pos没有，曲线无法计算
	//如果没有摄像机，也不能转换坐标
	[SerializeField]
	public Transform p3;

	//世界空间中的贝塞尔3次控制点
	[SerializeField]
	public Transform p4;

	//世界空间中的贝塞尔4次控制点
	[HideInInspector]
	[SerializeField]
	private float last_time = 0f;

	/// <summary>
	/// Used as a threshold in two units: a parameter difference in GetPointAtTime and screen pixels
	/// in GetXFromY and GetYFromX.
	/// </summary>
	[SerializeField]
	public float range = .01f;

	//时间阈值
	[HideInInspector]
	[SerializeField]
	private Vector3 last_pos = Vector3.zero;

	//最后一次求的值

	//把世界空间的坐标转换为屏幕坐标，用这4个值保存贝塞尔曲线每个点的转换后的坐标。
	[HideInInspector]
	[SerializeField]
	private Vector3 cur_start_pos;

	//下面的贝塞尔控制点是相对值：cur_p3以cur_start_pos为原点，cur_p4以cur_end_pos为原点。
	[HideInInspector]
	[SerializeField]
	private Vector3 cur_end_pos;

	[HideInInspector]
	[SerializeField]
	private Vector3 cur_p3;

	[HideInInspector]
	[SerializeField]
	private Vector3 cur_p4;

	[HideInInspector]
	[SerializeField]
	private float distance;

	private Bezier3 bezier;

	//贝塞尔曲线
	private float last_x, last_y;

	//最后扫到的点

	public bool CanUse ()
	{
		// All five references are required: four to build the curve and the camera to project
		// them.
		if ((start_pos == null) || (end_pos == null) || (p3 == null) || (p4 == null) || (currentCamera == null)) {
			return false;
		} else {
			return true;
		}
	}
	void Start ()
	{
		if (
            Application.isPlaying) {
			//运行的时候关掉LineRenderer
			LineRenderer temp_lineRenderer = gameObject.GetComponent<LineRenderer> ();
			if (temp_lineRenderer) {
				temp_lineRenderer.enabled = false;
				DestroyImmediate (temp_lineRenderer); //删除LineRenderer组件
			}
		}
	}

	/// <summary>
	/// True when the two points are closer than range, in whatever units the vectors use.
	/// </summary>
	public bool isEqual (Vector3 f1, Vector3 f2)
	{
		return Vector3.Distance (f1, f2) < range;
	}

	public void SetParameter (Transform p0, Transform p1, Transform p3, Transform p4)
	{
		//设置相关参数
		if ((p0 == null) || (p1 == null) || (p3 == null) || (p4 == null)) {
			// When any Transform is null, the previous configuration is kept unchanged.
			return;
		}

		start_pos = p0; // 贝塞尔曲线起点----在世界空间中
		end_pos = p1; // 贝塞尔曲线终点----在世界空间中
		this.p3 = p3; // 控制点1【世界】
		this.p4 = p4; // 控制点2【世界】
		// This refreshes only the cached screen positions. An existing Bezier3 keeps its old
		// values until UpdateBezier calls Set.
		WorldToNGUI ();
	}
	//世界空间转换到屏幕空间（NGUI的空间实际上就是屏幕坐标。
	public Vector3 WorldToScreen (Transform pos)
	{
		return currentCamera.WorldToScreenPoint (pos.position);
	}
	Vector3 Scale (Vector3 old)
	{
		return old;
	}
    Vector3 CancelScale(Vector3 old)
    {
        return old;
    }

	//转换到NGUI空间
	public void WorldToNGUI ()
	{
		cur_start_pos=WorldToScreen (start_pos);
		cur_end_pos=WorldToScreen(end_pos);
		// Each control point is stored relative to its own end of the curve, as Bezier3 reads
		// them, while the ends stay absolute. For example, a start at (100,200) and p3 at
		// (150,260) give cur_p3 = (50,60).
		cur_p3= WorldToScreen(p3) - cur_start_pos;
		cur_p4=WorldToScreen(p4) - cur_end_pos;
        
	}

	/// <summary>
	/// When the curve already exists, Set reuses the cached cur_ values without reprojecting them,
	/// so call WorldToNGUI first after the points or camera move.
	/// </summary>
	public void UpdateBezier ()
	{
		if (!CreateBezier ())
			return;

		if (bezier == null) {
			WorldToNGUI ();
			bezier = new Bezier3 (cur_start_pos, cur_p3, cur_p4, cur_end_pos);
		} else {
			bezier.Set (cur_start_pos, cur_p3, cur_p4, cur_end_pos);
		}
		// The curve may have changed, so no cached point is reused.
		last_pos = Vector3.zero;
		// A NaN makes every Mathf.Abs(target - last) < range test false, so the next lookup
		// recomputes.
		last_x = last_y = float.NaN;
	}

	/// <summary>
	/// Builds the curve lazily on first use. It returns false when CanUse fails, and callers then
	/// bail out.
	/// </summary>
	private bool CreateBezier ()
	{
		if (!CanUse ())
			return false; //检察NGUI坐标配置
		if (bezier == null) {
			WorldToNGUI (); //从3维到NGUI坐标的转换
			bezier = new Bezier3 (cur_start_pos, cur_p3, cur_p4, cur_end_pos);
		}

		return true;
	}

	//获取贝塞尔曲线与时间相关的坐标。结果包含x、y、z
	public Vector3 GetPointAtTime (float time, bool needRange = true)
	{
		// The parameter is clamped to the range 0 to 1, so out-of-range times give the curve's end
		// points.
		if (time < 0)
			time = 0; else if (time > 1)
			time = 1;
		// Reuse needs needRange, a time within range of last_time, and a nonzero cached point, so
		// a result at the world origin is always recomputed. For example, with range .01,
		// last_time 0.5 and time 0.505 return last_pos.
		if (needRange) if (Mathf.Abs (time - last_time) < range && last_pos != Vector3.zero)
				return last_pos;
		if (!CreateBezier ())
			return Vector3.zero;
		last_time= time;
		// Bezier3 works in the cached screen coordinates, so its result is mapped back to world
		// space through the camera.
		last_pos = currentCamera.ScreenToWorldPoint(CancelScale(bezier.Get(time)));
		return last_pos;
	}

	private float GetXFromY (float target_y)
	{
		// This shares last_x and last_y with GetYFromX. Here range is compared against screen
		// pixels, not time.
		if (Mathf.Abs (target_y - last_y) < range) {
			return last_x;
		} else {
			float x = bezier.GetXFromY (target_y, 1f, 500);
			last_x = x; //记录，备用
			last_y = target_y;
			return x;
		}
	}
		
	private float GetYFromX (float target_x)
	{
		// Mirrors GetXFromY but is matched on last_x. A hit returns the y cached by either method.
		if (Mathf.Abs (target_x - last_x) < range) {
			return last_y;
		} else {
			float y = bezier.GetYFromX (target_x, 1f, 500);
			last_x = target_x; //记录，备用
			last_y = y;
			return y;
		}
	}

	//设置目标的摆放
	public void SetPointAtY (Transform pos)
	{
		if (pos == null)
			return;
        if (!CreateBezier ())
            return;
		float target_y = WorldToScreen(pos).y; //注,该点的位置是由WorldToScreen而来
		// The target moves only when its screen y lies between the curve's end ys, in either
		// order. For example, with start y 400 and end y 100, a y of 250 moves and a y of 50 is
		// left alone.
		if(target_y <=cur_start_pos.y && target_y >=cur_end_pos.y||
           (target_y >=cur_start_pos.y && target_y <=cur_end_pos.y))
		{
			// The x comes from the curve, the y is kept, and a screen depth of 0 is passed to
			// ScreenToWorldPoint.
			pos.position = currentCamera.ScreenToWorldPoint(CancelScale(new Vector3 (GetXFromY(target_y),target_y,0)));
		}
	}
	public void SetPointAtX(Transform pos)
	{
		if (pos == null)
			return;
		if (!CreateBezier ())
			return;
		float target_x = WorldToScreen(pos).x; //注,该点的位置是由WorldToScreen而来
		// Same bracketing test on x. Outside that span the Transform is not touched.
		if(target_x <=cur_start_pos.x && target_x >=cur_end_pos.x||
			(target_x >=cur_start_pos.x && target_x <=cur_end_pos.x))
		{
			//z=0
			pos.position = currentCamera.ScreenToWorldPoint (CancelScale(new Vector3 (target_x,GetYFromX(target_x),0)));
		}
	}
}
