/*
 * Drives the in-game HUD: coin, match-coin and meter text, a row of head icons, and a red
 * full-screen overlay whose alpha Update animates each frame. SetBloodValue only switches a flag;
 * Update reads it and pulses the overlay alpha between 0.5 and 1, or fades it to 0 and hides it
 * when the flag is off. SetDeath switches Update into a one-way mode that raises alpha to 1 and
 * holds it, and it also tints the scene light. SetHeads lays out one to seven head icons centred
 * on a row and animates the newest one with DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class InGameUiContoller_CS : MonoBehaviour {

	public Light gameLight;

	public Image bloodImg;
	/// <summary>
	/// Set by SetBloodValue; while true Update pulses the overlay, while false Update fades it out
	/// and then hides it.
	/// </summary>
	private bool bloodImgFadingFlag = false;
	private bool bloodImgFadingFlagUp = true;
	private Tweener bloodImgFadeTweener;
	/// <summary>
	/// Alpha change per second: at 2, a full rise from 0 to 1 takes 0.5 s and each swing between
	/// 0.5 and 1 takes 0.25 s.
	/// </summary>
	private float fadeSpeed = 2f;
	/// <summary>
	/// Overlay alpha owned by Update; every branch writes it back into bloodImg.color and keeps the
	/// image's RGB.
	/// </summary>
	private float alphaVal = 0f;
	/// <summary>
	/// Set only by SetDeath and never cleared in this class, so after death the pulse and fade-out
	/// branches no longer run.
	/// </summary>
	private bool death = false;

	public Text coinsInGameText;
	public Text coinsMatchInGameText;
	public Text metersInGameText;

	public Image[] heads;
	/// <summary>
	/// Starts at -1 so that the first SetHeads call with any value from 0 to 6 is applied.
	/// </summary>
	private int headsNum = -1;


	void Start () {
		bloodImg.gameObject.SetActive (false);
	}

	void Update () {

		if (!death) {
			if (bloodImgFadingFlag) {
				bloodImg.gameObject.SetActive (true);
				if (bloodImgFadingFlagUp) {
					// Example: with deltaTime 0.02 alpha rises by 0.04 per frame; a step past 1 is
					// clamped to 1 and the direction turns downward.
					alphaVal += Time.deltaTime * fadeSpeed;
					if (alphaVal > 1f) {
						bloodImgFadingFlagUp = false;
						alphaVal = 1f;
					}
				} else {
					alphaVal -= Time.deltaTime * fadeSpeed;
					// The floor of 0.5 keeps the overlay visible for as long as the flag stays on.
					if (alphaVal < 0.5f) {
						bloodImgFadingFlagUp = true;
						alphaVal = 0.5f;
					}
				}
				bloodImg.color = new Color (bloodImg.color.r, bloodImg.color.g, bloodImg.color.b, alphaVal);
			} else {
				// Fade-out runs at the same fadeSpeed; the frame after alpha reaches 0 hides the
				// image.
				if (alphaVal > 0f) {
					alphaVal -= Time.deltaTime * fadeSpeed;
					if (alphaVal < 0f) {
						alphaVal = 0f;
					}
					bloodImg.color = new Color (bloodImg.color.r, bloodImg.color.g, bloodImg.color.b, alphaVal);
				} else {
					bloodImgFadingFlag = false;
					bloodImg.gameObject.SetActive (false);
				}
			}
		} else {
			// Death mode climbs to full opacity from wherever alpha was, then stops writing the
			// colour.
			if (alphaVal < 1f) {
				alphaVal += Time.deltaTime * fadeSpeed;
				if (alphaVal > 1f) {
					alphaVal = 1f;
				}
				bloodImg.color = new Color (bloodImg.color.r, bloodImg.color.g, bloodImg.color.b, alphaVal);
			}
		}

	}

	/// <summary>
	/// headsNumRec is zero-based: a value of n shows n+1 heads. Values outside 0 to 6 leave every
	/// head hidden. heads must hold at least seven images.
	/// </summary>
	public void SetHeads(int headsNumRec)
	{
		// A repeated call with the same count returns early, so the pop-in does not restart each
		// time the count is reported.
		if (headsNumRec != headsNum)
		{
            headsNum = headsNumRec;

			// Every head is hidden first, so the activeInHierarchy checks below always find the
			// newest head inactive and replay its pop-in from scale 0.
			heads [0].gameObject.SetActive (false);
			heads [1].gameObject.SetActive (false);
			heads [2].gameObject.SetActive (false);
			heads [3].gameObject.SetActive (false);
			heads [4].gameObject.SetActive (false);
			heads [5].gameObject.SetActive (false);
			heads [6].gameObject.SetActive (false);
			// Stops the endless yoyo tween on the seventh head, so it does not keep running after
			// the count drops and does not stack when six is set again.
			DOTween.Kill (heads [6].rectTransform);
			// Heads sit 45 units apart and are centred on x = 0: head i of n+1 is at (i - n/2) *
			// 45. For headsNum 3 the four heads sit at -67.5, -22.5, 22.5 and 67.5.
			float xSpace = 45f;	
			float yVal = 0f;
			if (headsNum == 0) {
				if (!heads [0].gameObject.activeInHierarchy) {
					heads [0].rectTransform.localScale = new Vector3 (0f, 0f, 0f);
					heads [0].gameObject.SetActive (true);
					heads [0].rectTransform.DOScale (new Vector3 (1f, 1f, 1f), 0.2f).SetEase (Ease.OutBounce);
				} 
                heads[0].rectTransform.localPosition = new Vector3(0f, yVal, 0f);
			} else {
				if (headsNum == 1) {
					heads [0].gameObject.SetActive (true);
					if (!heads [1].gameObject.activeInHierarchy) {
						heads [1].rectTransform.localScale = new Vector3 (0f, 0f, 0f);
						heads [1].gameObject.SetActive (true);
						heads [1].rectTransform.DOScale (new Vector3 (1f, 1f, 1f), 0.2f).SetEase (Ease.OutBounce);
					} 
					heads [0].transform.localPosition = new Vector3 (-xSpace*0.5f, yVal, 0f);
					heads [1].transform.localPosition = new Vector3 (xSpace*0.5f, yVal, 0f);
				} else {
					if (headsNum == 2) {
						heads [0].gameObject.SetActive (true);
						heads [1].gameObject.SetActive (true);
						if (!heads [2].gameObject.activeInHierarchy) {
							heads [2].rectTransform.localScale = new Vector3 (0f, 0f, 0f);
							heads [2].gameObject.SetActive (true);
							heads [2].rectTransform.DOScale (new Vector3 (1f, 1f, 1f), 0.2f).SetEase (Ease.OutBounce);
						}
						heads [0].transform.localPosition = new Vector3 (-xSpace, yVal, 0f);
						heads [1].transform.localPosition = new Vector3 (0f, yVal, 0f);
						heads [2].transform.localPosition = new Vector3 (xSpace, yVal, 0f);
					} else {
						if (headsNum == 3) {
							heads [0].gameObject.SetActive (true);
							heads [1].gameObject.SetActive (true);
							heads [2].gameObject.SetActive (true);
							if (!heads [3].gameObject.activeInHierarchy) {
								heads [3].rectTransform.localScale = new Vector3 (0f, 0f, 0f);
								heads [3].gameObject.SetActive (true);
								heads [3].rectTransform.DOScale (new Vector3 (1f, 1f, 1f), 0.2f).SetEase (Ease.OutBounce);
							}
							heads [0].transform.localPosition = new Vector3 (-xSpace*1.5f, yVal, 0f);
							heads [1].transform.localPosition = new Vector3 (-xSpace*0.5f, yVal, 0f);
							heads [2].transform.localPosition = new Vector3 (xSpace*0.5f, yVal, 0f);
							heads [3].transform.localPosition = new Vector3 (xSpace*1.5f, yVal, 0f);
						} else {
							if (headsNum == 4) {
								heads [0].gameObject.SetActive (true);
								heads [1].gameObject.SetActive (true);
								heads [2].gameObject.SetActive (true);
								heads [3].gameObject.SetActive (true);
								if (!heads [4].gameObject.activeInHierarchy) {
									heads [4].rectTransform.localScale = new Vector3 (0f, 0f, 0f);
									heads [4].gameObject.SetActive (true);
									heads [4].rectTransform.DOScale (new Vector3 (1f, 1f, 1f), 0.2f).SetEase (Ease.OutBounce);
								}
								heads [0].transform.localPosition = new Vector3 (-xSpace*2f, yVal, 0f);
								heads [1].transform.localPosition = new Vector3 (-xSpace, yVal, 0f);
								heads [2].transform.localPosition = new Vector3 (0f, yVal, 0f);
								heads [3].transform.localPosition = new Vector3 (xSpace, yVal, 0f);
								heads [4].transform.localPosition = new Vector3 (xSpace*2f, yVal, 0f);
							} else {
								if (headsNum == 5) {
									heads [0].gameObject.SetActive (true);
									heads [1].gameObject.SetActive (true);
									heads [2].gameObject.SetActive (true);
									heads [3].gameObject.SetActive (true);
									heads [4].gameObject.SetActive (true);
									if (!heads [5].gameObject.activeInHierarchy) {
										heads [5].rectTransform.localScale = new Vector3 (0f, 0f, 0f);
										heads [5].gameObject.SetActive (true);
										heads [5].rectTransform.DOScale (new Vector3 (1f, 1f, 1f), 0.2f).SetEase (Ease.OutBounce);
									}
									heads [0].transform.localPosition = new Vector3 (-xSpace*2.5f, yVal, 0f);
									heads [1].transform.localPosition = new Vector3 (-xSpace*1.5f, yVal, 0f);
									heads [2].transform.localPosition = new Vector3 (-xSpace*0.5f, yVal, 0f);
									heads [3].transform.localPosition = new Vector3 (xSpace*0.5f, yVal, 0f);
									heads [4].transform.localPosition = new Vector3 (xSpace*1.5f, yVal, 0f);
									heads [5].transform.localPosition = new Vector3 (xSpace*2.5f, yVal, 0f);
								} else {
									if (headsNum == 6) {
										heads [0].gameObject.SetActive (true);
										heads [1].gameObject.SetActive (true);
										heads [2].gameObject.SetActive (true);
										heads [3].gameObject.SetActive (true);
										heads [4].gameObject.SetActive (true);
										heads [5].gameObject.SetActive (true);
										if (!heads [6].gameObject.activeInHierarchy) {
											heads [6].gameObject.SetActive (true);
											// The seventh head does not pop in; it pulses toward
											// scale 1.25 and back with no end, and only the
											// DOTween.Kill above stops it.
											heads [6].rectTransform.DOScale (new Vector3 (1.25f, 1.25f, 1f), 0.2f).SetLoops(-1,LoopType.Yoyo).SetEase (Ease.OutSine);
										}
										heads [0].transform.localPosition = new Vector3 (-xSpace*3f, yVal, 0f);
										heads [1].transform.localPosition = new Vector3 (-xSpace*2f, yVal, 0f);
										heads [2].transform.localPosition = new Vector3 (-xSpace, yVal, 0f);
										heads [3].transform.localPosition = new Vector3 (0f, yVal, 0f);
										heads [4].transform.localPosition = new Vector3 (xSpace, yVal, 0f);
										heads [5].transform.localPosition = new Vector3 (xSpace*2f, yVal, 0f);
										heads [6].transform.localPosition = new Vector3 (xSpace*3f, yVal, 0f);
									}
								}
							}
						}
					}
				}
			}

		}

	}

	public void SetCoinsInGameText(int coinsRec)
	{
		coinsInGameText.text = "" + coinsRec;
	}

	public void SetCoinsInGameTextWithAnimation(int coinsRec)
	{
		coinsInGameText.text = "" + coinsRec;
		// Shakes the counter's scale for 0.25 s with strength 0.15, then posts the coin_add sound
		// event on this object.
		coinsInGameText.transform.DOShakeScale (0.25f, 0.15f, 0, 0f);
		WwiseController_CS.Instance.PostEvent ("coin_add", gameObject);
	}

	public void SetCoinsMatchInGameActive()
	{
	}

	public void SetCoinsMatchInGameText(int coinsRec)
	{
		coinsMatchInGameText.text = "" + coinsRec;
	}

	public void SetMetersInGameText(int metersRec)
	{
		// Example: 250 becomes "250 M".
		metersInGameText.text = "" + metersRec + " M";
	}

	public void SetDeath()
	{
		// Hides the meter readout and shows the overlay at its current alpha; setting death hands
		// the overlay to Update's death branch.
		metersInGameText.gameObject.SetActive (false);
		death = true;
		bloodImg.gameObject.SetActive (true);
		gameLight.color = new Color (1f, 0.6f, 0.6f, 1f);
	}

	public void SetBloodValue(float valueRec)
	{
		// Only the sign matters: any positive value starts the pulse, and zero or a negative value
		// starts the fade-out.
		if (valueRec > 0f) {
			bloodImgFadingFlag = true;
		} else {
			bloodImgFadingFlag = false;
		}
	}

	/// <summary>
	/// Tween chain: fades the overlay alpha to 0 linearly over 0.5 s, then OnCompleteBloodImgFade_2
	/// clears the flag and hides the image.
	/// </summary>
	void OnCompleteBloodImgFade_1()
	{
		bloodImg.DOFade(0f,0.5f).SetEase(Ease.Linear).OnComplete(OnCompleteBloodImgFade_2);
	}

	void OnCompleteBloodImgFade_2()
	{
		bloodImgFadingFlag = false;
		bloodImg.gameObject.SetActive(false);
	}

}
