/*
 * Fills a scrolling grid with one button per item of a chosen category, or one per color type, and
 * then highlights the player's current choice. SetContainerButtons is the entry point. It hides
 * the garage mini menus, swaps the whole grid for a fresh copy of gridPrefab, and then builds
 * either part buttons or color-type buttons. Both builders finish with AlignPanel, which
 * repositions the grid and resets the scroll. They then call FlashTo, which selects, flashes and
 * clicks the button at the chosen order.
 */
using UnityEngine;
using System;

public class AssetsContainer : MonoBehaviour {

	public UIScrollView scrollView;
	public GameObject gridPrefab;
	GameObject parentGrid;
    public GameObject containerButton;

	void OnEnable () {
		// The first build runs 0.1 seconds after each enable, for type0 0 and type1 0; each
		// re-enable rebuilds the grid from scratch.
		Invoke("InitialBuild", 0.1f);
	}

	void InitialBuild() {
		SetContainerButtons(0, 0);
	}

	public void SetContainerButtons(byte type0, byte type1) {
		MnGarageUI.ins.HideMiniMenus();

		SetNewGrid();
		if (type0 != (byte)AssetType.ColorType) {
			SetPartButtons(type0, type1);
			MnGarageUI.ins.infoWindow.SetActive(true);
		}
		else {
			SetColorTypeButtons();
			MnGarageUI.ins.colorManager.TryChangeBodyType(type1);
		}
	}
	
	void SetNewGrid() {
		if (parentGrid) {
			// Destroy takes effect at the end of the frame, but the new buttons go under a
			// separate new grid, so they never mix with the old ones.
			Destroy(parentGrid.gameObject); 
		}
		
		parentGrid = (GameObject)Instantiate(gridPrefab);
		parentGrid.transform.parent = transform;
		parentGrid.transform.Reset();
	}

	void AlignPanel() {
		parentGrid.GetComponent<UIGrid>().Reposition();
		scrollView.ResetPosition();
	}
	
	/// <summary>
	/// The order must be below the grid's child count or GetChild throws; it is the button's
	/// position, not an asset id.
	/// </summary>
	void FlashTo(byte order) {
		Select(order);
		parentGrid.transform.GetChild(order).GetComponent<UICenterOnClick>().Flash();
		parentGrid.transform.GetChild(order).GetComponent<AssetBaseButton>().ClickOnType1();
	}
	
	public void Select(byte order) {
		parentGrid.transform.GetChild(order).GetComponent<TickBox>().SelectThis();
	}

	void SetPartButtons(byte type0, byte type1) {
		byte playerLevel = StPlayer.slot0.lvl;
		int containerLength = MnAssets.ins.itemTable.Get(type0).Get(type1).items.Length;
		for (byte i = 0; i < containerLength; i++) {
			GameObject buttonCopy = (GameObject)Instantiate(containerButton);
			buttonCopy.transform.parent = parentGrid.transform;
			buttonCopy.transform.Reset();
            
			AssetBaseButton assetButton = buttonCopy.GetComponent<AssetBaseButton>();
			AssetBase assetParent = MnAssets.ins.itemTable.Get(type0).Get(type1).items.Get(i).GetComponent<AssetBase>();
			assetButton.order = i;
			assetButton.type0 = assetParent.type0;
			assetButton.type1 = assetParent.type1;
            assetButton.assetName = assetParent.assetName;
			
			// Locked items still get a button; only the lock sprite marks them, e.g. tier 5 at
			// player level 3.
			if (assetParent.tier > playerLevel) {
				assetButton.lockSprite.SetActive(true);
			}
		}

		AlignPanel();
		// The saved asset id is turned back into a grid position with GetIndexOfID, because
		// buttons follow the items array order rather than ids.
		byte id = StPlayerAsset.GetAssetID(type0, type1);
		byte order = MnAssets.ins.itemTable.Get(type0).Get(type1).GetIndexOfID(id);
		FlashTo(order);
    }

	void SetColorTypeButtons() {
		byte type0 = (byte)AssetType.ColorType;
        // Enum.GetName looks up the name by the value i, so the labels match only when ColorType
        // values run from 0 without gaps.
        for (byte i = 0; i < Enum.GetValues(typeof(ColorType)).Length; i++) {
			GameObject buttonCopy = (GameObject)Instantiate(containerButton);
			buttonCopy.transform.parent = parentGrid.transform;
			buttonCopy.transform.Reset();
			AssetBaseButton assetButton = buttonCopy.GetComponent<AssetBaseButton>();
			assetButton.type0 = type0;
			assetButton.type1 = i;
            assetButton.assetName = Enum.GetName(ColorType.Base.GetType(), i).ToUpper();
		}
		AlignPanel();
        FlashTo(MnGarageUI.ins.colorManager.currentColorType);
	}
}
