/*
 * Moves a thrown projectile from its holder to an Enemy on a path under constant acceleration a,
 * then calls Hit when it lands. The first Update after each enable plans the flight. Subclasses
 * override Init, which runs once the flight is planned, and Hit.
 */
using UnityEngine;

public class Attack : MonoBehaviour {
	public Enemy target;
	public int damage;
	public int level;
	public bool live;
	public bool init;
	
	private Vector3 v;
	private float t;
	private Vector3 targetPosition;
	private Vector3 startPosition;

	public Vector3 a = Vector3.zero;
    public float speed = 300;
	public float rotationSpeed = -0.1f;
	public Vector3 offset = new Vector3(0,25,0); 
	
    void OnEnable() {
		init = false;
		live = true;
	}
	
	void Update () {
		if(!init)
		{
			init = true;
			startPosition = transform.localPosition + new Vector3(10,0,0);
			targetPosition = target.transform.localPosition + offset;
			Vector3 distance = targetPosition - startPosition;
			t = distance.magnitude / speed;
			if(target.anim.IsPlaying("move")) 
			{
				// Leads a walking target by where it will be after t seconds.
				targetPosition += new Vector3(-target.speed * t, 0 , 0);
				distance = targetPosition - startPosition;
			}
			// Solves dy = vy·t + ½·a.y·t² for vy. For example, dy 0, t 1 and a.y -400 give vy 200.
			v = new Vector3(distance.x / t, (distance.y - 0.5f*a.y*t*t) / t, 0);
			Init();
		}
		if(t > 0)
		{
			t -= Time.deltaTime;
			v = v + a*Time.deltaTime;
			transform.Rotate(Vector3.forward, rotationSpeed);
			if(t <= 0 && live)
			{
				transform.localPosition = targetPosition;
				live = false;
				Hit();
			}
			else
			{
				transform.localPosition += v * Time.deltaTime;
			}
		}
	}

	public virtual void Init()
	{
	}
	
	public virtual void Hit()
	{
	}
}
