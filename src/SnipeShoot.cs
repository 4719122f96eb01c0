/*
 * Draws a sniper laser each frame from 1.5 units above this object to the point PreFrameRaycast
 * reports hit, or 500 units ahead when nothing is hit. Start clones the object tagged FshootPoint
 * as an impact marker, parents it under the object tagged shootPointers and hides it together with
 * the optional pointer. Update then scrolls the material textures, pulses the line width and moves
 * both markers onto the hit point, oriented by the surface normal.
 */
using UnityEngine;

public class SnipeShoot : MonoBehaviour {
    public bool m_isShooting;

    private Light m_laserShotLight;
    private Transform m_selfTransform;
	
	public float m_maxAttack = 10.0f;
	public float m_minAttack = 1.0f;

	
	LineRenderer lRenderer;

	public float flashIntensity = 3f;
	public float fadeSpeed = 10f;

	public float scrollSpeed = 0.5f;
	public float pulseSpeed = 1.5f;
	public float noiseSize = 1f;

	public float maxWidth =0.5f;
	public float minWidth =0.5f;

	public GameObject pointer;
	float aniDir = 1; //1 = Forward, -1=Backward

	PreFrameRaycast raycast;

	GameObject _shootPoint;

	GameObject shootPoint;
	GameObject fShootPoint;

	
	// Use this for initialization
	void Start () {
		m_selfTransform = this.transform;
		// Both tagged objects must exist in the scene for Start to complete.
		_shootPoint = GameObject.FindGameObjectWithTag("shootPointers");
		fShootPoint = GameObject.FindGameObjectWithTag("FshootPoint");
		shootPoint = Instantiate(fShootPoint, transform.position, transform.rotation) as GameObject;
		shootPoint.transform.parent = _shootPoint.transform;
		shootPoint.GetComponent<Renderer>().enabled = false;

		// The line comes from a child LineRenderer, while texture scrolling below uses this
		// object's own Renderer.
		lRenderer = GetComponentInChildren<LineRenderer>();
		raycast = (PreFrameRaycast)GetComponent(typeof(PreFrameRaycast));
		lRenderer.enabled = false;
		if(pointer)
		{
			pointer.GetComponent<Renderer>().enabled =false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Shoot();
	}

	void Shoot(){

		ShootEffect ();
		
	}
	/// <summary>
	/// //实现飘忽不定掩体效果
	/// </summary>
	void ShootEffect()
	{
		lRenderer.enabled =true;
		// The main offset accumulates per frame, while _NoiseTex is set from absolute time in the
		// opposite direction.
		GetComponent<Renderer>().material.mainTextureOffset += new Vector2(Time.deltaTime*aniDir*scrollSpeed, 0);
		GetComponent<Renderer>().material.SetTextureOffset("_NoiseTex",  new Vector2(-Time.time*aniDir*scrollSpeed, 0));

		//width pulsation
		float width = Mathf.PingPong(Time.time*pulseSpeed, 1);
		// PingPong runs 0 to 1 and back, is clamped to at least minWidth and then scaled by
		// maxWidth; with both at 0.5, a raw 0.2 becomes 0.5 and then 0.25.
		width = Mathf.Max(minWidth, width);
		width *= maxWidth;
		lRenderer.SetWidth(width, width);

		lRenderer.SetPosition(0, m_selfTransform.position + Vector3.up*1.5f);
		// Without a PreFrameRaycast only the start point is set and the end point keeps its old
		// value.
		if(raycast == null){  //Just to Avoid null ref error
			Debug.Log("raycast is null");
			return;
		}
			
		RaycastHit hit = raycast.GetHitInfo();
		if (hit.transform!=null)
		{
			lRenderer.SetPosition(1, hit.point);
			// Tiling grows with beam length at 0.1 per unit, so a hit 20 units away gives 2
			// repeats.
			GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f*hit.distance, GetComponent<Renderer>().material.mainTextureScale.y);
			GetComponent<Renderer>().material.SetTextureScale("_NoiseTex", new Vector2(0.1f*hit.distance*noiseSize, noiseSize));
			
			Debug.Log("lRenderer: " + hit.point );
			if(pointer)
			{
				pointer.GetComponent<Renderer>().enabled =true;
				pointer.transform.position = hit.point;
				pointer.transform.rotation = Quaternion.LookRotation(hit.normal,m_selfTransform.up);
				// Pitch is forced to 90 degrees while the Y and Z angles from the normal-based
				// rotation are kept.
				pointer.transform.eulerAngles = new Vector3(90f,pointer.transform.eulerAngles.y,pointer.transform.eulerAngles.z);
			
			}
			if(shootPoint)
			{
				shootPoint.GetComponent<Renderer>().enabled =true;
				shootPoint.transform.position = hit.point;
				shootPoint.transform.rotation = Quaternion.LookRotation(hit.normal,m_selfTransform.up);
				shootPoint.transform.eulerAngles = new Vector3(90f,shootPoint.transform.eulerAngles.y,shootPoint.transform.eulerAngles.z);
			}
		}else
		{
			// On a miss the pointer hides, but shootPoint keeps its last position and visibility.
			if(pointer)
			{
				pointer.GetComponent<Renderer>().enabled = false;
			}
			float length = 500.0f;
			// With no hit, the end point is placed 500 units ahead of the laser start along the
			// forward direction.
			lRenderer.SetPosition(1, m_selfTransform.position + Vector3.up*1.5f + m_selfTransform.forward  * length);
			Debug.Log("lRenderer 2: " + (m_selfTransform.forward  * length) );
			// With length 500 the tiling is 50.
			GetComponent<Renderer>().material.mainTextureScale = new Vector2(0.1f*length, GetComponent<Renderer>().material.mainTextureScale.y);
			GetComponent<Renderer>().material.SetTextureScale("_NoiseTex", new Vector2(0.1f*length*noiseSize, noiseSize));			
		}
		
	}
}
