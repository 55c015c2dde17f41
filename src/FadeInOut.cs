/*
 * Fades a renderer's material alpha from _start to _end, on a 0–255 scale, over _fadeTime seconds
 * once _delay seconds have passed. If no renderer is assigned, it uses this object's Renderer.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour
{
	public Renderer _renderer;
	public int	_start;
	public int _end;
	public float	_delay;
	public float _fadeTime = 1f;
	private float _cur;

	void Start () 
	{
		if (null == _renderer)
		{
			_renderer = gameObject.GetComponent<Renderer>();
		}

		_cur = _start;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (null == _renderer || _renderer.material == null)
			return;

		if (_cur == _end)
			return;

		_delay -= Time.deltaTime;
		if (_delay>0)
			return;
		float offSet = (_end - _start) / _fadeTime * Time.deltaTime;
		// Clamps the last step so _cur stops at _end.
		offSet = Mathf.Abs(offSet) < Mathf.Abs(_end - _cur) ? offSet : (_end - _cur);
		_cur += offSet;

		Color color = _renderer.material.color;
		color.a = _cur / 255f;
		_renderer.material.color = color;
	}
}
