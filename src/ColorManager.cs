/*
 * Runs the garage paint editor. A working MetalColor for the selected body part is edited with
 * hue, saturation and value wheels and with gloss and reflection sliders. Each change is previewed
 * on the garage car through ShowColorOnBody. Changing the body part or color type goes through
 * TryChangeTypes, which switches at once only while the working color still equals the saved one.
 * Applying charges credits, offers to unlock a locked color type, and stores the result in
 * MnPlayer.ins.slot6. Both accept and decline end in DeclineButton, which reloads the saved color
 * and moves to the requested types.
 */
using UnityEngine;
using StructExtensions;
using System;
using System.Collections.Generic;

public class ColorManager : MonoBehaviour {
	public GameObject hsvaRing;
	public GameObject metallicRing;
	/// <summary>
	/// The current types are what the rings edit. The target types hold a requested switch until
	/// the apply prompt is answered.
	/// </summary>
	public byte currentBodyType;
	public byte targetBodyType;
	public byte currentColorType;
	public byte targetColorType;

	public MetalColor currentMetalColor;
	public ColorHSVA currentHSVA;
	public Color currentColor;

	public UISprite mainSprite;
	public UISprite[] sprites;
	public UIWheel[] pivots;
	public UISlider[] sliders;

	void Awake () {
		ChangeTypesToTargetNow(currentBodyType,currentColorType);
	}

	public void TryChangeBodyType(byte _targetBodyType){
		MnDebug.ins.Log("TryChangeBodyType");
		TryChangeTypes(_targetBodyType,currentColorType);
	}
	public void TryChangeColorType(byte _targetColorType){
		MnDebug.ins.Log("TryChangeColorType");
		TryChangeTypes(currentBodyType,_targetColorType);
	}
	public void TryChangeTypes(byte _targetBodyType, byte _targetColorType){
		MnDebug.ins.Log("TryChangeTypes: "+_targetBodyType+"-"+_targetColorType);
		targetBodyType = _targetBodyType;
		targetColorType = _targetColorType;
		// If the working color still matches the saved entry, no edit would be lost, so the switch
		// happens at once. Any unsaved edit leads to the apply prompt first.
		if(currentMetalColor.Equals(MnPlayer.ins.slot6.colors.Get(currentBodyType))){
			ChangeTypesToTargetNow(targetBodyType,targetColorType);
		}else{
			ApplyPromt();
		}
	}

	void ChangeTypesToTargetNow(byte bodyType, byte colorType){
		MnDebug.ins.Log("ChangeTypesNow: "+bodyType+"-"+colorType);
		MnGarageUI.ins.container.Select(colorType);
		currentBodyType = bodyType;
		currentColorType = colorType;
		// The working color starts from Clone() of the saved entry, and TryChangeTypes compares
		// against that saved entry.
		currentMetalColor = MnPlayer.ins.slot6.colors.Get(currentBodyType).Clone();
		UpdateRings();
		ShowColorOnBody();
	}

	void UpdateRings(){
		// Both rings are hidden first so that only the one for the color type shows. Type 0 edits
		// color, type 1 edits specColor, and type 2 shows the metallic ring. Any other type leaves
		// both rings hidden and currentHSVA unchanged.
		gameObject.SetActive(true);
		hsvaRing.SetActive(false);
		metallicRing.SetActive(false);
		switch(currentColorType){
			case 0:
				hsvaRing.SetActive(true);
				currentHSVA = currentMetalColor.color.ToHSVA();
				break;
			case 1:
				hsvaRing.SetActive(true);
				currentHSVA = currentMetalColor.specColor.ToHSVA();
				break;
			case 2:
				metallicRing.SetActive(true);
				currentHSVA = currentMetalColor.color.ToHSVA();
				break;
		}
		SetColor(currentHSVA.h,currentHSVA.s,currentHSVA.v);
		UpdatePivots();
	}

	void UpdatePivots(){
		// Hue is used as the angle directly. Saturation 0..1 maps to 0..180, so s = 0.5 gives 90.
		// Value is inverted, so v = 1 gives 0 and v = 0.25 gives 135. OnColorChange reverses these
		// mappings.
		pivots[0].SetAngle(currentHSVA.h);
		pivots[1].SetAngle(currentHSVA.s*180);
		pivots[2].SetAngle(180-currentHSVA.v*180);
		// These slider ranges are the ones in OnValueChange with input and output swapped, so
		// gloss and reflection convert both ways through the same range pairs.
		sliders[0].value = MyMathf.Normalize(-0.2f,2f,1f,0f,currentMetalColor.gloss);
		sliders[1].value = MyMathf.Normalize(0f,3f,0f,1f,currentMetalColor.reflection);

	}
	void SetSaturation(float h){
		ColorHSVA p = new ColorHSVA(h,1f,1f,1f);
		sprites[0].color = p.ToColor();
	}
	void SetValue(float h, float s){
		ColorHSVA p = new ColorHSVA(h,s,1f,1f);
		sprites[1].color = p.ToColor();
	}
	void SetDarkness(float v){
		ColorHSVA p = new ColorHSVA(0f,0f,v,1f);
		sprites[2].color = p.ToColor();
	}

