/*
 * Runs a horizontal character-select carousel on a ScrollRect. It snaps the content so that one
 * element sits centred and shows that element's name plus either a play arrow or a price.
 * SetElements collects the child elements, sizes the content, registers with InAppManager_CS and
 * polls for store prices every half second. When a drag ends and slows, Update finds the nearest
 * element with CheckPos and tweens to it with DOTween. OnClick selects and centres a tapped
 * element, or plays or buys the one already centred, and PurchaseOk unlocks the element that was
 * bought.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MyScrollManager_CS : MonoBehaviour {

	private ScrollRect scrollView;
	private RectTransform content;
	private Tweener snappingTween;
	/// <summary>
	/// Index of the centred element; element i sits at content x = -i * elementDist.
	/// </summary>
	private int selectedElementIndex;
	private MyScrollElement_CS[] myScrollElements;
	/// <summary>
	/// False while a drag or its coasting is in progress. Update snaps only while this is false,
	/// and CenterToSelectedElement sets it back so each release snaps once.
	/// </summary>
	private bool snapping = true;
	private float elementDist = 200;
	private int elementsTot = 20;

	public Text characterNameText;
	public GameObject playArrowImage;
	public Text priceText;

	private MyScrollElement_CS selectedEmelement;
	public GameController_CS gameController;
	public bool debugMode = false;

	void Start () {
		SetElements ();
	}

	public void SetElements () {
		scrollView = this.gameObject.GetComponent<ScrollRect>();
		content = scrollView.content;
        
		myScrollElements = content.GetComponentsInChildren<MyScrollElement_CS> ();
		elementsTot = myScrollElements.Length;

		for (int i = 0; i < myScrollElements.Length; i++) {
            myScrollElements [i].SetElement (elementDist, this, debugMode);
		}

		// Leaves room for every element plus two extra slots and 400 units; for example, 5
		// elements at 200 give (5+2)*200+400 = 1800.
		float contDist = (elementsTot + 2) * elementDist + 400f;
		content.sizeDelta = new Vector2 (contDist, content.sizeDelta.y);

		selectedEmelement = myScrollElements [0];

        InAppManager_CS.Instance.SetMyScrollManager(this);

        // The first poll runs after 1 s, then every 0.5 s until prices are set or a game is
        // running.
        InvokeRepeating("SetPrices", 1f, 0.5f);
    }

    private void SetPrices()
    {

        // Once a game is playing, polling stops even if prices were never fetched.
        if (gameController.IsPlaying() == false)
        {

            if (InAppManager_CS.Instance.IsInitialized())
            {
                for (int i = 0; i < myScrollElements.Length; i++)
                {
                    string priceString = InAppManager_CS.Instance.GetPrice(myScrollElements[i].GetStoreName());
                    // An empty price from the store falls back to the BUY label.
                    if (priceString != string.Empty)
                    {
                        myScrollElements[i].SetPrice(priceString);
                    }
                    else
                    {
                        myScrollElements[i].SetPrice("BUY");
                    }
                }
                CancelInvoke("SetPrices");
            }
            else
            {
                // Until the store initialises, every element shows BUY and polling continues.
                for (int i = 0; i < myScrollElements.Length; i++)
                {
                    myScrollElements[i].SetPrice("BUY");
                }
            }
        }
        else
        {
            CancelInvoke("SetPrices");
        }
    }

	void Update() {
		
        
		// manual scrooling detect
		if (Input.touchCount > 0 || Input.GetMouseButton (0)) {
			// start manual movements
			snapping = false;
			// Stops any running snap tween so that it does not pull against the finger.
			if (snappingTween != null) {
				DOTween.Kill (content);
				snappingTween = null;
			}
		} else {
			if (!snapping) {
				
				// Snapping waits until horizontal speed falls under 30 so the inertia settles
				// first. Zeroing the velocity stops the ScrollRect from drifting away from the
				// tween target.
				if (Mathf.Abs (scrollView.velocity.x) < 30f) {
					// calculate pos
					CheckPos ();
					scrollView.velocity = Vector2.zero;
					CenterToSelectedElement ();

                    selectedEmelement = myScrollElements[selectedElementIndex];
                    characterNameText.text = selectedEmelement.GetName();

                    if (selectedEmelement.IsUnlocked())
                    {
                        priceText.gameObject.SetActive(false);
                        playArrowImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        priceText.gameObject.SetActive(true);
                        playArrowImage.gameObject.SetActive(false);
                        priceText.text = selectedEmelement.GetPrice();
                    }
				}
			}
		}
	}

    public string GetStoreName(int modelIndexRec)
    {
        return myScrollElements[modelIndexRec].storeName;
    }

	/// <summary>
	/// Finds the slot of width elementDist, centred on i*elementDist, that contains the content
	/// offset. Setting i to elementsTot ends the loop. For example, x = -450 gives 450, which lies
	/// in 300..500, so the index is 2. If no slot matches, the index stays at elementsTot-1.
	/// </summary>
	private void CheckPos () {

		for (int i = 0; i < elementsTot; i++) {

			float elementOwnPos = i * elementDist;
			float minElementPos = elementOwnPos - 0.5f * elementDist;
			float maxElementPos = elementOwnPos + 0.5f * elementDist;

			float contentPos = -content.localPosition.x;

			selectedElementIndex = i;
			if (contentPos > minElementPos && contentPos < maxElementPos) {
				i = elementsTot;
			}
		}
	}

	private void CenterToSelectedElement () {
		snapping = true;

		float finalPos = -(selectedElementIndex * elementDist);

		// Tweens to the slot in 0.15 s and keeps the tween so that a new touch can stop it.
		snappingTween = content.DOLocalMoveX (finalPos, 0.15f, false);
    }

    public void PlayOnCick()
    {
        // An unlocked character starts play and logs the choice; a locked one starts a store
        // purchase under its store name.
        if (selectedEmelement.IsUnlocked())
        {
            gameController.SetCharacter(selectedElementIndex);
            GoogleAnalytics_CS.Instance.LogScreen("Selected Character " + myScrollElements[selectedElementIndex].characterName);
        }
        else
        {
            InAppManager_CS.Instance.BuyProductID(myScrollElements[selectedElementIndex].GetStoreName());
        }
        
    }

    public void PurchaseNo()
    {
    }

    /// <summary>
    /// Finds the element whose storeName matches the purchase and unlocks it. If it is the centred
    /// element, the price is swapped for the play arrow.
    /// </summary>
    public void PurchaseOk(string purchasedElement)
    {
        int tempID = 0;

        for (int i = 0; i < myScrollElements.Length; i++)
        {
            if (myScrollElements[i].storeName == purchasedElement)
            {
                tempID = i;
                i = myScrollElements.Length;
            }
        }

        myScrollElements[tempID].Unlock();

        if (tempID == selectedElementIndex)
        {
            priceText.gameObject.SetActive(false);
            playArrowImage.gameObject.SetActive(true);
        }
    }

    public void RestorePurchase()
    {
        // The restored flag in PlayerPrefs is set only after a restore was requested on an
        // initialised store, so later calls do nothing.
        int hasRestored = PlayerPrefs.GetInt("restored");
        if (hasRestored < 1 && InAppManager_CS.Instance.IsInitialized())
        {
            InAppManager_CS.Instance.RestorePurchases();
            PlayerPrefs.SetInt("restored", 1);
            PlayerPrefs.Save();
        }
    }

    public void OnClick (int elementClicked) {

		// A tap on the centred element acts as the play button; a tap on any other element only
		// selects and centres it.
		if (elementClicked == selectedElementIndex) {

            PlayOnCick();
        } else {
            selectedElementIndex = elementClicked;
            selectedEmelement = myScrollElements[selectedElementIndex];
			CenterToSelectedElement ();
		}
	}

    void OnEnable()
    {
        // Re-checks lock state whenever the carousel is re-enabled; this is skipped until
        // SetElements has filled the array.
        if (myScrollElements != null)
        {
            if (myScrollElements.Length > 0)
            {
                for (int i = 0; i < myScrollElements.Length; i++)
                {
                    myScrollElements[i].CheckLock();
                }
            }
        }
    }

}
