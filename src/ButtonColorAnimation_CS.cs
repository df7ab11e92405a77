/*
 * Blinks a button's background between white and aColor every 0.2 seconds while the button is
 * active and interactable. Once either condition fails, it sets the background back to white and
 * stops rescheduling.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonColorAnimation_CS : MonoBehaviour {
	public Button theButton;
	public Image buttonBg;
	
	public Color aColor;
	
	// Use this for initialization
	void Start () {
	
	}

	void UpdateBG()
	{	
		if(theButton.gameObject.activeInHierarchy && theButton.interactable)
	    {
			Invoke("UpdateBG",0.2f);
			
			if (buttonBg.color == Color.white)
			{
				buttonBg.color = aColor;
			}
			else
			{
				buttonBg.color = Color.white;
			}
		}
		else
		{
			buttonBg.color = Color.white;
		}
		
	}
	
	void OnEnable()
	{
		// The guard stops a second blink chain from starting when the object is enabled again
		// while one is still pending.
		if (!IsInvoking("UpdateBG"))
			Invoke("UpdateBG",0.2f);
	}
}