	public void OnColorChange(){
		float hueS = pivots[0].angle;
		float saturationS = MyMathf.Normalize(0f,180f,0f,1f,pivots[1].angle);
		float valueS = MyMathf.Normalize(0f,180f,1f,0f,pivots[2].angle);

		SetColor(hueS,saturationS,valueS);
	}

	/// <summary>
	/// DecriptColor has to run first, because the preview and the main swatch read the currentColor
	/// and working color it updates.
	/// </summary>
	void SetColor(float h, float s, float v){
		currentHSVA.h = h;
		currentHSVA.s = s;
		currentHSVA.v = v;
		DecriptColor();
		ShowColorOnBody();
		mainSprite.color = currentColor;
		SetSaturation(h);
		SetValue(h,s);
	}
	/// <summary>
	/// Only color types 0 and 1 write back into the working color. For any other type, only
	/// currentColor changes.
	/// </summary>
	void DecriptColor(){
		currentColor = currentHSVA.ToColor();
		switch(currentColorType){
			case 0:
				currentMetalColor.color = currentColor;
				break;
			case 1:
				currentMetalColor.specColor = currentColor;
				break;
		}
	}


	public void OnValueChange () {
		currentMetalColor.gloss = MyMathf.Normalize(0f,1f,2f,-0.2f,sliders[0].value);
		currentMetalColor.reflection = MyMathf.Normalize(0f,1f,0f,3f,sliders[1].value);
		ShowColorOnBody();
	}

	void ShowColorOnBody(){
		MnGarageUI.ins.garagePoint.customBuilder.SwapColor(currentBodyType,currentMetalColor);
	}

	public void ApplyButton () {
		ApplyPromt();
	}

	/// <summary>
	/// Color types not flagged in StPlayer.slot1.colors go to the unlock offer, and unlocked types
	/// get the 1000-money apply popup. Declining either popup runs DeclineButton.
	/// </summary>
	void ApplyPromt(){
		if(!StPlayer.slot1.colors.Get(currentColorType)){
			AskPremiumUnlock();
		}else{
			List<EventDelegate> acceptCallBack = new List<EventDelegate>();
			EventDelegate.Set(acceptCallBack, () => {
				AcceptButton(CreditType.Money, 1000);
			});
			List<EventDelegate> declineCallBack = new List<EventDelegate>();
			EventDelegate.Set(declineCallBack, () => {
				DeclineButton();
			});
			MnPopup.ins.Show("Do You Want To Apply This Color?\n1000#$",acceptCallBack,declineCallBack);
		} 
	}

	/// <summary>
	/// A successful charge stores the working color in slot6. DeclineButton then reloads from slot6
	/// in every case, so a failed charge drops the edit.
	/// </summary>
	void AcceptButton (CreditType creditType, int price) {
		if(StPlayer.AddCredits(creditType, -price)){
			MnPlayer.ins.slot6.SetColor(currentBodyType, currentMetalColor);
		}
		DeclineButton();
	}

	/// <summary>
	/// The first call reloads the saved color for the current part and restores its preview. The
	/// second call moves to the requested types. Without the first call, an unapplied edit could
	/// stay visible on the previous part.
	/// </summary>
	void DeclineButton () {
		ChangeTypesToTargetNow(currentBodyType,currentColorType);
		ChangeTypesToTargetNow(targetBodyType,targetColorType);
	}

	void AskPremiumUnlock(){
		string promtString = string.Empty;
		int price = 0;
		CreditType creditType = CreditType.Money;
		switch((ColorType)currentColorType){
			case ColorType.Base:
				promtString = "Do You Want To Unlock Base Colors?\n" + 1 + "#$";
				price = 1;
				break;
			case ColorType.Rim:
				promtString = "Do You Want To Unlock Rim Colors?\n" + 5000 + "#$";
				price = 5000;
				break;
			case ColorType.Chrome:
				promtString = "Do You Want To Unlock Chrome Colors?\n" + 5000 + "#$";
				price = 5000;
				break;
		}
		List<EventDelegate> acceptCallBack = new List<EventDelegate>();
		EventDelegate.Set(acceptCallBack, () => {
			UnlockPremium(creditType, price);
		});
		List<EventDelegate> declineCallBack = new List<EventDelegate>();
		EventDelegate.Set(declineCallBack, () => {
			DeclineButton();
		});
		MnPopup.ins.Show(promtString,acceptCallBack,declineCallBack);
	}

	/// <summary>
	/// After a paid unlock the flag is saved and ApplyButton runs again, which leads straight to
	/// the apply prompt. A failed charge goes back to the saved color.
	/// </summary>
	void UnlockPremium (CreditType creditType, int price) {
		if(StPlayer.AddCredits(creditType, -price)){
			ArrayExtensions.Set(ref StPlayer.slot1.colors, currentColorType, true);
			StSaveLoad.Save(Slot.Unlocks,true);
			ApplyButton();
		}else{
			DeclineButton();
		}
	}



}
