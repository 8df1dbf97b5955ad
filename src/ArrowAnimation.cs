/*
 * Bobs the object up and down around its start position on a cosine wave.
 */
using UnityEngine;

public class ArrowAnimation : MonoBehaviour
{
	public float bounceHeight = 4.0f;   // Высота подъема
	public float period = 3.0f;			// Период в секундах
	private float timer;
	private Vector3 initialPos;
    void Start ()
    {
		timer = 0.0f;
		initialPos = transform.position;
    }

    void Update ()
    {
		timer += Time.deltaTime;
		var target = initialPos;
		// At timer 0 the object sits bounceHeight above its start, at period/2 it sits
		// bounceHeight below, and at period it is back on top.
		target.y = initialPos.y + bounceHeight * Mathf.Cos(Mathf.PI * 2 * timer / period);
		transform.position = target;
    }
}
