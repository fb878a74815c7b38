/*
 * Builds a quadratic Bezier arc from a start point to a target and can preview it with a row of
 * spheres. The arc is rebuilt when the target moves. Hidden spheres are parked at -9999 rather
 * than destroyed, and Bezier3 evaluates the curve.
 */
using UnityEngine;

public class SplineMove : MonoBehaviour {
	public Transform start;
	public Vector3 startPos;
	public Transform target;
	public Vector3 targetPos;
	private Vector3 targetLastPosition;
    public int SpheresCount;

	private Vector3 center;
    public Bezier3 curve;
	
	private float timer;
	private bool isPreviewEnabled = false;
	
	public GameObject spherePrefab;
	public bool displayPreview;
	
	private GameObject[] spheres;
	
	// Use this for initialization
	void Start () {
		// Scenes at build index 5 and above always use 40 preview spheres.
		if(Application.loadedLevel>=5)
		{
			SpheresCount = 40;
		}
		if(start!=null)
		{
			startPos = start.position;
		}
		else if(startPos==Vector3.zero){
			startPos = transform.position;
		}
		if(target!=null){
			targetPos = target.position;
		}
		changeBezier();
		if(displayPreview)
		{
			spheres = new GameObject[SpheresCount];
			for(int i = 0; i < SpheresCount; i++)
			{
				spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999f, -9999f, -9999f), Quaternion.identity); 
			}
		}
		else
			isPreviewEnabled = false;

		if(target!=null){
			targetLastPosition = target.position;
		}
		else{
			targetLastPosition = targetPos;
		}
	}
	
	void Update () {
		if(target!=null)
			targetPos = target.position;
		if(start!=null && start.position!=startPos)
		{
			startPos = start.position;
		}
		if(targetPos!=targetLastPosition)
		{
			changeBezier();
		}
		if(isPreviewEnabled)
		{
			if(targetPos!=targetLastPosition)
			{
				for(int i = 0; i < spheres.Length; i++)
				{
					// With 40 spheres, Length/10 is the integer 4, so t = i*0.025 runs from 0 to
					// 0.975.
					spheres[i].transform.position = curve.GetPoint(i * 0.1f / (spheres.Length / 10));
				}
			}
			// targetLastPosition is refreshed only here, while preview is on, so with preview off
			// a moved target makes changeBezier run every frame.
			if(target!=null){
				targetLastPosition = target.position;
			}
			else{
				targetLastPosition = targetPos;
			}
		}
	}

	void changeBezier()
	{
		// The control point sits above the midpoint between this object and the target, raised by
		// half their distance: from the origin to (10,0,0) it is (5,5,0).
		Vector3 offset = targetPos-transform.position;
		Vector3 posA = Vector3.MoveTowards(transform.position, targetPos, offset.magnitude/2);
		center = posA + Vector3.up*offset.magnitude/2;
        curve = new Bezier3(startPos, center, targetPos);
	}

	public void ShowPreview()
	{
		if(spheres==null)
		{
			spheres = new GameObject[SpheresCount];
			for(int i = 0; i < SpheresCount; i++)
			{
				spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999f, -9999f, -9999f), Quaternion.identity); 
			}
		}
		isPreviewEnabled = true;
	}
	
	public void HidePreview()
	{
		isPreviewEnabled = false;
		for(int i = 0; i < spheres.Length; i++)
		{
			spheres[i].transform.position = new Vector3(-9999f, -9999f, -9999f); 
		}
	}
}

public class Bezier3{
    public Vector3 a;
    public Vector3 b;
    public Vector3 c;

    public Bezier3(Vector3 a, Vector3 b, Vector3 c)
    {
        this.a = a;
        this.b = b;
        this.c = c;
    }

    /// <summary>
    /// Computes (1-t)^2 a + 2t(1-t) b + t^2 c; with a at the origin and the arc above, t=0.5 gives
    /// (5,2.5,0).
    /// </summary>
    public virtual Vector3 GetPoint(float t)
    {
        float inversePercent = 1f - t;
        float inversePercentSquared = inversePercent*inversePercent;
        float twoInversePercentAndPercent = 2f * t * inversePercent;
        float percentSquard = t * t;

        return new Vector3(
            a.x*inversePercentSquared+b.x*twoInversePercentAndPercent+c.x*percentSquard,
            a.y*inversePercentSquared+b.y*twoInversePercentAndPercent+c.y*percentSquard,
            a.z*inversePercentSquared+b.z*twoInversePercentAndPercent+c.z*percentSquard
        );
    }
}
