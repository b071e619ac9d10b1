// 팝업별로 공통 표준 인터페이스 기능을 구현

// 최상단 팝업이 무조건 받아야하는 콜백
public abstract class APopup : MyUIRoot 
{
    #region UI Callback
    /// <summary>
    /// Receives the message by name; subclasses override OverridedCancelBtn, not this method.
    /// </summary>
    void CancelBtn(){
		
		PlayOtherButtonSound ();
		OverridedCancelBtn ();
	}
	
	protected virtual void OverridedCancelBtn(){}
	
	private void PlayMainButtonSound(){
	}
	private void PlayOtherButtonSound () {}
	
	// Main 버튼의 progress 작업 후 결과를 받을 때 콜백으로 사용하면 됨.
	void OnBtn1 () {
		PlayMainButtonSound();
		OverridedOnBtn1 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn2 () {
		PlayOtherButtonSound();
		OverridedOnBtn2 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn3 () {
		PlayOtherButtonSound();
		OverridedOnBtn3 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn4 () {
		PlayOtherButtonSound();
		OverridedOnBtn4 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn5 () {
		PlayOtherButtonSound();
		OverridedOnBtn5 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn6 () {
		PlayOtherButtonSound();
		OverridedOnBtn6 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn7 () {
		PlayOtherButtonSound();
		OverridedOnBtn7 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn8 () {
		PlayOtherButtonSound();
		OverridedOnBtn8 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn9 () {
		PlayOtherButtonSound();
		OverridedOnBtn9 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn10 () {
		PlayOtherButtonSound();
		OverridedOnBtn10 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn11 () {
		PlayOtherButtonSound();
		OverridedOnBtn11 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn12 () {
		PlayOtherButtonSound();
		OverridedOnBtn12 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn13 () {
		PlayOtherButtonSound();
		OverridedOnBtn13 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn14 () {
		PlayOtherButtonSound();
		OverridedOnBtn14 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn15 () {
		PlayOtherButtonSound();
		OverridedOnBtn15 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn16 () {
		PlayOtherButtonSound();
		OverridedOnBtn16 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn17 () {
		PlayOtherButtonSound();
		OverridedOnBtn17 ();
	}
	
	// 그 외 다른 버튼을 progress 작업할 때 콜백으로 사용
	void OnBtn18 () {
		PlayOtherButtonSound();
		OverridedOnBtn18 ();
	}

	
	protected virtual void OverridedOnBtn1 () {}

	protected virtual void OverridedOnBtn2 () {}
	
	protected virtual void OverridedOnBtn3 () {}
	
	protected virtual void OverridedOnBtn4 () {}
	
	protected virtual void OverridedOnBtn5 () {}
	
	protected virtual void OverridedOnBtn6 () {}
	
	protected virtual void OverridedOnBtn7 () {}
	
	protected virtual void OverridedOnBtn8 () {}
	
	protected virtual void OverridedOnBtn9 () {}
	
	protected virtual void OverridedOnBtn10 () {}
	
	protected virtual void OverridedOnBtn11 () {}
	
	protected virtual void OverridedOnBtn12 () {}
	
	protected virtual void OverridedOnBtn13 () {}
	
	protected virtual void OverridedOnBtn14 () {}
	
	protected virtual void OverridedOnBtn15 () {}
	
	protected virtual void OverridedOnBtn16 () {}
	
	protected virtual void OverridedOnBtn17 () {}
	
	protected virtual void OverridedOnBtn18 () {}

	#endregion
}
