/*
 * Garage screen singleton that ties item browsing to renting and buying. ChangeType0 rebuilds the
 * container for a category, and ChangeType1 either previews an item through TrySelectItem or
 * changes the color type. TrySelectItem records the item in the last fields, shows its bonus
 * stats, swaps it onto the garage car and labels the select button by price, rent time or tier
 * lock. SelectDays prices the choice and opens a confirm popup; accepting spends credits, writes
 * rental minutes and saves. Whenever an item proves free, rented or owned, ChoosePart equips it
 * and saves.
 */
using UnityEngine;
using System.Collections.Generic;

public class MnGarageUI : MonoBehaviour {

    public static MnGarageUI ins {
        get;
        private set;
    }
    
	public GaragePoint garagePoint;
	public GameObject infoWindow;
    public UILabel[] bonusLabels;
    public UILabel selectButton;
	
    public GameObject rentWindow;
    
    public ColorManager colorManager;
	
    public AssetsContainer container;

    public byte lastType0;
    public byte lastType1;
    public byte lastID;
    public byte lastOrder;
    public int lastBasePrice;
	
    public int lastPrice;
    public CreditType creditType;
    public ushort lastMinutes;
	
	void Awake () {
        if (ins) {
            Destroy(gameObject);
        }
        else {
            ins = this;
        }
	}
	
	void Start () {
        StUpdateUI.UpdateUI();
	}

    public void HideMiniMenus() {
        infoWindow.SetActive(false);
        colorManager.gameObject.SetActive(false);
    }

	public void SelectButton() {
        // The button's text doubles as its state: only "BUY" opens the rent window.
        if (selectButton.text == "BUY") {
            rentWindow.SetActive(true);
        }
	}
    
    void SetBonusLabels(byte[] bonusStats) {
        for (int i = 0; i < bonusLabels.Length; i++) {
            bonusLabels[i].text = bonusStats.Get(i).ToString();
        }
    }

    public void ChangeType0(byte type0, byte type1) {
        container.SetContainerButtons(type0, type1);
    }

    public void ChangeType1(byte type0, byte type1, byte order) {
        if (type0 != (byte)AssetType.ColorType) {
            TrySelectItem(type0, type1, order);
        }
        else {
            colorManager.TryChangeColorType(type1);
        }
    }

    public void TrySelectItem(byte type0, byte type1, byte order) {
        ins.lastOrder = order;
        ins.lastType0 = type0;
        ins.lastType1 = type1;
        AssetBase asset = MnAssets.ins.itemTable.Get(type0).Get(type1).items.Get(order).GetComponent<AssetBase>();
        ins.lastID = asset.assetID;
        ins.lastBasePrice = asset.price;

        if (asset is AssetMecanic) {
            SetBonusLabels(((AssetMecanic)asset).bonusStats);
        }
        else {
            SetBonusLabels(null);
        }
        
        ShowItem(type0, type1, asset.assetID);
        
        // A tier above the player's level shows "Tier N" and never equips the item; otherwise the
        // stored rent minutes for this asset id decide the label.
        if (asset.tier <= StPlayer.slot0.lvl) {
            PrintRemaining(asset.price, StPlayer.slot1.rTable.Get(type0).Get(type1).GetValue(asset.assetID));
        }
        else {
            selectButton.text = "Tier " + asset.tier;
        }
    }

    public void ShowItem(byte type0, byte type1, byte partID) {
        garagePoint.customBuilder.SwapItem(type0, type1, partID);
    }

    public void SelectDays(int days) {
        List<EventDelegate> allowButton = new List<EventDelegate>();
        EventDelegate.Set(allowButton, () => {
            AcceptButton();
        });

        // Prices come from the base price: 0 days costs base/10 cristal (integer division, 1000
        // gives 100), and 50 days costs base × 50 money; both are permanent. The value 65000 marks
        // permanent ownership and shows as OWNED in PrintRemaining.
        if (days == 0) {
            ins.creditType = CreditType.Cristal;
            ins.lastPrice = (lastBasePrice / 10);
            ins.lastMinutes = 65000;
            MnPopup.ins.Show("Dou You Want To Buy Permanently?\n" + ins.lastPrice.ToString() + "##", allowButton, null);
            return;
        }
        else if (days == 50) {
            ins.creditType = CreditType.Money;
            ins.lastPrice = (lastBasePrice * 50);
            ins.lastMinutes = 65000;
            MnPopup.ins.Show("Dou You Want To Buy Permanently?\n" + ins.lastPrice.ToString() + "#$", allowButton, null);
            return;
        }
        
        ins.creditType = CreditType.Money;
        // 7 days costs base × 6 for 10080 minutes, and 30 days costs base × 20 for 43200 minutes.
        // Any other day count gets price 0, which AcceptButton ignores.
        switch (days) {
            case 7:
                ins.lastPrice = (lastBasePrice * 6);
                ins.lastMinutes = 10080;
                break;
            case 30:
                ins.lastPrice = (lastBasePrice * 20);
                ins.lastMinutes = 43200;
                break;
            default:
                ins.lastPrice = 0;
                ins.lastMinutes = 0;
                break;
        }
        
        MnPopup.ins.Show("Dou You Want To Rent For " + days + " days?\n" + ins.lastPrice.ToString() + "#$", allowButton, null);
    }

    public void AcceptButton() {
        // A zero price means no valid offer was picked, so nothing is charged or stored.
        if (lastPrice == 0) {
            return;
        }

        // Minutes are written and the window closed only when AddCredits reports success.
        if (StPlayer.AddCredits(creditType, -lastPrice)) {
            AddMinutes();
            PrintRemaining(lastPrice, lastMinutes);
            rentWindow.SetActive(false);
        }
    }
    
    void AddMinutes() {
        // The rent table is keyed by type0, then type1, then asset id; the save uses the
        // Local_Rent type.
        StPlayer.slot1.rTable.Get(lastType0).Get(lastType1).SetValue(lastID, lastMinutes);
        StSaveLoad.Save((byte)SaveType.Local_Rent, true);
    }

    /// <summary>
    /// A zero price equips the item whatever rTime holds; otherwise any positive rTime equips it,
    /// and zero leaves "BUY".
    /// </summary>
    void PrintRemaining(int price, ushort rTime) {
        if (price == 0) {
            selectButton.text = "FREE";
            ChoosePart();
        }
        else if (rTime > 0) {
            if (rTime == 65000) {
                selectButton.text = "OWNED";
            }
            else {
                selectButton.text = TimeConverter.MinutesToLargest(rTime);
            }
            ChoosePart();
        }
        else {
            selectButton.text = "BUY";
        }
    }

    /// <summary>
    /// Marks the grid button, stores the id as the equipped asset and saves with the
    /// Local_Headquarters type.
    /// </summary>
    void ChoosePart() {
        container.Select(lastOrder);    
        StPlayerAsset.SetAssetID(lastType0, lastType1, lastID);
        StSaveLoad.Save((byte)SaveType.Local_Headquarters, false);
    }
}
