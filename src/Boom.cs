/*
 * Grows the SphereCollider's radius from startSize by incSpeed per second and destroys the object
 * once it exceeds endSize. With the defaults, 10 to 50 at 60 per second takes about two thirds of
 * a second.
 */
using UnityEngine;

[System.Serializable]
public class Boom : MonoBehaviour
{
	public float startSize = 10f;
	public float endSize = 50f;
	public float incSpeed = 60.0f;
		
	public SphereCollider sphere;
	
	public new void Awake()
	{
		sphere = (SphereCollider)gameObject.GetComponent(typeof(SphereCollider));
		
		if( sphere != null )
		{
			sphere.radius = startSize;
		}
		else
		{
			Debug.LogError("Boom::Awake - SphereCollider is null");
		}
	}
	
	public new void Update()
	{
		sphere.radius += incSpeed * Time.deltaTime;
		
		if( sphere.radius > endSize ) Destroy (this.gameObject);
	}
	
	public new void Main()
	{
	}
}
