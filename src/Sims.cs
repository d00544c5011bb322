using UnityEngine;

//کد متدی که روی اتصال سیم ها ست شده تا بتواند با کلیک کد مورد نظر متد اجرا شود و سیم پاک شود
public class Sims : MonoBehaviour 
{
	public bool canDestroy = true;

	/// <summary>
	/// Removes this wire when it is clicked, unless canDestroy has been cleared.
	/// </summary>
	public void Distroy()
	{
		if (canDestroy) 
		{
			Destroy(gameObject);
		}
	}
}
