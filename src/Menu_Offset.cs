/*
 * A menu entry that picks its texture row by role. Clicking the single-player entry runs the
 * board's menu-swap animation.
 */
using System;
using UnityEngine;

[Serializable]
public class Menu_Offset : MonoBehaviour
{
	public bool single;
	public bool multi;
	public bool options;
	public BoardScript _parent;
	/// <summary>
	/// Set on the first click, so each entry reacts only once. The multi and options entries only
	/// set this flag.
	/// </summary>
	private bool pressed;

	public virtual void Start()
	{
		if (this.multi)
		{
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, -0.12f));
		}
		if (this.options)
		{
			this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, -0.24f));
		}
	}

	public virtual void OnMouseDown()
	{
		if (this.single && !this.pressed)
		{
			this.pressed = true;
			this._parent.StartCoroutine_Auto(this._parent.AnimateBack());
		}
		if (this.multi && !this.pressed)
		{
			this.pressed = true;
		}
		if (this.options && !this.pressed)
		{
			this.pressed = true;
		}
	}
}
