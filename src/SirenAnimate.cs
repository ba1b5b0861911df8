/*
 * Flashes a siren by switching its child renderers. Start hides them all, StartAnimate shows or
 * hides them all and turns blinking on or off, and Update swaps the lit one about every 0.2
 * seconds.
 */
using UnityEngine;

public class SirenAnimate : MonoBehaviour
{
	#region Members

	private Renderer[] objList;
	private bool enable;
	private int index;
	private int count;
	private float elapsedTime;

	#endregion

	#region Methods

	void Start()
	{
		objList = gameObject.GetComponentsInChildren<Renderer>();
		index = 0;
		count = objList.Length;
		for (int i = 0; i < count; i++)
		{
			objList[i].enabled = false;
		}
	}

	public void StartAnimate(bool enable)
	{
		this.enable = enable;
		for (int i = 0; i < count; i++)
		{
			objList[i].enabled = enable;
		}
	}

	void Update()
	{
		if (enable)
		{
			// Uses GameController.deltaTime rather than Time.deltaTime, so the blinking follows
			// that game clock.
			elapsedTime += GameController.deltaTime;
			if (elapsedTime > 0.2f)
			{
				// index only alternates between 0 and 1, so while blinking only the first two
				// renderers ever light and any others stay off.
				if (index == 0)
				{
					index = 1;
				}
				else
				{
					index = 0;
				}
				for (int i = 0; i < count; i++)
				{
					if (i == index)
					{
						objList[i].enabled = true;
					}
					else
					{
						objList[i].enabled = false;
					}
				}
				elapsedTime = 0f;
			}
		}
	}

	#endregion
}
